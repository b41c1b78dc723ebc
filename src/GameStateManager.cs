using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Keeps the stack of screens. Only the state on top updates; it is enabled on the update after
    /// the change, so the key press that changed the state is not seen again by the new one.
    /// </summary>
    public class GameStateManager : GameComponent, IGameStateManager
    {
        private Stack<BaseGameState> states = new Stack<BaseGameState>();

        public event EventHandler OnStateChange;

        public GameStateManager(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IGameStateManager), this);
            UpdateOrder = -1;
        }

        public BaseGameState State
        {
            get { return states.Count > 0 ? states.Peek() : null; }
        }

        public void PushState(BaseGameState newState)
        {
            if (State != null)
                State.Enabled = false;
            states.Push(newState);
            OnStateChange?.Invoke(this, EventArgs.Empty);
        }

        public void PopState()
        {
            states.Pop().Enabled = false;
            OnStateChange?.Invoke(this, EventArgs.Empty);
        }

        public void ChangeState(BaseGameState newState)
        {
            while (states.Count > 0)
                states.Pop().Enabled = false;
            PushState(newState);
        }

        public override void Update(GameTime gameTime)
        {
            if (State != null)
                State.Enabled = true;
            base.Update(gameTime);
        }
    }
}
