/*
 * Runs the pause menu over a paused match, and only the player whom PlayingState records as having
 * paused can steer it. Resume pops back to play, and Controls pushes the controls screen on top.
 * Restart and return-to-title reset the tower, four players and the winner before switching state.
 * Entering this state freezes gameplay updates but leaves the match visible.
 */
namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    /// <summary>
    /// A game state which implements the pause screen state.
    /// </summary>
    public sealed class PausedState : BaseGameState, IPausedState
    {
        #region Fields
        Texture2D pauseMenu, pauseWords, arrows;
        Color white = Color.White, blue = Color.Blue;

        /// <summary>
        /// Top-left corners computed in LoadContent: one arrow row per entry, plus the horizontally
        /// centered menu art.
        /// </summary>
        Vector2 posResume, posControls, posQuit, posRestart, center, centerWording;

        int highlight = 0; //resume if 0, controls if 1, restart if 2, return to title if 3

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PausedState"/> class.
        /// </summary>
        /// <param name="game">The game instance.</param>
        public PausedState(Game game)
            : base(game)
        {
            // Registers the instance as the IPausedState service, so other code can look it up
            // through game.Services.
            game.Services.AddService(typeof(IPausedState), this);
        }

        #endregion

        #region Base Game State Implementation

        /// <summary>
        /// Allow the component to update itself using information from the given
        /// GameTime instance.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call.</param>
        public override void Update(GameTime gameTime)
        {
            int playerIndex = 0;
            // Only this index's controller or keyboard is read below, so other players cannot
            // steer the menu.
            playerIndex=((PlayingState)OurGame.PlayingState).Player_paused;
            
            //highlight changes for the player who paused
            if (Input.WasPressed(playerIndex, Buttons.DPadUp, Keys.W))
            {
                // Adding 4 before subtracting keeps the operand non-negative, since C#'s % keeps
                // the sign. From 0 this gives (4 + 0 - 1) % 4 = 3, wrapping to the bottom entry.
                highlight = (4 + highlight - 1) % 4;
            }

            if (Input.WasPressed(playerIndex, Buttons.DPadDown, Keys.X))
            {
                highlight = (highlight + 1) % 4;
            }


            if (Input.WasPressed(playerIndex, Buttons.A, Keys.Enter))
            {
                switch (highlight)
                {
                    case 0:
                        // The highlight goes back to Resume so the next pause opens on it. The
                        // Paused flag is cleared before this state is popped to return to the
                        // state beneath.
                        highlight = 0;
                        ((PlayingState)OurGame.PlayingState).Paused = false;
                        GameManager.PopState();
                        break;
                    case 1:
                        // Pushed rather than changed, so popping the controls screen returns here
                        // with the highlight still on Controls.
                        GameManager.PushState(OurGame.ControlsState.Value);
                        break;
                    case 2:
                        // Restart reinitializes the tower and resets its view to the camera
                        // height. It then clears every player and the winner, and ChangeState puts
                        // the start menu in place of this state.
                        OurGame.tower.Initialize();
                        OurGame.tower.setBottomOffsetAndViewHeight(0, OurGame.camera.GetHeight());
                        // Indexes 0 to 3 of players are reset, so the array must hold at least
                        // four entries.
                        for (int index = 0; index < 4; index++)
                            OurGame.playerManager.players[index].resetPlayer();
                        OurGame.playerManager.WinningKnightType = KnightType.None;
                        GameManager.ChangeState(OurGame.StartMenuState.Value);
                        highlight = 0;
                        ((PlayingState)OurGame.PlayingState).Paused = false;
                        break;
                    case 3:
                        // The same reset as Restart, but the next state is the title intro.
                        OurGame.tower.Initialize();
                        OurGame.tower.setBottomOffsetAndViewHeight(0, OurGame.camera.GetHeight());
                        for (int index = 0; index < 4; index++)
                            OurGame.playerManager.players[index].resetPlayer();
                        OurGame.playerManager.WinningKnightType = KnightType.None;
                        GameManager.ChangeState(OurGame.TitleIntroState.Value);
                        highlight = 0;
                        ((PlayingState)OurGame.PlayingState).Paused = false;
                        break;
                }
            }

            base.Update(gameTime);
        }
        protected override void LoadContent()
        {
            pauseMenu = Game.Content.Load<Texture2D>("Textures/PauseMenu/PauseMenu");
            pauseWords = Game.Content.Load<Texture2D>("Textures/PauseMenu/PauseScreenWording");
            arrows = Game.Content.Load<Texture2D>("Textures/PauseMenu/Arrows");
            // Each arrow row is centered by subtracting half the texture width from half the
            // viewport width, in integer math. For example, a 1280-wide viewport and a 300-wide
            // arrow give x = 640 - 150 = 490; the y values are fixed pixel rows.
            posResume = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2, 173);
            posControls = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2, 323);
            posRestart = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2, 425);
            posQuit = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2, 526);
            center = new Vector2(GraphicsDevice.Viewport.Width / 2 - pauseMenu.Width / 2, 0);
            centerWording = new Vector2(GraphicsDevice.Viewport.Width / 2 - pauseWords.Width / 2, 0);
        }

        /// <summary>
        /// Allow the component to draw itself using the supplied GameTime object.
        /// </summary>
        /// <param name="gameTime">Time passed since the last call to draw.</param>
        public override void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();

            OurGame.SpriteBatch.Draw(pauseMenu, center, Color.White);
            OurGame.SpriteBatch.Draw(pauseWords, centerWording, Color.White);
            if (highlight == 0)
                OurGame.SpriteBatch.Draw(arrows, posResume, white);
            if (highlight == 1)
                OurGame.SpriteBatch.Draw(arrows, posControls, white);
            if (highlight == 2)
                OurGame.SpriteBatch.Draw(arrows, posRestart, white);
            if (highlight == 3)
                OurGame.SpriteBatch.Draw(arrows, posQuit, white);

            OurGame.SpriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Signal that we have entered this state
        /// </summary>
        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // This handler runs on every state change. When another state is current, the pause
            // menu only hides itself.
            if (GameManager.State != Value)
            {
                Visible = false;
                return;
            }
            Visible = true;
            
            // Gameplay stops updating while players, power-ups and the map stay visible, so the
            // frozen match still draws.
            OurGame.playerManager.Enabled = false;
            OurGame.powerUpManager.Enabled = false;
            OurGame.tower.Enabled = false;

            OurGame.playerManager.Visible = true;
            OurGame.powerUpManager.Visible = true;
            OurGame.mapRenderer.Visible = true;
        }

        #endregion
    }
}
