/*
 * Keeps named sprite-sheet animations, each a texture cut into an equal grid of cels with a frame
 * rate and a mirror flag. Draw works out which cel to show from the seconds since the animation's
 * start time and passes that cel to DrawFrame. getAnimationColorData reads the first cel at a
 * coarse grid for pixel collision. Cels are numbered left to right, then top to bottom.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WRRLibrary
{
    /// <summary>
    /// Plays sprite-sheet animations loaded from one content folder. The cel shown follows the game
    /// time passed to Draw since the animation was first drawn or reset.
    /// </summary>
    public class CelAnimationManager : GameComponent
    {
        private class CelAnimation
        {
            public Texture2D texture;
            public CelCount cels;
            public int framesPerSecond;
            public bool mirrored;
            /// <summary>
            /// A negative value means not started; the next Draw stores the current game time here.
            /// </summary>
            public double startTime = -1;
        }

        /// <summary>
        /// Keyed by name; adding an existing name replaces the old entry, including its start time.
        /// </summary>
        private Dictionary<string, CelAnimation> animations = new Dictionary<string, CelAnimation>();
        private string contentPath;

        public CelAnimationManager(Game game, string contentPath)
            : this(game, contentPath, true)
        {
        }

        /// <param name="enabled">False for managers that are only drawn, never updated.</param>
        public CelAnimationManager(Game game, string contentPath, bool enabled)
            : base(game)
        {
            this.contentPath = contentPath;
            Enabled = enabled;
        }

        public void AddAnimation(string name, string textureName, CelCount cels, int framesPerSecond)
        {
            AddAnimation(name, textureName, cels, framesPerSecond, false);
        }

        /// <param name="mirrored">Draws the sheet flipped left to right.</param>
        public void AddAnimation(string name, string textureName, CelCount cels, int framesPerSecond, bool mirrored)
        {
            CelAnimation animation = new CelAnimation();
            // With an empty content path the texture name is used as is; otherwise "Textures" and
            // "Sheet" become "Textures/Sheet" once backslashes are swapped for slashes.
            string asset = contentPath.Length == 0 ? textureName : contentPath + "\\" + textureName;
            animation.texture = Game.Content.Load<Texture2D>(asset.Replace('\\', '/'));
            animation.cels = cels;
            animation.framesPerSecond = framesPerSecond;
            animation.mirrored = mirrored;
            animations[name] = animation;
        }

        public void resetAnimation(string name)
        {
            // The next Draw takes its time as the new start, so the animation restarts at cel 0;
            // an unknown name throws KeyNotFoundException from the dictionary.
            animations[name].startTime = -1;
        }

        public void Draw(GameTime gameTime, string name, SpriteBatch spriteBatch, ref Rectangle destination)
        {
            CelAnimation animation = animations[name];
            double now = gameTime.TotalGameTime.TotalSeconds;
            // A game time earlier than the stored start also restarts the animation instead of
            // giving a negative cel.
            if (animation.startTime < 0 || now < animation.startTime)
                animation.startTime = now;
            // Example: 3 by 1 cels at 10 fps, 0.15 s after the start gives (int)1.5 = 1, cel 1; at
            // 0.35 s it gives 3 % 3 = 0, so the loop has wrapped.
            int cel = (int)((now - animation.startTime) * animation.framesPerSecond) % (animation.cels.NumberOfColumns * animation.cels.NumberOfRows);
            DrawFrame(gameTime, name, spriteBatch, ref destination, Color.White, cel);
        }

        public void DrawFrame(GameTime gameTime, string name, SpriteBatch spriteBatch, ref Rectangle destination, Color color, int cel)
        {
            CelAnimation animation = animations[name];
            // The source rectangle cuts the chosen cel out of the sheet; a mirrored animation
            // flips that cel horizontally into the destination.
            spriteBatch.Draw(animation.texture, destination, CelRectangle(animation, cel), color, 0, Vector2.Zero,
                             animation.mirrored ? SpriteEffects.FlipHorizontally : SpriteEffects.None, 0);
        }

        /// <summary>
        /// Samples the first cel scaled to rect's size, one entry for every CollisionSamples-th pixel
        /// at index x / 5 + (y / 5) * rect.Width, the layout the collision code reads.
        /// </summary>
        public void getAnimationColorData(string name, ref Rectangle rect, ref Color[] data)
        {
            CelAnimation animation = animations[name];
            // Only cel 0 is sampled, whichever cel Draw is currently showing.
            Rectangle cel = CelRectangle(animation, 0);
            Color[] pixels = new Color[cel.Width * cel.Height];
            animation.texture.GetData(0, cel, pixels, 0, pixels.Length);
            for (int y = 0; y < rect.Height; y += 5)
                for (int x = 0; x < rect.Width; x += 5)
                {
                    // Maps the sample's x onto the cel: for a 2-pixel-wide cel and a 20-wide rect,
                    // x = 15 gives 15 * 2 / 20 = 1.
                    int celX = x * cel.Width / rect.Width;
                    if (animation.mirrored)
                        celX = cel.Width - 1 - celX;
                    // The caller sizes data; for a 20 by 10 rect the samples land at 0 to 3 and 20
                    // to 23, and entries in between are left untouched.
                    data[x / 5 + (y / 5) * rect.Width] = pixels[celX + (y * cel.Height / rect.Height) * cel.Width];
                }
        }

        private static Rectangle CelRectangle(CelAnimation animation, int cel)
        {
            // Integer division: pixels past the last whole cel on either axis are never used.
            int width = animation.texture.Width / animation.cels.NumberOfColumns;
            int height = animation.texture.Height / animation.cels.NumberOfRows;
            // Example: with 3 columns, cel 4 is column 4 % 3 = 1 and row 4 / 3 = 1.
            return new Rectangle(cel % animation.cels.NumberOfColumns * width, cel / animation.cels.NumberOfColumns * height, width, height);
        }
    }
}
