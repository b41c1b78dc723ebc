/*
 * Tower size menu state. The player picks small, medium or large with up or down on any of four
 * controllers or the keyboard, and confirms with A or Enter. Confirming sets the tower height,
 * builds the tower and switches to character selection. Entering the state through StateChanged
 * loads the textures, places the arrow images, starts the menu music and disables the player,
 * power-up, tower and camera components; leaving it hides the menu. In trial mode only the
 * smallest size is accepted and a separate background is shown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.input;
using Utilities = Rapunzel_Demo.Utilities.Utilities;
using Rapunzel_Demo.Utilities;


namespace Rapunzel_Demo
{
    /// <summary>
    /// The Tower Size Menu
    /// </summary>
    public sealed class OptionsMenuState : BaseGameState, IOptionsMenuState
    {
        // Images
        #region Fields

        private Texture2D background, trialBG, largeArrows, mediumArrows, smallArrows, loadingScreen;
        /// <summary>
        /// Arrow image positions, computed from the viewport each time the state is entered.
        /// </summary>
        private Vector2 posSmall, posMedium, posLarge;
        /// <summary>
        /// Full-viewport rectangle that the backgrounds and the loading screen are stretched over.
        /// </summary>
        private Rectangle screen;
        private int screenWidth, screenHeight;
        #endregion

        // Loading and selected tower size
        #region Properties
        private bool loading = false;
        /// <summary>
        /// Current choice: 0 small, 1 medium, 2 large. Down steps forward and up steps back, both
        /// wrapping; up adds 3 first, so 0 goes to 2 rather than -1.
        /// </summary>
        private int selected = 0;
        #endregion

        #region initialization

        /// <summary>
        /// c-tor
        /// </summary>
        /// <param name="game"></param>
        public OptionsMenuState(Game game)
            : base(game)
        {
            // Register the service, so other components can use it
            game.Services.AddService(typeof(IOptionsMenuState), this);
        }

        /// <summary>
        /// Loads the content to be used in the game state
        /// </summary>
        protected override void LoadContent()
        {
        }
        #endregion
        
        #region Update & Draw
        /// <summary>
        /// Update the menu logic
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Arrow down
            if (Input.WasPressed(0, Buttons.DPadDown, Keys.Down) || Input.WasPressed(1, Buttons.DPadDown, Keys.Down) || Input.WasPressed(2, Buttons.DPadDown, Keys.Down) || Input.WasPressed(3, Buttons.DPadDown, Keys.Down))
                selected = (selected + 1) % 3;

            // Arrow up
            if (Input.WasPressed(0, Buttons.DPadUp, Keys.Up) || Input.WasPressed(1, Buttons.DPadUp, Keys.Up) || Input.WasPressed(2, Buttons.DPadUp, Keys.Up) || Input.WasPressed(3, Buttons.DPadUp, Keys.Up))
                selected = (3 + selected - 1) % 3;

            // Selected the tower heigth
            if (Input.WasPressed(0, Buttons.A, Keys.Enter) || Input.WasPressed(1, Buttons.A, Keys.Enter) || Input.WasPressed(2, Buttons.A, Keys.Enter) || Input.WasPressed(3, Buttons.A, Keys.Enter))
            {
                // In trial mode only the smallest size is accepted; confirming with another size
                // selected does nothing.
                if (Guide.IsTrialMode && selected == 0)
                {
                    loading = true;
                    // The loading screen is drawn and shown straight away, because Initialize
                    // runs synchronously inside this Update.
                    drawLoading();
                    GraphicsDevice.Present();
                    // Trial towers always get height 80.
                    OurGame.tower.TowerHeight = 80;
                    OurGame.tower.Initialize();
                    loading = false;
                    GameManager.ChangeState(OurGame.CharacterSelectionState.Value);
                }

                if (!Guide.IsTrialMode)
                {
                    loading = true;
                    drawLoading();
                    GraphicsDevice.Present();
                    // The selection maps to height 80, 160 or 300.
                    if (selected == 0) OurGame.tower.TowerHeight = 80;
                    if (selected == 1) OurGame.tower.TowerHeight = 160;
                    if (selected == 2) OurGame.tower.TowerHeight = 300;
                    // The tower is built before the state change, so character selection starts
                    // with it ready.
                    OurGame.tower.Initialize();
                    loading = false;
                    GameManager.ChangeState(OurGame.CharacterSelectionState.Value);
                }
            }
            // Update the game state
            base.Update(gameTime);
        }

        /// <summary>
        /// Draw the menu
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // While loading is set, the loading screen replaces the menu.
            if (!loading)
            {
                Vector2 origin = new Vector2(0, 0);
                OurGame.SpriteBatch.Begin();
                    if (Guide.IsTrialMode) OurGame.SpriteBatch.Draw(trialBG, screen, Color.White);
                else OurGame.SpriteBatch.Draw(background, screen, Color.White);
                    // Only the arrow image for the current selection is drawn.
                    if (selected == 0) OurGame.SpriteBatch.Draw(smallArrows, posSmall, Color.White);
                    if (selected == 1) OurGame.SpriteBatch.Draw(mediumArrows, posMedium, Color.White);
                    if (selected == 2) OurGame.SpriteBatch.Draw(largeArrows, posLarge, Color.White);
                OurGame.SpriteBatch.End();
            }
            else
                drawLoading();
            base.Draw(gameTime);
        }
        
        public void drawLoading()
        {
            OurGame.SpriteBatch.Begin();
                OurGame.SpriteBatch.Draw(loadingScreen, screen, Color.White);
            OurGame.SpriteBatch.End();
        }
        #endregion
        
        #region Event handling

        /// <summary>
        /// Performs some logic when the GameState hook is called
        /// </summary>
        protected override void StateChanged(object sender, EventArgs e)
        {
            base.StateChanged(sender, e);

            // Runs on every state change; only the branch for entering this state loads content.
            if (GameManager.State != Value)
            {
                // Leaving resets the loading flag and hides the menu.
                loading = false;
                Visible = false;
            }
            else
            {
                screenWidth = GraphicsDevice.Viewport.Width;
                screenHeight = GraphicsDevice.Viewport.Height;
                // Textures are loaded on each entry here, since LoadContent is empty.
                background = Game.Content.Load<Texture2D>("Textures/TowerSizeMenu/TowerSizeMenuBase");

                largeArrows = Game.Content.Load<Texture2D>("Textures/TowerSizeMenu/LargeArrows");
                mediumArrows = Game.Content.Load<Texture2D>("Textures/TowerSizeMenu/MediumArrows");
                smallArrows = Game.Content.Load<Texture2D>("Textures/TowerSizeMenu/SmallArrows");

		        trialBG = Game.Content.Load<Texture2D>("Textures/TrialMode/TowerSizeTrialBG");

                // Arrows are centred horizontally and placed at fixed fractions of the viewport
                // height, multiplying before dividing in integers. At height 720 the Y values are
                // 228, 386 and 554.
                posSmall = new Vector2(GraphicsDevice.Viewport.Width / 2 - smallArrows.Width / 2, 19 * GraphicsDevice.Viewport.Height / 60);
                posMedium = new Vector2(GraphicsDevice.Viewport.Width / 2 - mediumArrows.Width / 2, 193 * GraphicsDevice.Viewport.Height / 360);
                posLarge = new Vector2(GraphicsDevice.Viewport.Width / 2 - largeArrows.Width / 2, 277 * GraphicsDevice.Viewport.Height / 360);

                screen = new Rectangle(0, 0, screenWidth, screenHeight);
                loadingScreen = Game.Content.Load<Texture2D>("Textures/CharacterMenu/LoadingScreenBase");
                // The menu music starts on each entry.
                Song song = OurGame.Content.Load<Song>("Audio\\ChooseYourKnight");
                MediaPlayer.Play(song);

                // Gameplay components are disabled so they stop updating while the menu is shown.
                OurGame.playerManager.Enabled = false;
                OurGame.powerUpManager.Enabled = false;
                OurGame.tower.Enabled = false;
                OurGame.cam.Enabled = false;
                
                // Visible is set last, after all content and positions are ready.
                Visible = true;
            }
        }
        #endregion
    }
}
