using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.input;
using Rapunzel_Demo.Map;
using Rapunzel_Demo.Map.TowerObjects;
using WRRLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rapunzel_Demo.Tests
{
    /// <summary>
    /// Runs the real Game1 frame by frame in this thread's window, with the keyboard fed by the
    /// test instead of the device. Each frame is one update and one draw of 1/60 s of game time,
    /// as the program's fixed step gives, however long the frame takes on this machine.
    /// </summary>
    public sealed class GameHarness : IDisposable
    {
        /// <summary>
        /// Game1 whose updates and draws get the harness's clock, which starts at zero and only
        /// Step advances, by TargetElapsedTime.
        /// </summary>
        private sealed class FixedStepGame : Game1
        {
            private readonly GameTime time = new GameTime();

            public void Step()
            {
                time.ElapsedGameTime = TargetElapsedTime;
                time.TotalGameTime += TargetElapsedTime;
                RunOneFrame();
            }

            protected override void Update(GameTime gameTime)
            {
                base.Update(time);
            }

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(time);
            }
        }

        public readonly Game1 Game;
        private readonly FixedStepGame game;
        private readonly InputHandler input;

        public GameHarness()
        {
            Game = game = new FixedStepGame();
            // Without the fixed step, RunOneFrame makes exactly one update and one draw.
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
            game.Step();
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
        /// Starts a match the way the tower size and knight screens do, on a 12-row tower (too
        /// short for the platform rule, so no rope or chain hangs in it) whose nodes are all made
        /// climbable first, so a test places its own obstacles. Knight i is KnightType i in slot i,
        /// in the first so many slots (all four unless a test asks for fewer); all are human, so only
        /// a test's keys (player 0) or its hand-over to the AI move one.
        /// </summary>
        public Player[] StartMatch(int knights = 4)
        {
            Tower tower = Game.tower;
            tower.TowerHeight = 12;
            tower.Initialize();
            TowerObject climbable = TowerObjectFactory.getInstance().getObjectByIndex(TowerObjectFactory.getInstance().getClimbableIndexStart());
            for (int column = 0; column < tower.getTotalWidth(); column++)
                for (int row = 0; row < tower.getTotalHeight(); row++)
                    tower.placeNode(climbable, column, row);
            string[] colours = { "Blue", "Red", "Green", "Yellow" };
            for (int i = 0; i < knights; i++)
                Game.playerManager.addPlayer(i, (KnightType)i, colours[i], true);
            Game.powerUpManager.AddPowerUp();
            ((IGameStateManager)Game.Services.GetService(typeof(IGameStateManager))).ChangeState(Game.PlayingState.Value);
            Frames(2);
            return Game.playerManager.players;
        }

        /// <summary>
        /// Runs frames with these keys held until done holds or so many frames have run; returns
        /// done.
        /// </summary>
        public bool Until(Func<bool> done, int frames, params Keys[] held)
        {
            for (int frame = 0; !done() && frame < frames; frame++)
                Frame(held);
            return done();
        }

        /// <summary>
        /// Like Until, but the keys go down on every fifth frame only. The actions they start, such
        /// as slashes, then begin on every phase of CollisionManager's pass on one update in
        /// eight instead of locking onto one phase.
        /// </summary>
        public bool UntilTapping(Func<bool> done, int frames, params Keys[] keys)
        {
            for (int frame = 0; !done() && frame < frames; frame++)
                Frame(frame % 5 == 0 ? keys : new Keys[0]);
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
