using System;
using Microsoft.Xna.Framework;
using WRRLibrary;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Base of every screen. The state manager enables the state on top; each state shows or hides
    /// itself in StateChanged, which runs on every state change.
    /// </summary>
    public abstract class BaseGameState : DrawableGameComponent, IGameState
    {
        protected Game1 OurGame;
        protected IInputHandler Input;
        protected IGameStateManager GameManager;

        protected BaseGameState(Game game)
            : base(game)
        {
            OurGame = (Game1)game;
            Input = (IInputHandler)game.Services.GetService(typeof(IInputHandler));
            GameManager = (IGameStateManager)game.Services.GetService(typeof(IGameStateManager));
            GameManager.OnStateChange += StateChanged;
            Enabled = false;
            Visible = false;
            DrawOrder = 100;
        }

        public BaseGameState Value
        {
            get { return this; }
        }

        protected virtual void StateChanged(object sender, EventArgs e)
        {
        }
    }
}
