/*
 * Plays the knight's reaction to being hit by a thrown object. The reaction is a 14-cel animation
 * at 15 frames per second, and it ends the player's action once a fixed span of game time has
 * passed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    class ThrownObjectReaction : AbstractReaction
    {
        #region temp vars
        /// <summary>
        /// Reaction length in seconds: 28/30 ≈ 0.933 s, which matches 14 cels at 15 fps (14/15).
        /// </summary>
        double time;
        #endregion

        public ThrownObjectReaction(Player p, Tower m)
            : base(p, m)
        {
            time = (28d / 30d);
        }

        public override void LoadContent(CelAnimationManager cam)
        {

            // Animation Info
            CelCount celSize;
            celSize.NumberOfColumns = 2;
            celSize.NumberOfRows = 7;

            cam.AddAnimation("ThrownObjectReaction", "ThrownObjectReaction", celSize, 15);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);

            cam.Draw(gameTime, "ThrownObjectReaction", spriteBatch, ref defaultKnightRect);
        }

        public override void Update(GameTime gameTime)
        {
            // Game time, not the wall clock, measures the duration.
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            // The test is strictly greater, so the first Update whose running total passes 0.933 s
            // calls actionFinished. base.Update is not called from this override.
            if (elapsedTime > time)
                player.actionFinished();
        }

        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
            cam.resetAnimation("ThrownObjectReaction");
        }
    }
}
