/*
 * Blue beaker power-up, 60 units square; using it adds 2 to the player's speed multiplier for the
 * shared duration of 7 and plays the speed potion sound.
 */
using WRRLibrary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.PowerUps {
    public class SpeedPotion : AbstractPowerUps {
        private Game game;

        public SpeedPotion(Game game) : base(game) {
            this.game = game;
            AnimationName = "BLUE BEAKER";
            weight = 4;
            size = 60;
            attackSizeWidth = size;
            attackSizeHeight = size;
            defaultPowerUpRect = new Rectangle(0, 0, size, size);
            // Sets the static duration for every item type, not just this one.
            duration = 7;
        }

        public override void UseOn(Player p) {
            // Adds rather than sets, so a multiplier of 1 becomes 3; a second use before the first
            // ends raises it again while SpeedTime restarts at duration.
            p.SpeedMultiplier += 2;
            p.SpeedTime = duration;
            OurGame.AudioBank.playSpeedPotionSound();
        }

        override public void LoadContent(WRRLibrary.CelAnimationManager cam) {
            CelCount count;
            count.NumberOfColumns = 3;
            count.NumberOfRows = 3;
            // Registered before base LoadContent, which needs AnimationName to derive the
            // collision keys.
            cam.AddAnimation(AnimationName, @"PowerUps\BLUE_BEAKER", count, 10);
            base.LoadContent(cam);
        }
        override public void Draw(GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch) {
            base.Draw(gameTime, spriteBatch);
            cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
        }

        public override string ToString() {
            return "Speed Potion";
        }
    }
}
