/*
 * Moves the knight straight down under constant gravity after the fall action is activated. World
 * Y grows upward, so the negative acceleration pulls down. activate zeroes the velocity, turns off
 * the player's collision and rewinds the "Fall" animation. Each Update then steps velocity and
 * position from game time, clamps the speed, and kills the player once they are more than 100
 * below the tower's bottom offset. After one second of action time, Draw switches from the falling
 * cels to the single end cel. The action cannot be interrupted and reports itself as unavoidable
 * and always valid.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.ActionFramework.KnightActions
{
    class FallAction : AbstractKnightAction
    {
        private Vector2 velocity;
        private Vector2 accel;

        // Acceleration due to gravity
        private float downwardAcceleration = 950f; 
        private float maxVerticalSpeed = 700f;
        private bool playEnd;

        public FallAction(Player p, Tower m) : base(p, m) 
        {
            velocity = new Vector2();
            accel = new Vector2();
            accel.Y = -downwardAcceleration;

            collisionLevel = CollidableLevel.Midair;

            playEnd = false;

        }

        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            
            // The death check does not return, so the movement step below still runs on that
            // frame.
            if (player.Pos.Y < (tower.getBottomOffset()) - 100)
            {
                player.cancelActions();
                player.deathPlayer(gameTime);
            }
            
            // Game time is used, so the fall speeds up by accel.Y for each second of game time,
            // however long the frames take.
            velocity.Y += accel.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // At 950 per second squared the 700 cap is reached after about 0.74 s of falling.
            // Gravity here only ever drives the speed into the negative bound.
            if (velocity.Y > maxVerticalSpeed)
                velocity.Y = maxVerticalSpeed;
            else if (velocity.Y < -maxVerticalSpeed)
                velocity.Y = -maxVerticalSpeed;

            float newX, newY;
            newX = player.Pos.X + velocity.X * (float) gameTime.ElapsedGameTime.TotalSeconds;
            newY = player.Pos.Y + velocity.Y * (float) gameTime.ElapsedGameTime.TotalSeconds;

            player.setPosition(newX, newY);
            
            // velocity.X is private and only ever set to zero, so the fall has no sideways drift.
            velocity.X = 0f;

            // playEnd only picks the animation in Draw; it does not end the action.
            if (this.elapsedTime > 1) {
                playEnd = true;
            }

        }

        public override void LoadContent(WRRLibrary.CelAnimationManager cam)
        {
            WRRLibrary.CelCount count;

            count.NumberOfColumns = 3;
            count.NumberOfRows = 5;
            // The 3-by-5 sheet gives 15 cels for the falling animation, while the end sheet below
            // is a single cel.
            cam.AddAnimation("Fall", "DeadFall", count, 15);
            count.NumberOfColumns = 1;
            count.NumberOfRows = 1;
            cam.AddAnimation("FallEnd", "DeadFallEnd", count, 30);

            base.LoadContent(cam);
        }
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {

            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            if (!playEnd)
                cam.Draw(gameTime, "Fall", spriteBatch, ref defaultKnightRect);
            else
                cam.Draw(gameTime, "FallEnd", spriteBatch, ref defaultKnightRect);
            
        }

        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);

            player.CollisionEnabled = false;

            velocity.X = 0;
            velocity.Y = 0;

            accel.X = 0;

            cam.resetAnimation("Fall");

            playEnd = false;
        }

        public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
        {
            
            return false;
        }

        public override bool isActionValid()
        {
            return true;
        }

        public override bool isUnavoidable()
        {
            return true;
        }
    }
}
