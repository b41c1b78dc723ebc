/*
 * Shows three full-screen credit images in turn, then returns to the previous state. Entering the
 * state records the start tick, loads the images and switches off the camera, players, power-ups,
 * tower and map drawing. Leaving it drops the texture references and hides the screen. Elapsed
 * time is counted in DateTime ticks of 100 ns: image 2 appears after 4 s and image 3 after 8 s.
 * The state pops itself after 13 s, or when any of the four players presses B or Enter.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;

namespace Rapunzel_Demo
{
    public sealed class CreditsState : BaseGameState, ICreditsState, IGameState
    {
        private Texture2D credits1;
        private Texture2D credits2;
        private Texture2D credits3;
        private Rectangle screen;
        private int time;
        private int elapsed;

        public CreditsState(Game game)
            : base(game)
        {
            // Registering under the interface lets other code find this state through the game's
            // service container.
            game.Services.AddService(typeof(ICreditsState), this);
        }

        public override void Update(GameTime gameTime)
        {
            if (Input.WasPressed(PlayerIndex.One, Buttons.B, Keys.Enter)
                || Input.WasPressed(PlayerIndex.Two, Buttons.B, Keys.Enter)
                || Input.WasPressed(PlayerIndex.Three, Buttons.B, Keys.Enter)
                || Input.WasPressed(PlayerIndex.Four, Buttons.B, Keys.Enter) || elapsed > 130000000)
            {
                GameManager.PopState();
            }

            // elapsed is refreshed after the exit test, so that test sees the value from the
            // previous frame.
            elapsed = (int)DateTime.Now.Ticks - time;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();
            if (elapsed > 80000000)
            {
                OurGame.SpriteBatch.Draw(credits3, screen, Color.White);
            }
            else if (elapsed > 40000000)
            {
                OurGame.SpriteBatch.Draw(credits2, screen, Color.White);
            }
            else
            {
                OurGame.SpriteBatch.Draw(credits1, screen, Color.White);
            }
            OurGame.SpriteBatch.End();
            base.Draw(gameTime);
        }

        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // StateChanged runs on every state switch, so this one method handles both leaving and
            // entering the credits.
            if (GameManager.State != Value)
            {
                credits1 = null;
                credits2 = null;
                credits3 = null;
                Visible = false;
            }
            else
            {
                time = (int)DateTime.Now.Ticks;
                elapsed = 0;
                credits1 = Game.Content.Load<Texture2D>("Textures/Credits/credits1");
                credits2 = Game.Content.Load<Texture2D>("Textures/Credits/credits2");
                credits3 = Game.Content.Load<Texture2D>("Textures/Credits/credits3");
                // The full-screen rectangle is taken from the viewport once, on entry.
                screen = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                Visible = true;
                OurGame.camera.DoUpdates = false;
                OurGame.playerManager.Enabled = false;
                OurGame.powerUpManager.Enabled = false;
                OurGame.tower.Enabled = false;
                OurGame.cam.Enabled = false;
                OurGame.playerManager.Visible = false;
                OurGame.powerUpManager.Visible = false;
                OurGame.mapRenderer.Visible = false;
            }
        }

        protected override void LoadContent()
        {
        }
    }
}
