namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    using Microsoft.Xna.Framework;

    /// <summary>
    /// Base for a knight's reactions to being hit. Reactions are queued with a null GameTime, start
    /// over whatever the knight is doing, and run until the reaction itself finishes.
    /// </summary>
    abstract class AbstractReaction : AbstractKnightAction
    {
        /// <summary>
        /// Seconds a reaction lasts, for reactions that time themselves with it.
        /// </summary>
        protected double activeTime;

        protected AbstractReaction(Player p, Map.Tower m)
            : base(p, m)
        {
        }

        /// <summary>
        /// Left empty: reactions are queued with a null GameTime, so there is no time to record.
        /// </summary>
        public override void startPending(GameTime gameTime) { }

        /// <summary>
        /// A queued reaction never expires; it waits until it can start.
        /// </summary>
        public override bool hasExpired(GameTime gameTime)
        {
            return false;
        }

        /// <summary>
        /// Starts whatever the current action is.
        /// </summary>
        public override bool isUnavoidable()
        {
            return true;
        }

        /// <summary>
        /// A reaction can never be cut short by player input.
        /// </summary>
        public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
        {
            return false;
        }

        /// <summary>
        /// A knight already reacting gets no second reaction; the queued one is dropped.
        /// </summary>
        public override bool isActionValid()
        {
            return !(player.getCurrentAction() is AbstractReaction);
        }
    }
}
