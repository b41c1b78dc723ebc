using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Rapunzel_Demo.Utilities;

namespace Rapunzel_Demo.PowerUps
{
    public class Lightning: AbstractPowerUps
    {
        Game game;
        /// <summary>
        /// Number of seconds that the strike is shown and the target is first stunned for
        /// </summary>
        private const int strikeTime = 1;
        /// <summary>
        /// Size of the strike animation
        /// </summary>
        private int strikeSize;
        /// <summary>
        /// Flag that keeps us from drawing when attacking
        /// </summary>
        private bool isAttacking;
        /// <summary>
        /// the left source rect for each player
        /// </summary>
        private Rectangle[] strikeLeftRect;
        /// <summary>
        /// Right strike rectangle
        /// </summary>
        private Rectangle strikeRightRect;
        /// <summary>
        /// Constructor for the Lightning
        /// </summary>
        /// <param name="game">Main Game Object</param>
        public Lightning(Game game)
            : base(game)
        {
            this.game = game;
            AnimationName = "LIGHTNING CELL";
            weight = 4;
            damage = 30;
            duration = 3;
            size = 90;
            vibration = .8f;
            strikeSize = 1100;
            defaultPowerUpRect = new Rectangle(0, 0, size, size);
            isAttacking = false;
            isProjectile = false;
        }

        /// <summary>
        /// Override just allows us to play sound and such
        /// </summary>
        /// <param name="p"></param>
        public override void UseOn(Player p)
        {
            base.UseOn(p);

            // Switches Draw from the icon to the strike sheet until strikeTime has passed.
            isAttacking = true;
            isActive = true;
            //set for all players who are below it
            for (int i = 0; i < 4; i++)
                if (OurGame.playerManager.players[i].Pos.Y > p.Pos.Y)
                {
                    Player target = OurGame.playerManager.players[i];
                    target.addPendingAction(null, target.getActionByType(typeof(LightningReaction)));
                    target.HitPoints -= damage;
                    if (target.isRealPlayer)
                        input.ButtonHandler.VibrateController(target.player_id,vibration, vibration);
                    // Every struck player is stunned for strikeTime; survivors are raised to
                    // duration below.
                    target.StunTime = strikeTime;
                    OurGame.AudioBank.playLightningSound();
                    OurGame.AudioBank.playElectrocutionSound();
                    //create the rect size we need
                    Vector2 pos = target.Pos;//the last know position of the player we're gonnna attack
                    // Offsets the rectangle by strikeSize - 10 left and up, e.g. 1090 units, so
                    // its corner lands near the target and it extends off screen.
                    pos.X -= (strikeSize - 10);
                    pos.Y += (strikeSize - 10);//its off screen, but some math will let is extrapolate it
                    strikeLeftRect[i].X = (int)(Utilities.Utilities.convertToScreenCoordinates(pos).X);
                    strikeLeftRect[i].Y = (int)(Utilities.Utilities.convertToScreenCoordinates(pos).Y);
                    // Only a player left with hit points gets the longer stun of duration seconds.
                    if (target.hitPoints >0)
                    {
                        target.StunTime = duration;
                    }
                }

        }

        /// <summary>
        /// Just makes sure the cam knows all of our animation names
        /// </summary>
        /// <param name="cam"></param>
        public override void LoadContent(CelAnimationManager cam)
        {
            // One strike rectangle per player index; this must run before UseOn or Draw touch the
            // array.
            strikeLeftRect = new Rectangle[4];
            for (int i = 0; i < strikeLeftRect.Length; i++)
                strikeLeftRect[i] = new Rectangle(-strikeSize, 0, strikeSize, strikeSize);//effectively hides the object not in use
            CelCount cnt;
            cnt.NumberOfColumns = 3;
            cnt.NumberOfRows = 4;
            cam.AddAnimation(AnimationName, "PowerUps\\LightningIconSheet", cnt, 15);
            cnt.NumberOfColumns = 4;
            cnt.NumberOfRows = 5;
            cam.AddAnimation("LightningStrike", "PowerUps\\LightningStrikeSheet", cnt, 30);
            base.LoadContent(cam);
        }

        /// <summary>
        /// Track the time used to make sure the strike is not shown forever
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
            if (!isAttacking)
            {
                cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
                //then make sure we dont draw this thing we just set it off scren again
                //if it's offscreen, we'll never see it
                for (int i = 0; i < strikeLeftRect.Length; i++)
                    strikeLeftRect[i] = new Rectangle(-strikeSize, 0, strikeSize, strikeSize);//effectively hides the object not in use
            }
            else //we are drawing the lightning, not the icon, but we are the same powerup...
            {
                for (int i = 0; i < strikeLeftRect.Length; i++)
                {
                    // All four rectangles are drawn; those not set this strike sit off screen.
                    cam.Draw(gameTime, "LightningStrike", spriteBatch, ref strikeLeftRect[i]);
                }
                // Uses timeUsed from the base class; the strike ends after more than strikeTime
                // seconds.
                if ((gameTime.TotalGameTime.TotalSeconds - timeUsed) > strikeTime)
                {
                    isAttacking = false;
                    isActive = false;// use has expired
                }
            }
        }
        /// <summary>
        /// Return the object manifest value.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Lightning";
        }
    }
}
