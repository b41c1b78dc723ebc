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
            Game.IsFixedTimeStep = false;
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

        /// <summary>
        /// Title, start menu, small tower, knight 1 locked by player 1, Space: the match starts
        /// with computer knights in the other slots.
        /// </summary>
        public void ToMatch()
        {
            Press(Keys.Enter);
            Press(Keys.Enter);
            Frames(30);
            Press(Keys.Enter);
            Press(Keys.Enter);
            Press(Keys.Space);
            Frames(3);
        }

        /// <summary>
        /// Builds a tower of this height and starts a match the way the tower size and knight
        /// screens do, knight i in slot i. Player 0 is human, the others are computer knights
        /// unless computerKnights is false.
        /// </summary>
        public Player[] StartMatch(int towerHeight, bool computerKnights)
        {
            Game.tower.TowerHeight = towerHeight;
            Game.tower.Initialize();
            string[] colours = { "Blue", "Red", "Green", "Yellow" };
            for (int i = 0; i < 4; i++)
                Game.playerManager.addPlayer(i, (KnightType)i, colours[i], i == 0 || !computerKnights);
            Game.powerUpManager.AddPowerUp();
            ((IGameStateManager)Game.Services.GetService(typeof(IGameStateManager))).ChangeState(Game.PlayingState.Value);
            Frames(2);
            return Game.playerManager.players;
        }

        /// <summary>
        /// Runs frames with these keys held until done holds or the seconds have passed; returns
        /// done.
        /// </summary>
        public bool Until(Func<bool> done, double seconds, params Keys[] held)
        {
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed.TotalSeconds < seconds)
                Frame(held);
            return done();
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
