using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Rapunzel_Demo.input
{
    /// <summary>
    /// The four game pads as they are now and as they were on the update before.
    /// </summary>
    public class ButtonHandler
    {
        private GamePadState[] prevGamePadsState = new GamePadState[4];
        private GamePadState[] gamePadsState = new GamePadState[4];

        public GamePadState[] GamePads
        {
            get { return gamePadsState; }
        }

        public void Update()
        {
            for (int player = 0; player < 4; player++)
            {
                prevGamePadsState[player] = gamePadsState[player];
                gamePadsState[player] = GamePad.GetState((PlayerIndex)player);
            }
        }

        /// <summary>
        /// True only on the update where the button went down.
        /// </summary>
        public bool WasButtonPressed(int player, Buttons button)
        {
            return gamePadsState[player].IsButtonDown(button) && prevGamePadsState[player].IsButtonUp(button);
        }

        /// <summary>
        /// True only on the update where the button came up.
        /// </summary>
        public bool WasButtonReleased(int player, Buttons button)
        {
            return gamePadsState[player].IsButtonUp(button) && prevGamePadsState[player].IsButtonDown(button);
        }

        public void VibrateController(int player, float left, float right)
        {
            GamePad.SetVibration((PlayerIndex)player, left, right);
        }
    }
}
