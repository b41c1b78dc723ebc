/*
 * Shared movement for climbing moves. Activation saves the start position, and each Update places
 * the player along moveVector in proportion to elapsed time times the speed multiplier, over
 * movementTime. The climb ends early on collisions while the player is vulnerable; a platform hit
 * while moving down also queues a PlatformMoveAction. Otherwise it ends once the player is at
 * least moveVector's length from the start. Subclasses set moveVector, may change movementTime,
 * and supply isActionValid.
 */
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions {
    abstract internal class AbstractClimbingAction : AbstractKnightAction {
        protected int climbDist;
        protected Vector2 moveVector;
        protected Vector2 posBeforeClimb;
        /// <summary>
        /// Seconds a full climb takes at speed multiplier 1.
        /// </summary>
        protected double movementTime = .35f;

        protected AbstractClimbingAction(Player p, Map.Tower m) : base(p, m) {
            posBeforeClimb = new Vector2();
            climbDist = p.Reach;
            // Queued climbs pass all move flags to the current action's canInterrupt.
            actionCommands = GenericActionCommands.AllMove;
        }

        override public void Update(GameTime gameTime) {
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            // For example, 0.175 s elapsed with multiplier 1 and movementTime 0.35 gives 0.5,
            // putting the player halfway along moveVector; with multiplier 3 the fraction reaches
            // 1 after about 0.117 s.
            double timeFraction = elapsedTime*player.SpeedMultiplier/movementTime;

            Vector2 lastPos = player.Pos;
            player.setPosition((float) (posBeforeClimb.X + moveVector.X*timeFraction),
                               (float) (posBeforeClimb.Y + moveVector.Y*timeFraction));

            /* if we hit a platform, stop climbing because we couldn't have intended to hit it. */
            if (player.Vulnerable &&
                (moveVector.Y < 0 && collisionManager.CheckCollisions(player, CollidableType.PlatformObject,
                                                                      CollidableLevel.Tower, false))) {
                player.actionFinished();
                /*
                 * add move action since we want to be on top of the platform we hit. 
                 */
                player.addPendingAction(gameTime, player.getActionByType(typeof (PlatformMoveAction)));
            } else if (player.Vulnerable && collisionManager.CheckCollisions(player, CollidableType.Player |
                                                                                     CollidableType.TowerObject |
                                                                                     CollidableType.PlatformObject,
                                                                             CollidableLevel.None, false)) {
                // Undoes this frame's step, so the player stays where it was before the overlap,
                // then ends the climb.
                player.setPosition(lastPos.X, lastPos.Y);
                player.actionFinished();
            } else {
                // Squared lengths avoid a square root. The check runs after the move, so a frame
                // that takes timeFraction past 1 leaves the player slightly beyond moveVector's
                // end.
                double posDistSquared = (player.Pos.X - posBeforeClimb.X)*(player.Pos.X - posBeforeClimb.X) +
                                        (player.Pos.Y - posBeforeClimb.Y)*(player.Pos.Y - posBeforeClimb.Y);
                if (posDistSquared >= moveVector.LengthSquared()) {
                    player.actionFinished();
                }
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// A jump ends the climb yet returns false, so the jump stays pending. Any other command is
        /// neither handled nor acted on.
        /// </summary>
        override public bool canHandleCommand(GameTime gameTime, GenericActionCommands commandFlags) {
            bool handleCommand = false;
            if (commandFlags == GenericActionCommands.Jump) {
                //need pending jump to stay
                player.actionFinished();
            }
            return handleCommand;
        }

        override public void activate(GameTime gameTime) {
            posBeforeClimb.X = player.Pos.X;
            posBeforeClimb.Y = player.Pos.Y;
            base.activate(gameTime);
        }

        /// <summary>
        /// Only a pending action whose flags include AttackLeft or AttackRight can cut into a
        /// climb.
        /// </summary>
        override public bool canInterrupt(GameTime gameTime,
                                          GenericActionCommands commandFlags) {
            bool attackLeft = (commandFlags & GenericActionCommands.AttackLeft) == GenericActionCommands.AttackLeft;
            bool attackRight = (commandFlags & GenericActionCommands.AttackRight) == GenericActionCommands.AttackRight;
            return attackLeft || attackRight;
        }

        /// <summary>
        /// Being dynamic, a climb is asked canHandleCommand by the performer.
        /// </summary>
        override public bool isDynamic() {
            return true;
        }
    }
}
