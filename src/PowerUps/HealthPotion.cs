/*
 * A pickup that adds 50 to the user's hit points and plays the health potion sound when used. It
 * draws its red beaker animation in its power-up rectangle.
 */
using WRRLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.PowerUps {
    /// <summary>
    /// Red beaker that gives back hit points when used.
    /// </summary>
    public class HealthPotion : AbstractPowerUps {
        private Game game;

        public HealthPotion(Game game) : base(game) {
            this.game = game;
            AnimationName = "RED BEAKER";
            weight = 4;
            size = 60;
            attackSizeWidth = size;
            attackSizeHeight = size;
            // The drawn rectangle and the attack area are both the 60-unit size.
            defaultPowerUpRect = new Rectangle(0, 0, size, size);
        }

        public override void UseOn(Player p) {
            // Adds to the current hit points, the way the ham does.
            p.HitPoints += 50;
            OurGame.AudioBank.playHealthPotionSound();
        }

        override public void LoadContent(WRRLibrary.CelAnimationManager cam) {
            CelCount count;
            count.NumberOfColumns = 3;
            count.NumberOfRows = 3;
            // Uses a 3x3 sheet registered under AnimationName, the same key Draw passes to
            // cam.Draw.
            cam.AddAnimation(AnimationName, @"PowerUps\RED_BEAKER", count, 10);
            base.LoadContent(cam);
        }
        override public void Draw(GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch) {
            base.Draw(gameTime, spriteBatch);
            // Drawn after base.Draw, in defaultPowerUpRect, the 60x60 square set in the
            // constructor.
            cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
        }

        public override string ToString() {
            return "Health Potion";
        }
    }
}
