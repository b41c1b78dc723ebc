/*
 * Trap power-up that springs when a player comes within a horizontal band beside it. It subtracts
 * its damage from that player's hit points, vibrates a real player's controller and leaves
 * possession. update decides whether and to which side it springs. Draw then shows the idle sprite
 * until triggered, the trigger animation for 350 ms and the end frame until 700 ms, and then
 * clears isActive. triggered, isLeft and timeUsed are the state the two methods share.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.input;

namespace Rapunzel_Demo.PowerUps {
    public class BearTrap : AbstractPowerUps {
        private Game game;
        private Texture2D textureStart;
        private Texture2D textureEnd;
        /// <summary>
        /// Side the trap sprang toward; it picks the LEFT or RIGHT animations in Draw.
        /// </summary>
        private bool isLeft = false;
        private bool triggered = false;
        /// <summary>
        /// Set while idle, so the trigger animations restart from their first frame once after
        /// springing.
        /// </summary>
        private bool resetExplode = false;
        public BearTrap(Game game) : base(game) {
            this.game = game;
            AnimationName = "BEARTRAP";
            duration = 2;
            hitPoints = 40.0f;
            damage = 100;
            weight = 0.001f;
            size = 100;
            vibration = 1.0f;
            attackSizeWidth = 500;
            attackSizeHeight = 100;
            // Starts as the 100x100 idle rectangle; Draw widens it to 500x100 once triggered.
            defaultPowerUpRect = new Rectangle(0, 0, size, size);
        }

        public override void reset() {
            // Restores the starting hit points before the base reset runs.
            hitPoints = 40.0f;
            base.reset();
        }

        public override void onPlayerCollision(Player p) {
            // A player collision springs the trap only once its hit points have run out; damage is
            // dealt only in update.
            if(hitPoints <= 0) {
                triggered = true;
            }
        }

        public override void LoadContent(CelAnimationManager cam) {
            CelCount cc;
            
            cc.NumberOfColumns = 1;
            cc.NumberOfRows = 1;
            // Five animations are registered. Each LEFT one loads the same sheet as its RIGHT twin
            // with the extra true flag, and the trigger sheet has 2 columns by 7 rows, 14 cells.
            cam.AddAnimation(AnimationName, "PowerUps\\BearTrapSTART", cc, 30);
            cc.NumberOfColumns = 1;
            cc.NumberOfRows = 1;
            cam.AddAnimation("RIGHT_END", "PowerUps\\BearTrapEND", cc, 30);
            cc.NumberOfColumns = 1;
            cc.NumberOfRows = 1;
            cam.AddAnimation("LEFT_END", "PowerUps\\BearTrapEND", cc, 30, true);
            cc.NumberOfColumns = 2;
            cc.NumberOfRows = 7;
            cam.AddAnimation("RIGHT_TRIGGER", "PowerUps\\BearTrap", cc, 30);
            cc.NumberOfColumns = 2;
            cc.NumberOfRows = 7;
            cam.AddAnimation("LEFT_TRIGGER", "PowerUps\\BearTrap", cc, 30, true);

            // RIGHT_END also serves as the attack animation name.
            AttackAnimationName = "RIGHT_END";
            base.LoadContent(cam);
        }

        public override void update(GameTime gameTime) {
            if (!triggered) {
                foreach (Player p in OurGame.playerManager.players) {
                    if (p == null) continue;
                    // Vertical band: the player's Y must lie strictly within half the rectangle
                    // height of position.Y, which is ±50 while idle.
                    if (p.Pos.Y > position.Y - (defaultPowerUpRect.Height / 2) && p.Pos.Y < position.Y + (defaultPowerUpRect.Height / 2)) {
                        // The left check runs first, and the right check only when it fails; a
                        // player standing exactly at position.X takes the left branch.
                        if (p.Pos.X <= position.X && p.Pos.X >= position.X - attackSizeWidth) {
                            isLeft = true;
                            // The position moves half the attack width, 250, toward the player's
                            // side.
                            position.X += -(attackSizeWidth / 2);
                            triggered = true;
                            // Damage lands once per player inside the band, since triggered is
                            // not checked again inside the loop.
                            p.hitPoints -= damage;
                            if (p.isRealPlayer) input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);
                            inPossession = false;
                        }
                        else if (p.Pos.X >= position.X && p.Pos.X <= position.X + attackSizeWidth) {
                            isLeft = false;
                            position.X += attackSizeWidth / 2;
                            triggered = true;
                            p.hitPoints -= damage;
                            if (p.isRealPlayer) input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);
                            inPossession = false;
                        }
                    }
                }
            }
            base.update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
            base.Draw(gameTime, spriteBatch);
            if (!triggered) {
                cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
                resetExplode = true;
                // Refreshed on every idle frame, so after triggering it holds the time of the last
                // idle draw and the timings below count from there.
                timeUsed = (float)gameTime.TotalGameTime.TotalMilliseconds;
            } else {
                defaultPowerUpRect.Width = attackSizeWidth;
                defaultPowerUpRect.Height = attackSizeHeight;
                if (resetExplode) {
                    cam.resetAnimation("RIGHT_TRIGGER");
                    cam.resetAnimation("LEFT_TRIGGER");
                    resetExplode = false;
                }
                // Example: with timeUsed 10000, the trigger animation shows until 10350 and the
                // end frame after that. isActive turns false once past 10700, and that frame is
                // still drawn.
                if(gameTime.TotalGameTime.TotalMilliseconds - timeUsed > 700) isActive = false;

                if (gameTime.TotalGameTime.TotalMilliseconds-timeUsed > 350) {
                    if (isLeft) {
                        cam.Draw(gameTime, "LEFT_END", spriteBatch, ref defaultPowerUpRect);
                    }
                    else {
                        cam.Draw(gameTime, "RIGHT_END", spriteBatch, ref defaultPowerUpRect);
                    }
                }
                else {
                    if (isLeft) {
                        cam.Draw(gameTime, "LEFT_TRIGGER", spriteBatch, ref defaultPowerUpRect);
                    }
                    else {
                        cam.Draw(gameTime, "RIGHT_TRIGGER", spriteBatch, ref defaultPowerUpRect);
                    }
                }
            }
        }

        public override string ToString() {
            return "BearTrap";
        }
    }
}
