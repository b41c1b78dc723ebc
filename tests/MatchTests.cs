/*
 * Plays whole matches through GameHarness and checks what a player would see: knights climbing
 * under a held key or the computer's control, the camera following the lead, the pause menu's
 * choices, and the first knight over the top winning with its anthem playing. Each test owns a
 * fresh harness inside a using block, so the game is disposed afterwards. Tests in this assembly
 * run one at a time, since the harness turns off parallelization.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class MatchTests
    {
        [Fact]
        public void KnightOneClimbsComputerKnightsClimbAndTheCameraFollowsTheLead()
        {
            using (GameHarness play = new GameHarness())
            {
                play.ToMatch();
                Player[] players = play.Game.playerManager.players;
                // ToMatch leaves four knights, slot 0 human and slots 1 to 3 computer, so each
                // knight is compared with its own starting height.
                float[] start = new float[4];
                for (int i = 0; i < 4; i++)
                    start[i] = players[i].Pos.Y;

                // 120 frames are 2 s of game time at 1/60 s a frame; the test counts a larger Y as
                // higher up the tower.
                play.Frames(120, Keys.W);
                Assert.True(players[0].Pos.Y > start[0], "knight 1 at " + players[0].Pos + " from " + start[0]);
                // The keys are released for 400 frames (about 6.7 s), so only the computer knights
                // move.
                play.Frames(400);

                bool computerClimbed = false;
                // The |= means one climbing computer knight out of the three is enough.
                for (int i = 1; i < 4; i++)
                    computerClimbed |= players[i].Pos.Y > start[i];
                Assert.True(computerClimbed, "computer knights at " + players[1].Pos + players[2].Pos + players[3].Pos);

                // All knights are moved 2000 up at once, so whoever leads is far up; 20 frames
                // later the tower's bottom offset must have moved off zero.
                foreach (Player knight in players)
                    knight.Pos += new Vector2(0, 2000);
                play.Frames(20);
                Assert.True(play.Game.tower.getBottomOffset() > 0, "lead at " + play.Game.playerManager.GetLeadPlayer().Pos);
            }
        }

        [Fact]
        public void AComputerKnightClimbsInAMatchOfTwo()
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] players = play.StartMatch(2);
                // StartMatch makes every knight human; clearing the flag on slot 1 hands it to the
                // AI, while slot 0 stays still because no keys are held.
                players[1].isRealPlayer = false;
                float start = players[1].Pos.Y;

                play.Frames(120);
                // A match of two leaves slot 2 empty, so the players array has more slots than
                // knights.
                Assert.Null(players[2]);
                Assert.True(players[1].Pos.Y > start, "computer knight at " + players[1].Pos);
            }
        }

        [Fact]
        public void PauseMenuResumesShowsControlsRestartsAndQuits()
        {
            using (GameHarness play = new GameHarness())
            {
                play.ToMatch();
                PlayingState playing = (PlayingState)play.Game.PlayingState;

                // Pausing makes the paused state current and stops the player manager's updates,
                // but it keeps drawing the knights.
                play.Press(Keys.Escape);
                Assert.Same(play.Game.PausedState.Value, play.State);
                Assert.True(playing.Paused);
                Assert.False(play.Game.playerManager.Enabled);
                Assert.True(play.Game.playerManager.Visible);
                play.Press(Keys.Enter);
                Assert.Same(playing, play.State);
                Assert.False(playing.Paused);
                Assert.True(play.Game.playerManager.Enabled);

                // Escape pauses again, then X and Enter open the controls screen; Enter there goes
                // back to the pause menu.
                play.Press(Keys.Escape);
                play.Press(Keys.X);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.ControlsState.Value, play.State);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.PausedState.Value, play.State);

                // From that pause menu, X and Enter quit to the start menu and clear the paused
                // flag.
                play.Press(Keys.X);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.StartMenuState.Value, play.State);
                Assert.False(playing.Paused);

                // These are ToMatch's steps without its first Enter, because the game is already
                // on the start menu.
                play.Press(Keys.Enter);
                play.Frames(30);
                play.Press(Keys.Enter);
                play.Press(Keys.Enter);
                play.Press(Keys.Space);
                play.Frames(3);
                // In the new match, Escape, W and Enter lead back to the title intro instead.
                play.Press(Keys.Escape);
                play.Press(Keys.W);
                play.Press(Keys.Enter);
                Assert.Same(play.Game.TitleIntroState.Value, play.State);
            }
        }

        [Fact]
        public void FirstKnightOverTheTopWinsOnceAndItsAnthemPlays()
        {
            using (GameHarness play = new GameHarness())
            {
                play.ToMatch();
                Player[] players = play.Game.playerManager.players;
                // The target height is two node rows above the tower's total height; with, say, 80
                // rows of 32, that is 82 × 32 = 2624.
                int top = (play.Game.tower.getTotalHeight() + 2) * play.Game.tower.getNodeHeight();

                // Slot 2 goes over the top two frames before slot 0 does. The winner is still
                // "Player 3" afterwards, so a later arrival does not replace the first.
                players[2].Pos = new Vector2(players[2].Pos.X, top);
                play.Frames(2);
                players[0].Pos = new Vector2(players[0].Pos.X, top);
                play.Frames(2);

                Assert.Equal("Player 3", play.Game.winningPlayer);
                Assert.Equal(players[2].knight_id, play.Game.playerManager.WinningKnightType);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                // Music must still be playing, but not a song whose name contains this text.
                Assert.DoesNotContain("TheKnightsAndRapunzel", MediaPlayer.Queue.ActiveSong.Name);
                // Nothing is asserted after this; the 300 frames (5 s) only have to run without
                // throwing.
                play.Frames(300);
            }
        }
    }
}
