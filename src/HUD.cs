/*
 * Draws one player's HUD panel in a corner of the title-safe area. The panel holds an animated
 * life-bar cel from a colour sheet and up to three power-up icons: one large slot and two small
 * ones. setupHud must run first, because it stores the player, computes every rectangle and then
 * calls LoadContent. Until then, LoadContent and Draw both return early. powerUpsObtained maps the
 * player's power-up list to icons. Setting isRotate starts a slot rotation animation that Draw
 * advances one step per call.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo
{
    public class HUD : Microsoft.Xna.Framework.DrawableGameComponent
    {
        public static int numPowerUps = 3;
        public int playerNumber, playerCharacter;

        public Vector2 borderPosition, playerPosition, lifeBarPosition, weaponPosition;

        private Texture2D border, playerImage, powerUpTesting, weapon, lifeBar;
        private Texture2D[] powerUp;
        private Texture2D blank, health, speed, strength, lightning, piano, cow, anvil;

        public Rectangle[] powerUpPosition;
        private Rectangle[] powerOriginalPos = new Rectangle[numPowerUps], powerPrvPos = new Rectangle[numPowerUps];

        private Player player;

        public int lifeFrame;
        private int frameLife;
        float varLife;
        public int cycle = 50;

        Game game;
        SpriteBatch spriteBatch;
        private WRRLibrary.CelAnimationManager cam;
        private WRRLibrary.CelCount celCount;

        private Rectangle defaultHudRect;

        public bool isRotate = false;
        public bool danger = false;
        private float rotationSpeed = 0f;
        private bool inRotation = false;
        /// <summary>
        /// The constructor ignores its player argument; the player is only stored by setupHud.
        /// </summary>
        public HUD(Player play, Game game) : base(game) { }

        public void setupHud(Player play, Game game)
        {
            int playerId = play.player_id;
            int x = 0, y = 0;

            // Sizes scale from a 1280x720 layout, so with that title-safe area the panel is 220 by
            // 200.
            int w = 220 * game.GraphicsDevice.Viewport.TitleSafeArea.Width / 1280;
            int h = 200 * game.GraphicsDevice.Viewport.TitleSafeArea.Height / 720;

            defaultHudRect = new Rectangle(0, 0, w, h);

            // Player ids 0 to 3 take the top-left, top-right, bottom-left and bottom-right
            // corners. Any other id leaves the panel at 0,0.
            switch (playerId)
            {
                case 0:
                    x = game.GraphicsDevice.Viewport.TitleSafeArea.X;
                    y = game.GraphicsDevice.Viewport.TitleSafeArea.Y;
                    break;
                case 1:
                    x = game.GraphicsDevice.Viewport.TitleSafeArea.X + game.GraphicsDevice.Viewport.TitleSafeArea.Width - defaultHudRect.Width;
                    y = game.GraphicsDevice.Viewport.TitleSafeArea.Y;
                    break;
                case 2:
                    x = game.GraphicsDevice.Viewport.TitleSafeArea.X;
                    y = game.GraphicsDevice.Viewport.TitleSafeArea.Y + game.GraphicsDevice.Viewport.TitleSafeArea.Height - defaultHudRect.Height;
                    break;
                case 3:
                    x = game.GraphicsDevice.Viewport.TitleSafeArea.X + game.GraphicsDevice.Viewport.TitleSafeArea.Width - defaultHudRect.Width;
                    y = game.GraphicsDevice.Viewport.TitleSafeArea.Y + game.GraphicsDevice.Viewport.TitleSafeArea.Height - defaultHudRect.Height;
                    break;
            }

            defaultHudRect.X = x;
            defaultHudRect.Y = y;

            powerUp = new Texture2D[numPowerUps];
            powerUpPosition = new Rectangle[numPowerUps];

            player = play;

            borderPosition = new Vector2(x, y);
            playerPosition = new Vector2(x + 43, y + 37);
            
            int pointX = x + defaultHudRect.Width / 2;
			int pointY = y - 10 + defaultHudRect.Height / 2;
            //Create the rectangles to define the position, the size
			int length = defaultHudRect.Width / 3;
            int miniLength = length / 2;
            int miniMiniLength = miniLength / 2;
            int adjust = length / 2;
            int daltazoAdjust = defaultHudRect.Width / 12;
			// For a 220-wide panel at x,y: length is 73, miniLength 36, miniMiniLength 18 and
			// daltazoAdjust 18. Slot 0 is then a 73 square at (x+74, y+54), and slots 1 and 2 are
			// 36 squares at (x+74, y+108) and (x+110, y+108).
			powerUpPosition[0] = new Rectangle(pointX - adjust, pointY - adjust, length, length);
			powerUpPosition[1] = new Rectangle(pointX - miniMiniLength - daltazoAdjust, pointY - miniMiniLength + (2 * daltazoAdjust), miniLength, miniLength);
			powerUpPosition[2] = new Rectangle(pointX - miniMiniLength + daltazoAdjust, pointY - miniMiniLength + (2 * daltazoAdjust), miniLength, miniLength);
			powerOriginalPos[0] = powerUpPosition[0];
			powerOriginalPos[1] = powerUpPosition[1];
			powerOriginalPos[2] = powerUpPosition[2];

			//Create the previous Positions for the hud animation!!!
			powerPrvPos[0] = powerUpPosition[2];
			// These three lines make each slot start its rotation from the previous slot's place:
			// slot 0 from slot 2, slot 1 from slot 0 and slot 2 from slot 1.
			powerPrvPos[1] = powerUpPosition[0];
			powerPrvPos[2] = powerUpPosition[1];
            lifeBarPosition = new Vector2(x + 65, y + 60);

           weaponPosition = new Vector2(x+133,y+42);

            this.game = game;

            cam = new WRRLibrary.CelAnimationManager(game, "");

            LoadContent();
        }

        /// <summary>
        /// Only the panel frame moves; the power-up slot rectangles keep the positions computed in
        /// setupHud.
        /// </summary>
        public void setHud(int x, int y)
        {
            defaultHudRect.X = x;
            defaultHudRect.Y = y;
        }

        public void hudRotationUpdate()
        {
            // This runs once per Draw, so the animation moves one pixel per frame and its speed
            // follows the frame rate.
            if (isRotate)
            {
                rotationSpeed = 1f;
                if (!(inRotation))
                {
                    // The jump to the starting positions happens once per rotation, guarded by
                    // inRotation.
                    powerUpPosition[0] = powerPrvPos[0];
                    powerUpPosition[1] = powerPrvPos[1];
                    powerUpPosition[2] = powerPrvPos[2];
                    inRotation = true;

                }
                if (powerUpPosition[2].X != powerOriginalPos[2].X) powerUpPosition[2].X += (int)rotationSpeed;
                if (powerUpPosition[0].Y != powerOriginalPos[0].Y)
                {
                    powerUpPosition[0].Y -= (int)rotationSpeed;
                    powerUpPosition[0].X -= (int)rotationSpeed;
                    powerUpPosition[0].Width += (int)rotationSpeed;
                    powerUpPosition[0].Height += (int)rotationSpeed;
                }
                // Only slot 1 reaching its original Y ends the rotation; with the sizes above that
                // takes 54 steps. The final snap then puts every slot back on its exact original
                // rectangle, whatever the other slots reached.
                if (powerUpPosition[1].Y != powerOriginalPos[1].Y)
                {
                    powerUpPosition[1].Y += (int)rotationSpeed;
                    // At speed 1 the integer halving gives 0, so slot 1 moves only vertically
                    // while it shrinks.
                    powerUpPosition[1].X -= (int)rotationSpeed / 2;
                    powerUpPosition[1].Width -= (int)rotationSpeed;
                    powerUpPosition[1].Height -= (int)rotationSpeed;
                }
                else
                {
                    rotationSpeed = 0f;
                    for (int i = 0; i < powerUpPosition.Length; i++) powerUpPosition[i] = powerOriginalPos[i];

                    isRotate = false;
                    inRotation = false;
                }
            }
        }

        /// <summary>
        /// Slot i shows the i-th listed power-up, matched by its ToString name. Slots past the end
        /// of the list get the blank icon, and a name not matched here leaves the slot's previous
        /// texture in place.
        /// </summary>
        public void powerUpsObtained(Player p)
        {
            if (p == null) return;
            for (int i = 0; i < numPowerUps; i++)
            {
                if (p.powerUpList.Count > i)
                {
                    if (p.powerUpList.ElementAt(i).ToString() == "Health Potion") powerUp[i] = health;
                    if (p.powerUpList.ElementAt(i).ToString() == "Speed Potion") powerUp[i] = speed;
                    if (p.powerUpList.ElementAt(i).ToString() == "Strength Potion") powerUp[i] = strength;
                    if (p.powerUpList.ElementAt(i).ToString() == "Lightning") powerUp[i] = lightning;
                    if (p.powerUpList.ElementAt(i).ToString() == "Piano") powerUp[i] = piano;
                    if (p.powerUpList.ElementAt(i).ToString() == "Cow") powerUp[i] = cow;
                    if (p.powerUpList.ElementAt(i).ToString() == "Anvil") powerUp[i] = anvil;
                }
                else
                    powerUp[i] = blank;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        protected override void LoadContent()
        {
            // Returns early when called before setupHud has stored a player.
            if (player == null) return;
            spriteBatch = new SpriteBatch(GraphicsDevice);

            celCount.NumberOfColumns = 7;
            celCount.NumberOfRows = 3;
            // varLife starts at 21, the cel count of the 7-by-3 sheet, so the bar first eases down
            // from there toward the player's value.
            varLife = celCount.NumberOfColumns * celCount.NumberOfRows;

            for (int i = 0; i < numPowerUps; i++)
                powerUp[i] = game.Content.Load<Texture2D>("Textures\\blank");

            // knight_id picks the colour sheet; ids outside 0 to 4 register no "HUD" animation.
            switch ((int)player.knight_id)
            {
                case 0:
                    cam.AddAnimation("HUD", "Textures\\HUD\\BLUE_HUD", celCount, 30);
                    break;
                case 1:
                    cam.AddAnimation("HUD", "Textures\\HUD\\RED_HUD", celCount, 30);
                    break;
                case 2:
                    cam.AddAnimation("HUD", "Textures\\HUD\\GREEN_HUD", celCount, 30);
                    break;
                case 3:
                    cam.AddAnimation("HUD", "Textures\\HUD\\YELLOW_HUD", celCount, 30);
                    break;
                case 4:
                    cam.AddAnimation("HUD", "Textures\\HUD\\PINK_HUD", celCount, 30);
                    break;
            } 
            //power ups
            blank = game.Content.Load<Texture2D>("Textures\\blank");
            health = game.Content.Load<Texture2D>("Textures\\PowerUps\\RED_BEAKER 01");
            speed = game.Content.Load<Texture2D>("Textures\\PowerUps\\BLUE_BEAKER 01");
            strength = game.Content.Load<Texture2D>("Textures\\PowerUps\\GREEN_BEAKER 01");
            lightning = game.Content.Load<Texture2D>("Textures\\PowerUps\\LIGHTNING_object 45");
            piano = game.Content.Load<Texture2D>("Textures\\PowerUps\\PianoFrame");
            cow = game.Content.Load<Texture2D>("Textures\\PowerUps\\CowFrame");
            anvil = game.Content.Load<Texture2D>("Textures\\PowerUps\\Anvil_single");

        }

        public override void Draw(GameTime gameTime)
        {
            if (player == null) return;
            spriteBatch.Begin();

            // varLife moves 0.3 per draw toward a fifth of the hit points: at 100 hit points it
            // eases toward cel 20, and at 0 toward cel 0. Once it is close to the target, the two
            // tests cancel each other out.
            if ((int)(player.hitPoints * 0.2f) >= varLife) varLife += 0.3f;
            if ((int)(player.hitPoints * 0.2f) <= varLife) varLife -= 0.3f;

            // The cel drawn is varLife truncated, so a change in hit points plays out over several
            // frames.
            cam.DrawFrame(gameTime, "HUD", spriteBatch, ref defaultHudRect, Color.White, (int)(varLife));

            // Hit points are clamped to 0..100 only after this frame's cel was chosen, so the
            // clamp shows up on the next draw.
            if (player.hitPoints > 100) player.hitPoints = 100;
            if (player.hitPoints <= 0)
            {
                player.hitPoints = 0;
            }
            if (player.hitPoints == 0) danger = true;
            else danger = false;
            hudRotationUpdate();

            // Drawing from the last slot down puts the large slot 0 on top wherever slots overlap.
            for (int i = numPowerUps - 1; i >= 0; i--) spriteBatch.Draw(powerUp[i], powerUpPosition[i], Color.White);

            spriteBatch.End();
            
            base.Draw(gameTime);
        }
    }
}
