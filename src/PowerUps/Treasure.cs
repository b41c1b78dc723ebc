/*
 * Provides a treasure chest that acts as a power-up holder and bursts open once hit. A player
 * collision at zero or fewer hit points calls the white randomizer three times, plays the chest
 * explosion sound and switches to an enlarged exploding animation. The chest marks itself inactive
 * roughly 700 ms later. reset brings it back intact at 5 hit points and 150 size.
 */
namespace Rapunzel_Demo.PowerUps
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using WRRLibrary;

    public class Treasure : AbstractPowerUps
    {
        Game game;
        int explodeSize;


        bool resetExplode = false;

        public Treasure(Game game) : base(game)
        {
            this.game = game;
            this.AnimationName = "CHEST";
            this.hitPoints = 5.0f;
            this.weight = 4.0f;
            this.size = 150;
            this.attackSizeWidth = 350;
            this.attackSizeHeight = 350;
            // Starts at 150×150. Draw grows the rectangle to the 350×350 attack size during the
            // burst.
            this.defaultPowerUpRect = new Rectangle(0, 0, this.size, this.size);
            // isAttacking marks burst; while false the chest draws intact.
            isAttacking = false;
            isProjectile = false;


            this.isHolder = true;
        }

        /// <summary>
        /// Restores the intact state, including the rectangle size that Draw widened while
        /// exploding.
        /// </summary>
        public override void reset()
        {
            this.hitPoints = 5.0f;
            this.gravityAccel = 0.0f;
            isAttacking = false;
            isActive = true;
            inPossession = false;
            defaultPowerUpRect.Width = size;
            defaultPowerUpRect.Height = size;
            distance = 0;
        }

        public override void onPlayerCollision(Player p)
        {
            // Nothing happens until hitPoints has dropped to zero or below.
            if (this.hitPoints <= 0)
            {
                OurGame.powerUpManager.RandomizeWhitePowerUps(this);
                OurGame.powerUpManager.RandomizeWhitePowerUps(this);
                OurGame.powerUpManager.RandomizeWhitePowerUps(this);
                OurGame.AudioBank.playChestExplosionSound();
                // Collision is switched off and isAttacking is set, which sends Draw into the
                // explosion branch from the next frame on.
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
            cam.AddAnimation(this.AnimationName, @"PowerUps\CHEST", cnt, 10);

            cnt.NumberOfColumns = 4;
            cnt.NumberOfRows = 6;
            cam.AddAnimation("TREASURE_EXPLODE", @"PowerUps\ExplodingTreasureChestSheet", cnt, 30);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);

            // Each intact frame re-arms resetExplode and stamps timeUsed with the current time,
            // which keeps the expiry check below from triggering.
            if (this.isAttacking == false)
            {
                cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
                resetExplode = true;
                this.timeUsed = (float)gameTime.TotalGameTime.TotalMilliseconds;
            }
            else
            {
                // The explosion is reset only once, on the first frame after the burst.
                if (resetExplode)
                {
                    cam.resetAnimation("TREASURE_EXPLODE");
                    resetExplode = false;
                }
               
                cam.Draw(gameTime, "TREASURE_EXPLODE", spriteBatch, ref defaultPowerUpRect);
                // Because the size changes after the draw call, the first burst frame is drawn at
                // 150 and later frames at 350.
                defaultPowerUpRect.Width = this.attackSizeWidth;
                defaultPowerUpRect.Height = this.attackSizeHeight;
            }

            // Counts from the last intact frame, so the chest becomes inactive about 700 ms after
            // bursting.
            if (gameTime.TotalGameTime.TotalMilliseconds - timeUsed > 700)
            {
                this.isActive = false;
            }
        }

        public override String ToString()
        {
            return "Treasure";
        }          
    }
}
