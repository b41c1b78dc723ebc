using System;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.input;
using WRRLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rapunzel_Demo.Tests
{
    /// <summary>
    /// Runs the real Game1 frame by frame in this thread's window, with the keyboard fed by the
    /// test instead of the device.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        public readonly Game1 Game;
        private readonly InputHandler input;

        public GameHarness()
        {
            Game = new Game1();
            Game.RunOneFrame();
            input = (InputHandler)Game.Services.GetService(typeof(IInputHandler));
            input.Enabled = false;
        }

        public BaseGameState State
        {
            get { return ((IGameStateManager)Game.Services.GetService(typeof(IGameStateManager))).State; }
        }

        /// <summary>Runs one frame with these keys held.</summary>
        public void Frame(params Keys[] held)
        {
            input.KeyboardState.Update(new KeyboardState(held));
            input.ButtonHandler.Update();
            Game.RunOneFrame();
        }

        /// <summary>Presses and releases a key, then lets the new state take over.</summary>
        public void Press(Keys key)
        {
            Frame(key);
            Frame();
            Frame();
        }

        public void Frames(int count, params Keys[] held)
        {
            for (int i = 0; i < count; i++)
                Frame(held);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
