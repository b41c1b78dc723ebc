/*
 * Keeps a list of smoke particles. AddParticles spawns one at a point, and each Update ages every
 * particle, moves it up by riseSpeed and drops it at lifeTime. Draw paints each particle as a
 * square centred on its position, fading linearly with age. DisplaceParticleSystem shifts all
 * positions by the same amount.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Smoke from the burning windows, in screen coordinates of the camera's render target: each
    /// particle rises, fades and dies, and all of them move with the tower's scrolling.
    /// </summary>
    public class ParticleSystem : DrawableGameComponent
    {
        private const float lifeTime = 3;     // seconds
        private const float riseSpeed = 40;   // pixels per second
        private const int particleSize = 64;

        /// <summary>
        /// A class rather than a struct, so the foreach loops can change position and age in place.
        /// </summary>
        private class Particle
        {
            public Vector2 position;
            public float age;
        }

        private List<Particle> particles = new List<Particle>();
        private Texture2D texture;

        public ParticleSystem(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            texture = Game.Content.Load<Texture2D>("Textures/Smoke");
        }

        public void AddParticles(Vector2 where)
        {
            Particle particle = new Particle();
            particle.position = where;
            particles.Add(particle);
        }

        public void DisplaceParticleSystem(float dx, float dy)
        {
            foreach (Particle particle in particles)
            {
                particle.position.X += dx;
                particle.position.Y += dy;
            }
        }

        public override void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (Particle particle in particles)
            {
                particle.age += elapsed;
                // Screen Y grows downward, so subtracting moves the smoke up; at 40 pixels per
                // second a particle rises 120 pixels over its 3-second life.
                particle.position.Y -= riseSpeed * elapsed;
            }
            // Removal happens after the loop, because a List cannot be changed while a foreach is
            // enumerating it.
            particles.RemoveAll(particle => particle.age >= lifeTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((Game1)Game).SpriteBatch;
            spriteBatch.Begin();
            foreach (Particle particle in particles)
            {
                // Subtracting half the size centres the square on the position: a particle at
                // (100, 200) covers x 68 to 132 and y 168 to 232.
                Rectangle rect = new Rectangle((int)particle.position.X - particleSize / 2, (int)particle.position.Y - particleSize / 2, particleSize, particleSize);
                // Alpha runs from 1 at birth to 0 at lifeTime; at 1.5 seconds the colour is White
                // times 0.5.
                spriteBatch.Draw(texture, rect, Color.White * (1 - particle.age / lifeTime));
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
