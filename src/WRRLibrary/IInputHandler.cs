using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.input;

namespace WRRLibrary
{
    /// <summary>
    /// The keyboard and the four game pads as read once per update.
    /// </summary>
    public interface IInputHandler
    {
        bool WasPressed(int player, Buttons button, Keys key);
        bool WasPressed(PlayerIndex player, Buttons button, Keys key);
        KeyboardHandler KeyboardState { get; }
        ButtonHandler ButtonHandler { get; }
        GamePadState[] GamePads { get; }
    }
}
