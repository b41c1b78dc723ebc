/*
 * Runs the start menu. Each frame it reads all four controllers and the keyboard, and up and down
 * move a selection that wraps over four entries in the full game or five in trial mode, which adds
 * Purchase. Confirming Start or Controls arms a timed counter, and the menu switches to the
 * options menu or pushes the controls screen only when that counter reaches 255. Credits and Exit
 * act at once, and Purchase opens the Marketplace for the controller that pressed. Draw picks its
 * art by mode, and entering the state hides and stops gameplay.
 */
namespace Rapunzel_Demo
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Audio;

    /// <summary>
    /// A game state which implements the start menu state.
    /// </summary>
    public sealed class StartMenuState : BaseGameState, IStartMenuState
    {
        #region Fields

        SpriteFont knightFont;
        Texture2D background;
        /// <summary>
        /// Covers the whole viewport; it is set in LoadContent.
        /// </summary>
        Rectangle backgroundRect;

        //trial mode only
        Texture2D trialBackground;
        //trial mode only
        Texture2D trialWording;

        /// <summary>
        /// Trial mode draws this one arrow texture at pos5 to pos9. The full version uses the four
        /// entry-specific arrows at pos1 to pos4.
        /// </summary>
        Texture2D arrows;
        Texture2D controlsArrows, creditsArrows, exitArrows, startArrows;

        /// <summary>
        /// The values equal the integers held in selected. Purchase (4) is only reachable while the
        /// modulus is 5, that is, in trial mode.
        /// </summary>
        enum MenuSelection
        {
            StartGame = 0,
            Controls = 1,
            Credits = 2,
            ExitGame = 3,
            Purchase = 4
        }

        /// <summary>
        /// Set when Start or Controls is confirmed; while it is true, Update steps mAlphaValue
        /// until it reaches 255.
        /// </summary>
        bool fade = false;
        int mAlphaValue = 1;    // this is the alpha used to fade the image's colors (clear to white)
        int mFadeIncrement = 10;   // how fast we want to fade the image
        /// <summary>
        /// A single Update adds at most one step, so with 1/60 s updates this delay runs out every
        /// frame. The counter first reaches 255 or more at 1 + 10 × 26 = 261, after 26 updates,
        /// about 0.43 s.
        /// </summary>
        double mFadeDelay = .005;  // this is how many seconds to wait till we fade the image
        int selected = (int)MenuSelection.StartGame;
        /// <summary>
        /// These record which destination the counter leads to when it reaches 255; both are
        /// cleared on arrival.
        /// </summary>
        bool toControls = false, toCharSelect = false;

        /// <summary>
        /// pos1 to pos4 are full-version arrow spots, pos5 to pos9 are trial ones, and
        /// centerWording centers the trial wording; all are set in LoadContent.
        /// </summary>
        Vector2 pos1, pos2, pos3, pos4, pos5, pos6, pos7, pos8, pos9, centerWording;

        #endregion

        #region Constructors

        public StartMenuState(Game game)
            : base(game)
        {
            // Registers the instance as the IStartMenuState service so other code can look it up.
            game.Services.AddService(typeof(IStartMenuState), this);
        }

        #endregion

        #region Base Game State Implementation

        #region Update & Draw

        /// <summary>
        /// Update our state
        /// </summary>
        /// <param name="gameTime">Game Time</param>
        public override void Update(GameTime gameTime)
        {
            //handles all controller and keyboard up and down arrow presses
            //trial mode only
            if (Guide.IsTrialMode)
            {
                // Any of the four players can move the selection. The checks are joined by ||, so
                // the selection moves at most one step per frame.
                if (Input.WasPressed(0, Buttons.DPadDown, Keys.Down) || Input.WasPressed(1, Buttons.DPadDown, Keys.Down)
                    || Input.WasPressed(2, Buttons.DPadDown, Keys.Down) || Input.WasPressed(3, Buttons.DPadDown, Keys.Down))
                {
                    // Trial mode has five entries, so from Purchase (4), (4 + 1) % 5 = 0 wraps to
                    // Start.
                    selected = (selected + 1) % 5;
                }
                if (Input.WasPressed(0, Buttons.DPadUp, Keys.Up) || Input.WasPressed(1, Buttons.DPadUp, Keys.Up)
                    || Input.WasPressed(2, Buttons.DPadUp, Keys.Up) || Input.WasPressed(3, Buttons.DPadUp, Keys.Up))
                {
                    // MenuSelection has five names, so this is (5 + selected - 1) % 5. From Start
                    // (0) it gives 4, Purchase, and the added 5 keeps the operand non-negative.
                    selected = (Enum.GetNames(typeof(MenuSelection)).Length + selected - 1) % 5;
                }
            }
            //full version
            else
            {
                if (Input.WasPressed(0, Buttons.DPadDown, Keys.Down) || Input.WasPressed(1, Buttons.DPadDown, Keys.Down)
                    || Input.WasPressed(2, Buttons.DPadDown, Keys.Down) || Input.WasPressed(3, Buttons.DPadDown, Keys.Down))
                {
                    // The full version wraps over four entries, leaving Purchase out: from Exit
                    // (3), (3 + 1) % 4 = 0.
                    selected = (selected + 1) % 4;
                }
                if (Input.WasPressed(0, Buttons.DPadUp, Keys.Up) || Input.WasPressed(1, Buttons.DPadUp, Keys.Up)
                    || Input.WasPressed(2, Buttons.DPadUp, Keys.Up) || Input.WasPressed(3, Buttons.DPadUp, Keys.Up))
                {
                    // Here the name count less one is 4, so this is (3 + selected) % 4. From Start
                    // (0) it gives 3, Exit.
                    selected = (Enum.GetNames(typeof(MenuSelection)).Length - 1 + selected - 1) % 4;
                }
            }

            //handles everything when enter is pressed
            if ((Input.WasPressed(0, Buttons.A, Keys.Enter)
                || Input.WasPressed(1, Buttons.A, Keys.Enter) || Input.WasPressed(2, Buttons.A, Keys.Enter)
                || Input.WasPressed(3, Buttons.A, Keys.Enter)) && selected == (int)MenuSelection.StartGame)
            {
                fade = true;
                toCharSelect = true;
            }

            // Controls is also deferred until the counter completes.
            if ((Input.WasPressed(0, Buttons.A, Keys.Enter)
                || Input.WasPressed(1, Buttons.A, Keys.Enter) || Input.WasPressed(2, Buttons.A, Keys.Enter)
                || Input.WasPressed(3, Buttons.A, Keys.Enter)) && selected == (int)MenuSelection.Controls)
            {
                fade = true;
                toControls = true;
            }

            if ((Input.WasPressed(0, Buttons.A, Keys.Enter)
                || Input.WasPressed(1, Buttons.A, Keys.Enter) || Input.WasPressed(2, Buttons.A, Keys.Enter)
                || Input.WasPressed(3, Buttons.A, Keys.Enter)) && selected == (int)MenuSelection.ExitGame)
            {
                // Exit quits the game immediately, without the counter.
                this.Game.Exit();
            }

            if ((Input.WasPressed(0, Buttons.A, Keys.Enter)
                || Input.WasPressed(1, Buttons.A, Keys.Enter) || Input.WasPressed(2, Buttons.A, Keys.Enter)
                || Input.WasPressed(3, Buttons.A, Keys.Enter)) && selected == (int)MenuSelection.Credits)
            {
                // Credits is pushed right away, so popping it returns to this menu.
                GameManager.PushState(OurGame.CreditsState.Value);
            }

            // Purchase is checked per controller so the Marketplace opens for the PlayerIndex that
            // pressed, and the Guide is only shown if it is not already up. Any exception from
            // ShowMarketplace instead opens the sign-in guide with one pane, limited to online
            // profiles.
            if (Input.WasPressed(0, Buttons.A, Keys.Enter) && selected == (int)MenuSelection.Purchase)
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(PlayerIndex.One);
                    }
                }
                catch (Exception e)
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }

            // The same as above for the second controller, which opens the Marketplace as
            // PlayerIndex.Two.
            if (Input.WasPressed(1, Buttons.A, Keys.Enter) && selected == (int)MenuSelection.Purchase)
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(PlayerIndex.Two);
                    }
                }
                catch (Exception e)
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }

            if (Input.WasPressed(2, Buttons.A, Keys.Enter) && selected == (int)MenuSelection.Purchase)
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(PlayerIndex.Three);
                    }
                }
                catch (Exception e)
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }

            if (Input.WasPressed(3, Buttons.A, Keys.Enter) && selected == (int)MenuSelection.Purchase)
            {
                try
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(PlayerIndex.Four);
                    }
                }
                catch (Exception e)
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowSignIn(1, true);
                    }
                }
            }

            if (fade == true)
            {
                // Frame time counts the delay down, and a step happens once the delay is at or
                // below zero.
                mFadeDelay -= gameTime.ElapsedGameTime.TotalSeconds;
                // if we can fade the alphavalue, fade it
                //in this case, we're incrementing the alpha value, making things more opaque
                if (mFadeDelay <= 0)
                {
                    // The delay restarts before each step, and mAlphaValue climbs by 10 from its
                    // starting value of 1.
                    mFadeDelay = .005;
                    mAlphaValue += mFadeIncrement;
                    // With Start armed, reaching 255 clears the counter and flags so that a later
                    // visit starts fresh. It then replaces this state with the options menu.
                    if (mAlphaValue >= 255 && toCharSelect)
                    { 
                        mAlphaValue = 1;
                        fade = false;
                        toCharSelect = false;
                        GameManager.ChangeState(OurGame.OptionsMenuState.Value);
                    }
                    // With Controls armed, the same reset happens, but the controls screen is
                    // pushed on top so this menu stays beneath it.
                    if (mAlphaValue >= 255 && toControls)
                    {
                        mAlphaValue = 1;
                        fade = false;
                        toControls = false;
                        GameManager.PushState(OurGame.ControlsState.Value);
                    }
                }

            }


            base.Update(gameTime);
        }

        /// <summary>
        /// Draw ourselves
        /// </summary>
        /// <param name="gameTime">Game Time</param>
        public override void Draw(GameTime gameTime)
        {
            // Trial mode draws its own background, the wording over it and the shared arrow at the
            // selected row. The full version draws its background and only the arrow texture that
            // belongs to the selected entry.
            OurGame.SpriteBatch.Begin();

            //different background for trial mode
            if(Guide.IsTrialMode)
            {

                OurGame.SpriteBatch.Draw(trialBackground, backgroundRect, Color.White);
                OurGame.SpriteBatch.Draw(trialWording, centerWording, Color.White);
                if (selected == (int)MenuSelection.StartGame)
                    OurGame.SpriteBatch.Draw(arrows, pos5, Color.White);
                if (selected == (int)MenuSelection.Controls)
                    OurGame.SpriteBatch.Draw(arrows, pos6, Color.White);
                if (selected == (int)MenuSelection.Credits)
                    OurGame.SpriteBatch.Draw(arrows, pos7, Color.White);
                if (selected == (int)MenuSelection.ExitGame)
                    OurGame.SpriteBatch.Draw(arrows, pos8, Color.White);
                if (selected == (int)MenuSelection.Purchase)
                    OurGame.SpriteBatch.Draw(arrows, pos9, Color.White);
            }
            //full version
            else
            {
                OurGame.SpriteBatch.Draw(background, backgroundRect, Color.White);
                if (selected == (int)MenuSelection.StartGame)
                    OurGame.SpriteBatch.Draw(startArrows, pos1, Color.White);
                if (selected == (int)MenuSelection.Controls)
                    OurGame.SpriteBatch.Draw(controlsArrows, pos2, Color.White);
                if (selected == (int)MenuSelection.Credits)
                    OurGame.SpriteBatch.Draw(creditsArrows, pos3, Color.White);
                if (selected == (int)MenuSelection.ExitGame)
                    OurGame.SpriteBatch.Draw(exitArrows, pos4, Color.White);
            }

            OurGame.SpriteBatch.End();

            base.Draw(gameTime);
        }

        #endregion

        /// <summary>
        /// Load our content
        /// </summary>
        protected override void LoadContent()
        {
            background = Game.Content.Load<Texture2D>("Textures/StartMenu/StartScreen_BG");
            backgroundRect = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            
            controlsArrows = Game.Content.Load<Texture2D>("Textures/StartMenu/ControlsArrows");
            creditsArrows = Game.Content.Load<Texture2D>("Textures/StartMenu/CreditsArrows");
            exitArrows = Game.Content.Load<Texture2D>("Textures/StartMenu/ExitGameArrows");
            startArrows = Game.Content.Load<Texture2D>("Textures/StartMenu/StartArrows");

            //TRIAL MODE ONLY
            trialBackground = Game.Content.Load<Texture2D>("Textures/TrialMode/TrialStartScreenBG");
            trialWording=Game.Content.Load<Texture2D>("Textures/TrialMode/TrialStartScreenWording");

            arrows = Game.Content.Load<Texture2D>("Textures/TrialMode/Arrows");
            
            // Centers the trial wording by taking half the viewport width less half the texture
            // width.
            centerWording = new Vector2(GraphicsDevice.Viewport.Width/2 - trialWording.Width/2, 0);

            // Full-version rows scale with viewport height, multiplying before the integer
            // division. For 720 pixels, y = 59 × 720 / 240 = 177, and the next three rows give
            // 320, 417 and 529. The x value centers each arrow and nudges it 10 pixels right.
            pos1 = new Vector2(GraphicsDevice.Viewport.Width / 2 - startArrows.Width / 2 + 10, 59 * GraphicsDevice.Viewport.Height / 240);
            pos2 = new Vector2(GraphicsDevice.Viewport.Width / 2 - controlsArrows.Width / 2 + 10, 4 * GraphicsDevice.Viewport.Height / 9);
            pos3 = new Vector2(GraphicsDevice.Viewport.Width / 2 - creditsArrows.Width / 2 + 10, 139 * GraphicsDevice.Viewport.Height / 240);
            pos4 = new Vector2(GraphicsDevice.Viewport.Width / 2 - exitArrows.Width / 2 + 10, 529 * GraphicsDevice.Viewport.Height / 720);
            // Trial rows use fixed pixel y values and a 7-pixel right nudge instead of scaling
            // with the viewport.
            pos5 = new Vector2(GraphicsDevice.Viewport.Width/2 - arrows.Width/2 + 7, 140);
            pos6 = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2 + 7, 288);
            pos7 = new Vector2(GraphicsDevice.Viewport.Width / 2 - arrows.Width / 2 + 7, 386);
            pos8 = new Vector2(GraphicsDevice.Viewport.Width/2 - arrows.Width/2 + 7, 490);
            pos9 = new Vector2(GraphicsDevice.Viewport.Width/2 - arrows.Width/2 + 7, 588);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Signal we have entered this state
        /// </summary>
        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // The handler runs on every state change. When another state is current, the menu only
            // hides itself.
            if (GameManager.State != Value)
            {
                Visible = false;
                return;
            }
            Visible = true;
            //disable the camera 
            OurGame.camera.DoUpdates = false;
            // Besides the camera, gameplay components stop updating, and the players, power-ups
            // and map are hidden so they no longer draw. The pause state, by contrast, keeps them
            // visible.
            OurGame.playerManager.Enabled = false;
            OurGame.powerUpManager.Enabled = false;
            OurGame.tower.Enabled = false;
            OurGame.cam.Enabled = false;
            OurGame.playerManager.Visible = false;
            OurGame.powerUpManager.Visible = false;
            OurGame.mapRenderer.Visible = false;
        }

        #endregion

    }
}
