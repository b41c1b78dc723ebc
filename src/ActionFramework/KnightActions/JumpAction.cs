/*
 * Runs a knight's jump as a staged state machine. activate sets the launch velocity and stage 1.
 * Update applies gravity and moves the knight each frame, then advances the stages.
 * canHandleCommand steers sideways in mid-air or latches onto a rope or a climbable node. Stage 1
 * plays JumpStart for 1/6 s and stage 2 holds JumpMiddle. Stage 3 freezes the knight and plays
 * JumpEnd for 2/6 s before the action finishes. Reaching the tower floor or falling onto a
 * platform hands control to PlatformMoveAction.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Rapunzel_Demo.Map;
    using Rapunzel_Demo.Map.TowerObjects;
    using WRRLibrary;
    
    class JumpAction : AbstractKnightAction
    {
        /// <summary>
        /// Measured in units per second. Positive Y is upward, since gravity is applied as a
        /// negative Y acceleration.
        /// </summary>
        public Microsoft.Xna.Framework.Vector2 velocity;
        Microsoft.Xna.Framework.Vector2 accel;
        /// <summary>
        /// With the default 500 launch speed, upward speed reaches zero after about 0.67 s, at a
        /// height of about 167 units (500² / (2·750)).
        /// </summary>
        float downwardAcceleration = 750f;

        public float MaxVerticalSpeed
        {
            get { return this.maxVerticalSpeed; }
        }
        /// <summary>
        /// Caps vertical speed in both directions in Update, and also serves as the default
        /// straight-up launch speed in activate.
        /// </summary>
        float maxVerticalSpeed = 500f;
        float sidewaysMovementSpeed = 400f;

        /// <summary>
        /// Only setInitialVelocity clears this, and activate sets it back to true, so a custom
        /// launch velocity applies to one jump only.
        /// </summary>
        bool defaultJump = true;

        double jumpStartLength = (double)1 / 6;
        double jumpEndLength = (double)2 / 6;

        double jumpEndStartTime;

        /// <summary>
        /// 1 means start, 2 means middle and 3 means latched end. Any other value makes Draw show
        /// JumpEnd.
        /// </summary>
        int jumpStage;

        public JumpAction(Player p, Tower m)
            : base(p, m)
        {
            velocity = new Vector2();
            accel = new Vector2();

            // Gravity is negative because up is positive Y.
            accel.Y = -downwardAcceleration;

            actionCommands = GenericActionCommands.Jump;
        }

        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            // Gravity.
            velocity.Y += accel.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Vertical Speed Limits
            if (velocity.Y > maxVerticalSpeed)
                velocity.Y = maxVerticalSpeed;
            else if (velocity.Y < -maxVerticalSpeed)
                velocity.Y = -maxVerticalSpeed;

            // In stage 3 the knight hangs in place, so velocity is zeroed after gravity is applied
            // and the position stays fixed until the end timer runs out.
            if (jumpStage == 3)
            {
                velocity.X = 0f;
                velocity.Y = 0f;
            }

            float newXPos = player.Pos.X + velocity.X * (float) gameTime.ElapsedGameTime.TotalSeconds;
            float newYPos = player.Pos.Y + velocity.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Dropping below half a node height counts as reaching the tower floor. The new Y is
            // clamped there, the jump ends and PlatformMoveAction is queued.
            if (newYPos < tower.getNodeHeight() / 2)
            {
                newYPos = tower.getNodeHeight() / 2;
                player.actionFinished();
                player.isJumping = false;
                player.addPendingAction(gameTime, player.getActionByType(typeof(PlatformMoveAction)));
            }
            else if (this.velocity.Y < 0 && collisionManager.CheckCollisions(player, CollidableType.PlatformObject, CollidableLevel.Tower))
            {
                // If player is falling, and a platform is below hitting the bottom of platform will "end" the jump state
                player.actionFinished();
                player.isJumping = false;
                player.addPendingAction(gameTime, player.getActionByType(typeof(PlatformMoveAction)));
            }

            // On the platform-collision frame the position still moves by the full step, because
            // only the floor case clamps it.
            player.setPosition(newXPos, newYPos);

            // For a real player the sideways speed lasts one frame, so MoveLeft or MoveRight must
            // arrive every update to keep drifting. For any other player the last X velocity
            // carries on.
            if (player.isRealPlayer) {
                velocity.X = 0f;
            }

            // Stage 2 begins on the first update after elapsedTime passes 1/6 s, and JumpMiddle is
            // restarted at that point.
            if (jumpStage == 1 && elapsedTime > jumpStartLength)
            {
                this.jumpStage = 2;
                cam.resetAnimation("JumpMiddle");
            }
            else if (jumpStage == 3 && (elapsedTime - jumpEndStartTime) > jumpEndLength)
            {
                player.isJumping = false;
                player.actionFinished();
            }
        }

        /// <summary>
        /// Three sheets are registered, one per stage: JumpStart is 1×5 cels, JumpMiddle is a
        /// single cel and JumpEnd is 2×5 cels.
        /// </summary>
        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount cnt;
            cnt.NumberOfColumns = 1;
            cnt.NumberOfRows = 5;
            cam.AddAnimation("JumpStart", "VerticalJumpStart", cnt, 30);

            cnt.NumberOfColumns = 1;
            cnt.NumberOfRows = 1;
            cam.AddAnimation("JumpMiddle", "VerticalJumpMiddle", cnt, 30);

            cnt.NumberOfColumns = 2;
            cnt.NumberOfRows = 5;
            cam.AddAnimation("JumpEnd", "VerticalJumpEnd", cnt, 30);

            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);

            if (jumpStage == 1){
                cam.Draw(gameTime, "JumpStart", spriteBatch, ref defaultKnightRect);
            } else if (jumpStage == 2) {
                cam.Draw(gameTime, "JumpMiddle", spriteBatch, ref defaultKnightRect);
            } else {
                cam.Draw(gameTime, "JumpEnd", spriteBatch, ref defaultKnightRect);
            }
        }

        /// <summary>
        /// Returns true for MoveLeft, MoveRight and Jump, and false for anything else. A Jump
        /// pressed mid-air is accepted even when nothing is grabbed.
        /// </summary>
        public override bool canHandleCommand(GameTime gameTime, GenericActionCommands command)
        {
            bool result = false;

            if (command == GenericActionCommands.MoveLeft){
                this.velocity.X = -sidewaysMovementSpeed;
                result = true;

            } else if (command == GenericActionCommands.MoveRight) {
                this.velocity.X = sidewaysMovementSpeed;
                result = true;

            } else if (command == GenericActionCommands.Jump) {

                TowerObject node = this.tower.getNodeAt(player.Pos.X, player.Pos.Y);

                float playerX  =  player.Pos.X;

                // Bool of if the collided node is climbable
                bool colOnClibableNode = node != null 
                                && node.isObjectClimbable()
                                && playerX >= this.tower.getLeftLimit() 
                                && playerX <= this.tower.getRightLimit();
                
                // If swing rope vertically, then stop immediately and start swing rope action.
                if(collisionManager.CheckCollisions(player, CollidableType.RopeObject, CollidableLevel.Ropes)
                            && !collisionManager.CheckCollisions(player, CollidableType.Player, CollidableLevel.Ropes)){
                    // A rope grab ends the jump at once and queues HairClimbAction. It is taken
                    // only when no Player collision is found on the rope level.
                    player.actionFinished();
                    player.isJumping = false;
                    player.addPendingAction(gameTime, player.getActionByType(typeof(ClimbingActions.HairClimbAction)));

                // Jump to static node
                } else if (colOnClibableNode
                    && !collisionManager.CheckCollisions(player,
                        CollidableType.Player | CollidableType.TowerObject | CollidableType.PlatformObject,
                        CollidableLevel.Tower)) { 

                    // Snaps the knight to the centre of its reach-sized grid cell. For example,
                    // with Reach 100 the point (237, 412) becomes (250, 450).
                    int reachUnits = player.Reach;
                    player.setPosition(((int)player.Pos.X / reachUnits) * reachUnits + reachUnits / 2
                                    , ((int)player.Pos.Y / reachUnits) * reachUnits + reachUnits / 2);

                    // A repeated Jump press while already latched re-snaps the position but does
                    // not restart the end timer or the animation.
                    if (jumpStage != 3)
                    {
                        jumpStage = 3;
                        jumpEndStartTime = elapsedTime;
                        cam.resetAnimation("JumpEnd");
                        // Switches from the Midair level that activate set to the Tower level once
                        // the knight latches.
                        this.collisionLevel = CollidableLevel.Tower;
                    }
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Order matters here. base.activate runs first, the default velocity applies only if
        /// setInitialVelocity was not called since the last activation, and then the flag is
        /// re-armed for next time.
        /// </summary>
        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);

            if (defaultJump){
                velocity.X = 0f;
                velocity.Y = maxVerticalSpeed;
            }

            player.isJumping = true;
            
            defaultJump = true;
            accel.X = 0f;

            cam.resetAnimation("JumpStart");
            jumpStage = 1;
            collisionLevel = CollidableLevel.Midair;
        }

        /// <summary>
        /// Call this before activate. For example, (300, 400) launches up and to the right instead
        /// of straight up at 500.
        /// </summary>
        public void setInitialVelocity(Microsoft.Xna.Framework.Vector2 v){
            velocity.X = v.X;
            velocity.Y = v.Y;
            defaultJump = false;
        }
        
        /// <summary>
        /// A jump cannot be interrupted. It ends only through the actionFinished calls in Update
        /// and canHandleCommand.
        /// </summary>
        public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
        {
            return false;
        }

        public override bool isActionValid()
        {
            return true;
        }

        public override bool isDynamic()
        {
            return true;
        }
        
    }
}
