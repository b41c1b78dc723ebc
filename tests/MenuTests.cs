/*
 * Drives the start, tower size, credits and character selection menus with key presses and checks
 * which game state each choice makes current. Reflection reaches a private field of the credits
 * state so the test does not have to wait on its clock.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartMenuWrapsToPurchaseInTrialAndOpensControlsCreditsAndExit()
        {
            using (GameHarness play = new GameHarness())
            {
                // The Exiting event records the Exit choice without the test process itself
                // ending.
                bool exited = false;
                play.Game.Exiting += (sender, e) => exited = true;
                play.Press(Keys.Enter);

                // Up from Start wraps to Purchase, which opens no marketplace and stays here.
                play.Press(Keys.Up);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.StartMenuState.Value, play.State);

                // The traces here give the menu order: from Purchase, the first Down wraps to
                // Start and the second reaches Controls.
                play.Press(Keys.Down);
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                play.Frames(30);
                Assert.Same(play.Game.ControlsState.Value, play.State);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.StartMenuState.Value, play.State);
                Assert.True(play.Game.StartMenuState.Value.Visible);

                // The start menu keeps its selection while the controls screen is open, so one
                // Down goes from Controls to Credits.
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.CreditsState.Value, play.State);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.StartMenuState.Value, play.State);

                play.Press(Keys.Down);
                // Moving onto Exit does not close the game; only Enter on it raises Exiting.
                Assert.False(exited);
                play.Press(Keys.Enter);
                Assert.True(exited);
            }
        }

        /// <summary>
        /// The credits time themselves by the clock, so the test sets their start 14 seconds back
        /// instead of waiting.
        /// </summary>
        [Fact]
        public void CreditsCloseAfterThirteenSecondsAndStayOpenWhenChosenAgain()
        {
            using (GameHarness play = new GameHarness())
            {
                play.Press(Keys.Enter);
                // From Start, two Downs reach Credits.
                play.Press(Keys.Down);
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                CreditsState credits = (CreditsState)play.Game.CreditsState;
                Assert.Same(credits, play.State);

                // A tick is 100 ns, so 140,000,000 ticks put the start 14 s back. The field must
                // be an int, or SetValue would throw on the cast value.
                typeof(CreditsState).GetField("time", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(credits, (int)DateTime.Now.Ticks - 140000000);
                // Three frames are enough for the credits to see more than 13 s have passed and
                // return to the start menu.
                play.Frames(3);
                Assert.Same(play.Game.StartMenuState.Value, play.State);

                // The selection is still on Credits. They are still current two frames later, so
                // choosing them again starts a new time instead of closing on the rewound one.
                play.Press(Keys.Enter);
                play.Frames(2);
                Assert.Same(credits, play.State);
            }
        }

        [Fact]
        public void TrialTowerSizeMenuBuildsOnlyTheSmallTower()
        {
            using (GameHarness play = new GameHarness())
            {
                play.Press(Keys.Enter);
                // The second Enter chooses Start, which opens the tower size menu.
                play.Press(Keys.Enter);
                play.Frames(30);
                Assert.Same(play.Game.OptionsMenuState.Value, play.State);

                // The item below the first does nothing here, and the tower size menu stays
                // current.
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.OptionsMenuState.Value, play.State);

                play.Press(Keys.Up);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.CharacterSelectionState.Value, play.State);
                // The first item builds the small tower of 80 rows and moves on to knight
                // selection.
                Assert.Equal(80, play.Game.tower.TowerHeight);
            }
        }

        [Fact]
        public void CharacterSelectionFillsFreeSlotsWithComputerKnightsAndStartsTheMatch()
        {
            using (GameHarness play = new GameHarness())
            {
                play.ToMatch();

                Assert.Same(play.Game.PlayingState.Value, play.State);
                Player[] players = play.Game.playerManager.players;
                Assert.True(players[0].isRealPlayer);
                Assert.Equal(KnightType.English, players[0].knight_id);
                // Every computer slot gets a knight type different from every slot before it, so
                // no two knights share a type.
                for (int i = 1; i < 4; i++)
                {
                    Assert.False(players[i].isRealPlayer);
                    for (int j = 0; j < i; j++)
                        Assert.NotEqual(players[j].knight_id, players[i].knight_id);
                }
            }
        }
    }
}
