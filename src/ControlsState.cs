/*
 * Stretches the controls picture over the whole viewport while this screen is on top of the state
 * stack. It pops itself to go back to the screen beneath when any of the four players presses the
 * button.
 */
namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// Shows the controls picture over the start or pause menu; B or Enter goes back to it.
    /// </summary>
    public sealed class ControlsState : BaseGameState, IControlsState
    {
        Texture2D controls;

        public ControlsState(Game game)
            : base(game)
        {
            game.Services.AddService(typeof(IControlsState), this);
        }

        public override void Update(GameTime gameTime)
        {
            // Checks players 0 to 3, and the break stops after one pop, so a second player
            // pressing in the same frame cannot also pop the menu underneath.
            for (int player = 0; player < 4; player++)
            {
                if (Input.WasPressed(player, Buttons.B, Keys.Enter))
                {
                    GameManager.PopState();
                    break;
                }
            }
            base.Update(gameTime);
        }

        protected override void LoadContent()
        {
            controls = Game.Content.Load<Texture2D>("Textures/Controls/Controls");
        }

        public override void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();
            // The rectangle takes the viewport's size, so the picture is scaled to fill the screen
            // at any resolution.
            OurGame.SpriteBatch.Draw(controls, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
            OurGame.SpriteBatch.End();
            base.Draw(gameTime);
        }

        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);
            // Hidden whenever another state is pushed over it; the manager handles Enabled
            // separately.
            Visible = GameManager.State == Value;
        }
    }
}
