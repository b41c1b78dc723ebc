/*
 * Provides the title screen game state. Each update polls the four player slots for a newly
 * pressed Start or A pad button, or Enter. The first hit switches the state manager to the start
 * menu. Drawing stretches one texture over the whole viewport. On every state change the screen
 * hides itself unless it is now the current state. When it becomes current, it stops camera
 * updates and switches off the match components.
 */
namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// The title screen the game opens on; Start, A or Enter goes on to the start menu.
    /// </summary>
    public sealed class TitleIntroState : BaseGameState, ITitleIntroState
    {
        Texture2D title;

        public TitleIntroState(Game game)
            : base(game)
        {
            // Registered so other code can fetch this screen from Game.Services by its interface.
            game.Services.AddService(typeof(ITitleIntroState), this);
        }

        public override void Update(GameTime gameTime)
        {
            for (int player = 0; player < 4; player++)
            {
                // The keyboard check does not depend on the player index, so Enter is caught on
                // the first pass (player 0) whichever pad is connected.
                if (Input.WasPressed(player, Buttons.Start, Keys.Enter) || Input.WasPressed(player, Buttons.A, Keys.Enter))
                {
                    GameManager.ChangeState(OurGame.StartMenuState.Value);
                    // Stops after the first change, so ChangeState is called at most once per
                    // update.
                    break;
                }
            }
            base.Update(gameTime);
        }

        protected override void LoadContent()
        {
            title = Game.Content.Load<Texture2D>("Textures/TitleIntro/TitleScreen");
        }

        public override void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();
            // The texture is stretched to the viewport's width and height, so its own aspect ratio
            // is not kept.
            OurGame.SpriteBatch.Draw(title, new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height), Color.White);
            OurGame.SpriteBatch.End();
            base.Draw(gameTime);
        }

        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // StateChanged runs on every change of state, so this comparison hides the title
            // whenever another state takes over.
            if (GameManager.State != Value)
            {
                Visible = false;
                return;
            }
            Visible = true;
            // Freezes camera scrolling and turns off updating and drawing of knights and power-ups
            // and the map drawing; the tower and cam are only disabled, not hidden.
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
}
