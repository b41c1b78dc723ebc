/*
 * Tests the engine pieces with xUnit. They cover cel-animation timing and collision sampling, a
 * collision check, screen and world coordinate conversion, path playback from a file, keyboard
 * edge detection and the game state stack. Every test but the path one runs inside a GameHarness
 * that is disposed at the end. The animation tests swap Game.Content for a loader that serves one
 * generated texture. That texture is one pixel high with one pixel per colour, so each cel of a
 * 1-row sheet is a single pixel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.ActionFramework;
using Rapunzel_Demo.input;
using WRRLibrary;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class EngineTests
    {
        /// <summary>Hands out one made-up sheet under the name "Sheet".</summary>
        private class SheetContent : ContentManager
        {
            private readonly Texture2D sheet;

            public SheetContent(Game game, Texture2D sheet) : base(game.Services, "Content")
            {
                this.sheet = sheet;
            }

            public override T Load<T>(string assetName)
            {
                // "Textures/Sheet" is the name CelAnimationManager builds from content path
                // "Textures" and texture name "Sheet"; any other name goes to the normal loader.
                return assetName == "Textures/Sheet" ? (T)(object)sheet : base.Load<T>(assetName);
            }
        }

        /// <summary>
        /// Pixels are laid left to right in the order given; the game's Content is replaced, so
        /// this must run before AddAnimation loads the sheet.
        /// </summary>
        private static CelAnimationManager Manager(Game game, params Color[] pixels)
        {
            Texture2D sheet = new Texture2D(game.GraphicsDevice, pixels.Length, 1);
            sheet.SetData(pixels);
            game.Content = new SheetContent(game, sheet);
            return new CelAnimationManager(game, "Textures");
        }

        private static Color DrawnAt(Game game, CelAnimationManager cam, double seconds)
        {
            // The 4 by 4 target is filled by one stretched cel; index 5 is row 1, column 1, a
            // pixel away from the edges.
            RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 4, 4);
            SpriteBatch batch = new SpriteBatch(game.GraphicsDevice);
            Rectangle destination = new Rectangle(0, 0, 4, 4);
            game.GraphicsDevice.SetRenderTarget(target);
            // Opaque blending and point sampling keep the single cel pixel's colour exact, with no
            // filtering against neighbouring cels.
            batch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, null, null);
            // Elapsed time is zero; only total game time matters to the cel choice.
            cam.Draw(new GameTime(System.TimeSpan.FromSeconds(seconds), System.TimeSpan.Zero), "Walk", batch, ref destination);
            batch.End();
            game.GraphicsDevice.SetRenderTarget(null);
            Color[] drawn = new Color[16];
            target.GetData(drawn);
            return drawn[5];
        }

        [Fact]
        public void SheetAdvancesAtItsFrameRateLoopsAndRestartsOnReset()
        {
            using (GameHarness play = new GameHarness())
            {
                CelAnimationManager cam = Manager(play.Game, Color.Red, Color.Lime, Color.Blue);
                CelCount cels;
                cels.NumberOfColumns = 3;
                cels.NumberOfRows = 1;
                cam.AddAnimation("Walk", "Sheet", cels, 10);

                // The first draw at 1.0 s sets the start; then 1.05 s gives cel 0, 1.15 s gives
                // cel 1, 1.35 s gives 3 % 3 = 0 and 1.45 s gives 4 % 3 = 1.
                Assert.Equal(Color.Red, DrawnAt(play.Game, cam, 1.0));
                Assert.Equal(Color.Red, DrawnAt(play.Game, cam, 1.05));
                Assert.Equal(Color.Lime, DrawnAt(play.Game, cam, 1.15));
                Assert.Equal(Color.Red, DrawnAt(play.Game, cam, 1.35));
                Assert.Equal(Color.Lime, DrawnAt(play.Game, cam, 1.45));
                // After the reset the draw at 1.55 s becomes the new start, so it shows cel 0
                // again.
                cam.resetAnimation("Walk");
                Assert.Equal(Color.Red, DrawnAt(play.Game, cam, 1.55));
            }
        }

        [Fact]
        public void CollisionSampleTakesEveryFifthPixelOfTheScaledCelAndMirrors()
        {
            using (GameHarness play = new GameHarness())
            {
                CelAnimationManager cam = Manager(play.Game, Color.Red, Color.Lime);
                CelCount cel;
                cel.NumberOfColumns = 1;
                cel.NumberOfRows = 1;
                cam.AddAnimation("Plain", "Sheet", cel, 1);
                cam.AddAnimation("Mirrored", "Sheet", cel, 1, true);
                // Against a 2 by 1 cel, x below 10 maps to pixel 0 (Red) and x from 10 to pixel 1
                // (Lime).
                Rectangle rect = new Rectangle(0, 0, 20, 10);

                // 40 entries; for this rect only indices 0 to 3 (y = 0) and 20 to 23 (y = 5) are
                // written.
                Color[] data = new Color[rect.Width * rect.Height / 5];
                cam.getAnimationColorData("Plain", ref rect, ref data);
                // Row y = 5 starts at 5 / 5 * 20; x = 15 is the fourth sample and lies in the right half.
                Assert.Equal(new[] { Color.Red, Color.Red, Color.Lime, Color.Lime }, data[20..24]);
                Assert.Equal(Color.Red, data[0]);
                // Index 4 falls between the two sample rows, so it keeps the array's default.
                Assert.Equal(default(Color), data[4]);

                cam.getAnimationColorData("Mirrored", ref rect, ref data);
                // The same samples read from the flipped cel, so the colour order is reversed.
                Assert.Equal(new[] { Color.Lime, Color.Lime, Color.Red, Color.Red }, data[20..24]);
            }
        }

        /// <summary>An opaque box whose contacts count only with one other collidable.</summary>
        private class Box : ICollidable
        {
            /// <summary>
            /// onCheckCollision accepts a contact only with this box.
            /// </summary>
            public ICollidable CountsWith;
            public CollidableType CollidableType { get; set; } = CollidableType.Player;
            public bool CollisionEnabled { get; set; } = true;
            /// <summary>
            /// All boxes share the same 50 by 50 rectangle, so each overlaps the others.
            /// </summary>
            public Rectangle BoundingRectangle { get; set; } = new Rectangle(0, 0, 50, 50);
            public Color[] TextureData { get; set; }
            public CollidableLevel CollisionLevel { get { return CollidableLevel.All; } }
            public void onCollision(ICollidable collidedWith, Color myColor, Color otherColor) { }

            public bool onCheckCollision(ICollidable collidedWith, Color myColor, Color otherColor)
            {
                return collidedWith == CountsWith;
            }
        }

        [Fact]
        public void ACheckFindsAContactThatALaterOverlapDoesNotCount()
        {
            using (GameHarness play = new GameHarness())
            {
                CollisionManager collisions = new CollisionManager(play.Game);
                Box checker = new Box(), counted = new Box(), notCounted = new Box();
                checker.CountsWith = counted;
                foreach (Box box in new[] { checker, counted, notCounted })
                    collisions.registerCollidableObject(box);

                // The checker overlaps both boxes but rejects notCounted, registered after
                // counted; the check must still report the contact with counted.
                Assert.True(collisions.CheckCollisions(checker, CollidableType.Player, CollidableLevel.None));
            }
        }

        [Fact]
        public void ScreenCoordinatesTurnBackIntoTheWorldPointWhenTheViewHasScrolled()
        {
            using (GameHarness play = new GameHarness())
            {
                // Moves the view's bottom up by 300 and keeps its height, so the conversion has an
                // offset to undo.
                play.Game.tower.setBottomOffsetAndViewHeight(300, play.Game.tower.getViewHeight());
                Vector2 world = new Vector2(400, 500);
                Vector2 screen = Utilities.Utilities.convertToScreenCoordinates(world);
                Assert.Equal(world, Utilities.Utilities.convertToWorldCoordinates(screen));
            }
        }

        /// <summary>
        /// Two points a second apart, written with decimal points and read where the locale writes
        /// decimal commas.
        /// </summary>
        [Fact]
        public void APathPlaysRelativeToItsFirstPointAndHoldsItsLastOne()
        {
            string file = Path.GetTempFileName();
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // Offsets from the first point (0.5, 1.5) are whole numbers: the second point is
                // (10, 20) away; from 1 s on the path holds that point.
                File.WriteAllText(file, "0.5, 1.5\n10.5, 21.5\n");
                // Under this culture a comma is the decimal separator, so reading "0.5" with the
                // current culture would give a different number.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                PositionSynchronizer path = new PositionSynchronizer(file, 1.0);

                Assert.Equal(new Vector2(5, 10), path.getCurrentPosition(new GameTime(TimeSpan.FromSeconds(0.25), TimeSpan.Zero)));
                Assert.Equal(new Vector2(10, 20), path.getCurrentPosition(new GameTime(TimeSpan.FromSeconds(1), TimeSpan.Zero)));
                Assert.Equal(new Vector2(10, 20), path.getCurrentPosition(new GameTime(TimeSpan.FromSeconds(2), TimeSpan.Zero)));
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the de-DE culture in
                // place or the temp file on disk.
                CultureInfo.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void WasPressedIsTrueOnlyOnTheUpdateTheKeyWentDown()
        {
            using (GameHarness play = new GameHarness())
            {
                InputHandler input = (InputHandler)play.Game.Services.GetService(typeof(IInputHandler));
                // Feeds a keyboard state through the internal Update instead of reading the real
                // keyboard; the state before has Enter up, so this counts as a press.
                input.KeyboardState.Update(new KeyboardState(Keys.Enter));
                Assert.True(input.WasPressed(0, Buttons.A, Keys.Enter));
                // The keyboard check ignores the player, so PlayerIndex.Four also sees the Enter
                // press.
                Assert.True(input.WasPressed(PlayerIndex.Four, Buttons.A, Keys.Enter));
                Assert.False(input.WasPressed(0, Buttons.A, Keys.Space));

                // The same state again: Enter was down before and now, so it is held, not pressed.
                input.KeyboardState.Update(new KeyboardState(Keys.Enter));
                Assert.False(input.WasPressed(0, Buttons.A, Keys.Enter));
                Assert.True(input.KeyboardState.IsHoldingKey(Keys.Enter));

                // An empty state after Enter was down counts as a release.
                input.KeyboardState.Update(new KeyboardState());
                Assert.True(input.KeyboardState.HasReleasedKey(Keys.Enter));
                Assert.False(input.KeyboardState.IsKeyDown(Keys.Enter));
            }
        }

        [Fact]
        public void StatesAreNotifiedOfEachPushPopAndChangeAndOnlyTheTopUpdatesFromTheNextFrame()
        {
            using (GameHarness play = new GameHarness())
            {
                IGameStateManager manager = (IGameStateManager)play.Game.Services.GetService(typeof(IGameStateManager));
                List<BaseGameState> seen = new List<BaseGameState>();
                // The handler reads manager.State, so each entry is the state current after that
                // change.
                manager.OnStateChange += (sender, e) => seen.Add(manager.State);
                BaseGameState start = play.Game.StartMenuState.Value, credits = play.Game.CreditsState.Value;

                manager.ChangeState(start);
                manager.PushState(credits);
                Assert.True(credits.Visible);
                Assert.False(start.Visible);
                // The pushed state is visible at once but is enabled only after the next frame,
                // and the state below is then disabled.
                Assert.False(credits.Enabled);
                play.Frame();
                Assert.True(credits.Enabled);
                Assert.False(start.Enabled);

                manager.PopState();
                Assert.True(start.Visible);
                Assert.False(credits.Visible);
                manager.ChangeState(play.Game.TitleIntroState.Value);
                // One entry per change, push, pop and change, in that order; the pop brings back
                // start.
                Assert.Equal(new[] { start, credits, start, play.Game.TitleIntroState.Value }, seen);
                Assert.False(start.Visible);
            }
        }
    }
}
