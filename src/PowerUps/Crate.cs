/*
 * Provides a breakable crate that acts as a power-up holder. It draws intact until a player
 * collision arrives while its hit points are at or below zero. At that point it calls the power-up
 * manager's black randomizer three times, plays the chest explosion sound and switches to a larger
 * exploding animation. About 700 ms after the burst it marks itself inactive. reset restores it
 * for reuse at full hit points and normal size.
 */
namespace Rapunzel_Demo.PowerUps
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using WRRLibrary;

    public class Crate : AbstractPowerUps
    {
        Game game;
        int explodeSize;


        bool resetExplode = false;

        public Crate(Game game)
            : base(game)
        {
            this.game = game;
            this.AnimationName = "CRATE";
            this.hitPoints = 5.0f;
            this.weight = 4.0f;
            this.size = 150;
            this.attackSizeWidth = 300;
            this.attackSizeHeight = 300;
            // While intact the crate is drawn at 150×150. Draw widens the rectangle to the 300×300
            // attack size once it bursts.
            this.defaultPowerUpRect = new Rectangle(0, 0, this.size, this.size);
            // isAttacking marks burst; while false the crate draws intact.
            isAttacking = false;
            isProjectile = false;
            this.isHolder = true;
        }

        /// <summary>
        /// Returns the crate to its intact state, including shrinking the rectangle that Draw
        /// enlarged during the burst.
        /// </summary>
        public override void reset()
        {
            this.hitPoints = 5.0f;
            this.gravityAccel = 0.0f;
            isAttacking = false;
            isActive = true;
            inPossession = false;
            defaultPowerUpRect.Width = this.size;
            defaultPowerUpRect.Height = this.size;
            distance = 0;
        }

        public override void onPlayerCollision(Player p)
        {
            // A collision while hit points are still above zero does nothing.
            if (this.hitPoints <= 0)
            {
                OurGame.powerUpManager.RandomizeBlackPowerUps(this);
                OurGame.powerUpManager.RandomizeBlackPowerUps(this);
                OurGame.powerUpManager.RandomizeBlackPowerUps(this);
                OurGame.AudioBank.playChestExplosionSound();
                // Turning collision off and setting isAttacking switches Draw to the explosion
                // branch.
                this.CollisionEnabled = false;
                inPossession = false;
                isAttacking = true;
            }
        }

        public override void LoadContent(WRRLibrary.CelAnimationManager cam)
        {
            CelCount cnt;
            cnt.NumberOfColumns = 4;
            cnt.NumberOfRows = 5;
            cam.AddAnimation(this.AnimationName, @"PowerUps\CRATE", cnt, 10);

            cnt.NumberOfColumns = 4;
            cnt.NumberOfRows = 6;
            cam.AddAnimation("CRATE_EXPLODE", @"PowerUps\ExplodingCrateSheet", cnt, 30);
            
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // While intact, timeUsed is refreshed on every frame, so the 700 ms check below cannot
            // fire, and resetExplode stays armed.
            if (this.isAttacking == false)
            {
                cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
                resetExplode = true;
                this.timeUsed = (float)gameTime.TotalGameTime.TotalMilliseconds;
            }
            else
            {
                // On the first burst frame the explosion animation is restarted, so it plays from
                // its first cel.
                if (resetExplode)
                {
                    cam.resetAnimation("CRATE_EXPLODE");
                    resetExplode = false;
                }

                cam.Draw(gameTime, "CRATE_EXPLODE", spriteBatch, ref defaultPowerUpRect);
                // The resize happens after drawing, so the first burst frame draws at 150 and
                // every later frame at 300.
                defaultPowerUpRect.Width = this.attackSizeWidth;
                defaultPowerUpRect.Height = this.attackSizeHeight;
            }

            // timeUsed stopped changing at the last intact frame, so the crate deactivates about
            // 700 ms after it bursts.
            if (gameTime.TotalGameTime.TotalMilliseconds - timeUsed > 700)
            {
                this.isActive = false;
            }
        }

        public override String ToString()
        {
            return "Crate";
        }          
    }
}
