/*
 * Defines a power-up that adds 10 to a knight's Strength and plays the strength-potion sound when
 * used on it. It registers a 3-by-3 sheet that loops at 10 frames per second and draws it each
 * frame over its default rectangle.
 */
using WRRLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.PowerUps {
    /// <summary>
    /// Green beaker that raises strength, which sword hits and throws use, until the knight
    /// respawns.
    /// </summary>
    public class StrengthPotion : AbstractPowerUps {
        private Game game;

        public StrengthPotion(Game game) : base(game) {
            this.game = game;
            AnimationName = "GREEN BEAKER";
            weight = 4;
            size = 60;
            attackSizeWidth = size;
            attackSizeHeight = size;
            defaultPowerUpRect = new Rectangle(0, 0, size, size);
        }

        public override void UseOn(Player p) {
            // Adds to the strength, so two potions stack.
            p.Strength += 10;
            OurGame.AudioBank.playStrengthPotionSound();
        }

        /// <summary>
        /// Nine cels at 10 frames per second give one full loop every 0.9 s.
        /// </summary>
        override public void LoadContent(WRRLibrary.CelAnimationManager cam) {
            CelCount count;
            count.NumberOfColumns = 3;
            count.NumberOfRows = 3;
            cam.AddAnimation(AnimationName, @"PowerUps\GREEN_BEAKER", count, 10);
            base.LoadContent(cam);
        }
        override public void Draw(GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch) {
            // The base drawing runs first, so the beaker animation is drawn after it in the same
            // sprite batch.
            base.Draw(gameTime, spriteBatch);
            cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
        }

        public override string ToString() {
            return "Strength Potion";
        }
    }
}
