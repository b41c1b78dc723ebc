/*
 * Sets up the whole game: a 1280x720 back buffer, input, the state manager, audio, the match
 * components and the eight screens, then starts at the title intro. Each piece is added to
 * Components, and DrawOrder sets its layer: power-ups 1, knights 2, smoke 3, camera 10, HUDs 20,
 * and 100 for the screens from BaseGameState. Match-wide objects are public fields, so the screens
 * reach them through OurGame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.input;
using Rapunzel_Demo.Map;
using WRRLibrary;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Builds the match components and the screens. The match (tower, ropes, power-ups, knights,
    /// smoke) draws into the camera's render target; the camera, the HUDs and the screens draw
    /// over the back buffer in that order.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        GameStateManager stateManager;

        /// <summary>
        /// Shared by the screens and the particle system, and also registered as a service.
        /// </summary>
        public SpriteBatch SpriteBatch;
        public CollisionManager CollisionManager;
        public Tower tower;
        public TowerRenderer mapRenderer;
        public CelAnimationManager cam;
        public PowerUpManager powerUpManager;
        public PlayerManager playerManager;
        public ZoomCamera camera;
        public HUD[] Hud;
        public Audio AudioBank;
        public DrawableGameComponent smokePlume;
        /// <summary>
        /// An empty string means no winner yet; PlayingState sets it once to "Player n" and clears
        /// it when the winning knight type is back to None.
        /// </summary>
        public string winningPlayer = "";

        public ITitleIntroState TitleIntroState;
        public IStartMenuState StartMenuState;
        public IOptionsMenuState OptionsMenuState;
        public ICharSelState CharacterSelectionState;
        public IControlsState ControlsState;
        public ICreditsState CreditsState;
        public IPausedState PausedState;
        public IPlayingState PlayingState;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void Initialize()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Services.AddService(typeof(SpriteBatch), SpriteBatch);
            Components.Add(new InputHandler(this));
            // The state manager registers itself as IGameStateManager in its constructor. It must
            // therefore exist before any BaseGameState is built, because each state's constructor
            // looks up that service and subscribes to OnStateChange.
            stateManager = new GameStateManager(this);
            Components.Add(stateManager);
            AudioBank = new Audio(this);
            Components.Add(AudioBank);

            CollisionManager = new CollisionManager(this);
            Components.Add(CollisionManager);
            tower = new Tower(this);
            // Registered as a service, so components can get the tower from Services as well as
            // from the public field.
            Services.AddService(typeof(Tower), tower);
            Components.Add(tower);
            cam = new CelAnimationManager(this, "Textures");
            Components.Add(cam);
            mapRenderer = new TowerRenderer(this, tower);
            Components.Add(mapRenderer);
            powerUpManager = new PowerUpManager(this, tower, cam);
            // Power-ups are drawn under the knights (2) and the smoke (3), which in turn sit under
            // the camera (10).
            powerUpManager.DrawOrder = 1;
            Components.Add(powerUpManager);
            playerManager = new PlayerManager(this, tower, powerUpManager);
            playerManager.DrawOrder = 2;
            Services.AddService(typeof(PlayerManager), playerManager);
            Components.Add(playerManager);
            smokePlume = new ParticleSystem(this);
            smokePlume.DrawOrder = 3;
            Components.Add(smokePlume);
            camera = new ZoomCamera(this);
            camera.DrawOrder = 10;
            Components.Add(camera);
            // One HUD for each of the four player slots, which PlayingState updates by index every
            // frame.
            Hud = new HUD[4];
            for (int i = 0; i < Hud.Length; i++)
            {
                Hud[i] = new HUD(null, this);
                Hud[i].DrawOrder = 20;
                Components.Add(Hud[i]);
            }

            TitleIntroState = new TitleIntroState(this);
            StartMenuState = new StartMenuState(this);
            OptionsMenuState = new OptionsMenuState(this);
            CharacterSelectionState = new CharacterSelectionState(this);
            ControlsState = new ControlsState(this);
            CreditsState = new CreditsState(this);
            PausedState = new PausedState(this);
            PlayingState = new PlayingState(this);
            // Each screen's constructor has already hooked it to the state manager. Adding Value
            // puts the component into the update and draw loops, disabled and hidden until the
            // manager selects it.
            foreach (IGameState state in new IGameState[] { TitleIntroState, StartMenuState, OptionsMenuState,
                CharacterSelectionState, ControlsState, CreditsState, PausedState, PlayingState })
                Components.Add(state.Value);

            // base.Initialize runs each added component's Initialize and LoadContent, so the setup
            // calls below come after it.
            base.Initialize();

            Utilities.Utilities.initializeUtilities(tower, camera.GetWidth(), camera.GetHeight());
            tower.setBottomOffsetAndViewHeight(0, camera.GetHeight());
            mapRenderer.setupRenderData();
            mapRenderer.ContentLoad();
            powerUpManager.ContentLoad();
            // ChangeState empties the stack and pushes the title intro, which is enabled on the
            // manager's next update.
            stateManager.ChangeState(TitleIntroState.Value);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Runs before Clear and before the components draw in DrawOrder, so the clear and the
            // match drawing go to whatever target the camera sets up.
            camera.CameraBeginDraw();
            GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
