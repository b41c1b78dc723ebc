using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using WRRLibrary;

namespace Rapunzel_Demo.input
{
    /// <summary>
    /// Reads the keyboard and the four pads once per update; registered as the IInputHandler
    /// service.
    /// </summary>
    public class InputHandler : GameComponent, IInputHandler
    {
        private KeyboardHandler keyboard = new KeyboardHandler();
        private ButtonHandler gamePadHandler = new ButtonHandler();

        public InputHandler(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IInputHandler), this);
        }

        public override void Update(GameTime gameTime)
        {
            keyboard.Update();
            gamePadHandler.Update();
            base.Update(gameTime);
        }

        /// <summary>
        /// True on the update where that pad's button or that key went down.
        /// </summary>
        public bool WasPressed(int player, Buttons button, Keys key)
        {
            return keyboard.WasKeyPressed(key) || gamePadHandler.WasButtonPressed(player, button);
        }

        public bool WasPressed(PlayerIndex player, Buttons button, Keys key)
        {
            return WasPressed((int)player, button, key);
        }

        public KeyboardHandler KeyboardState
        {
            get { return keyboard; }
        }

        public ButtonHandler ButtonHandler
        {
            get { return gamePadHandler; }
        }

        public GamePadState[] GamePads
        {
            get { return gamePadHandler.GamePads; }
        }
    }
}
