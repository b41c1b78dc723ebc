/*
 * Checks the opening of the game: after two frames the title intro is current, visible and playing
 * music, and one Enter replaces it with the start menu and hides it.
 */
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class StartTests
    {
        [Fact]
        public void OpensOnTheTitleWithMusicAndEnterGoesToTheStartMenu()
        {
            using (GameHarness play = new GameHarness())
            {
                play.Frames(2);
                Assert.Same(play.Game.TitleIntroState.Value, play.State);
                Assert.True(play.State.Visible);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                play.Press(Keys.Enter);
                Assert.Same(play.Game.StartMenuState.Value, play.State);
                Assert.False(play.Game.TitleIntroState.Value.Visible);
            }
        }
    }
}
