using Microsoft.Xna.Framework.Input;

namespace Rapunzel_Demo.input
{
    /// <summary>
    /// The keyboard as it is now and as it was on the update before.
    /// </summary>
    public class KeyboardHandler
    {
        private KeyboardState prevKeyboardState;
        private KeyboardState keyboardState;

        public void Update()
        {
            Update(Keyboard.GetState());
        }

        internal void Update(KeyboardState state)
        {
            prevKeyboardState = keyboardState;
            keyboardState = state;
        }

        public bool IsKeyDown(Keys key)
        {
            return keyboardState.IsKeyDown(key);
        }

        /// <summary>
        /// True only on the update where the key went down.
        /// </summary>
        public bool WasKeyPressed(Keys key)
        {
            return keyboardState.IsKeyDown(key) && prevKeyboardState.IsKeyUp(key);
        }

        public bool IsHoldingKey(Keys key)
        {
            return keyboardState.IsKeyDown(key) && prevKeyboardState.IsKeyDown(key);
        }

        /// <summary>
        /// True only on the update where the key came up.
        /// </summary>
        public bool HasReleasedKey(Keys key)
        {
            return keyboardState.IsKeyUp(key) && prevKeyboardState.IsKeyDown(key);
        }
    }
}
