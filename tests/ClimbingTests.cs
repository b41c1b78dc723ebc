using System;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions;
using Rapunzel_Demo.Map;
using Rapunzel_Demo.Map.TowerObjects;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class ClimbingTests
    {
        private const int barrier = 3, platform = 6, climbable = 18;

        private static void Place(Tower tower, int index, int column, int row)
        {
            tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(index), column, row);
        }

        /// <summary>
        /// The knight starts in the middle of a pen: columns 2 to 4, rows 2 to 6 are climbable,
        /// row 1 is a platform and every other node a barrier. Each climb key moves it its own
        /// way until the pen stops it; the down climbs end standing on the platform.
        /// </summary>
        [Theory]
        [InlineData(Keys.W, 0, 1)]
        [InlineData(Keys.E, 1, 1)]
        [InlineData(Keys.D, 1, 0)]
        [InlineData(Keys.C, 1, -1)]
        [InlineData(Keys.X, 0, -1)]
        [InlineData(Keys.Z, -1, -1)]
        [InlineData(Keys.A, -1, 0)]
        [InlineData(Keys.Q, -1, 1)]
        public void ClimbsEachWayUntilATowerObjectOrAPlatformStopsIt(Keys key, int dx, int dy)
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[0];
                for (int column = 0; column < 7; column++)
                    for (int row = 0; row < 12; row++)
                        if (column < 2 || column > 4 || row < 2 || row > 6)
                            Place(play.Game.tower, row == 1 ? platform : barrier, column, row);
                // Up off the platform into the pen, where the knight climbs instead of running; the
                // climb takes 0.35 s.
                knight.setPosition(702, 396);
                play.Press(Keys.W);
                play.Frames(30);
                float x = knight.Pos.X, y = knight.Pos.Y;

                play.Frames(105, key);

                int step = knight.Reach;
                if (dx == 0) Assert.Equal(x, knight.Pos.X);
                else Assert.True((knight.Pos.X - x) * dx >= step, "moved sideways " + knight.Pos);
                if (dy == 0) Assert.Equal(y, knight.Pos.Y);
                else Assert.True((knight.Pos.Y - y) * dy >= step, "moved up or down " + knight.Pos);
                // The box (140 x 200 about Pos) stays off the barriers: x 488 to 916, y 296 to 586.
                Assert.InRange(knight.Pos.X, 487, 917);
                if (dy < 0)
                {
                    Assert.IsType<PlatformMoveAction>(knight.getCurrentAction());
                    Assert.InRange(knight.Pos.Y, 296 - step, 296);
                }
                else
                    Assert.InRange(knight.Pos.Y, 295, 587);
            }
        }

        /// <summary>
        /// A strand hangs from row 7 of column 3 (base point 705, 735). The human knight jumps with
        /// Space, grabs with Space in the air, climbs with W and lets go with Space; a computer
        /// knight does all of it itself.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AKnightThatJumpsOntoAHairStrandClimbsItAndJumpsOffAtTheTop(bool human)
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[human ? 0 : 1];
                knight.isRealPlayer = human;
                play.Game.tower.createHairStrand(3, 7);
                play.Game.playerManager.resetClimableNodeData();
                knight.setPosition(705, 300);

                float top = 735, highestOnHair = 0, highestAfter = 0;
                bool jumpedOff = false;
                for (int frame = 0; frame < 600 && highestAfter <= top; frame++)
                {
                    Keys key = Keys.None;
                    if (human && knight.isClimbingHair && knight.Pos.Y < top) key = Keys.W;
                    else if (human && !jumpedOff && frame % 2 == 0) key = Keys.Space;
                    play.Frame(key);

                    if (knight.isClimbingHair)
                    {
                        Assert.IsType<HairClimbAction>(knight.getCurrentAction());
                        highestOnHair = Math.Max(highestOnHair, knight.Pos.Y);
                    }
                    else if (highestOnHair > 0)
                        jumpedOff |= knight.getCurrentAction() is JumpAction;
                    if (jumpedOff)
                        highestAfter = Math.Max(highestAfter, knight.Pos.Y);
                }

                Assert.InRange(highestOnHair, top - knight.Reach, top);
                Assert.True(jumpedOff);
                Assert.True(highestAfter > top, "jumped off to " + highestAfter);
            }
        }

        /// <summary>
        /// A jump ends on the floor, on a platform it falls onto, or, with Space again in the air,
        /// holding on at a climbable node.
        /// </summary>
        [Theory]
        [InlineData(climbable)]
        [InlineData(barrier)]
        [InlineData(platform)]
        public void AJumpLatchesOntoAClimbableNodeOrLandsOnAPlatformOrTheFloor(int underfoot)
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[0];
                if (underfoot == barrier)
                    for (int row = 2; row < 12; row++)
                        Place(play.Game.tower, barrier, 3, row);
                if (underfoot == platform)
                    Place(play.Game.tower, platform, 3, 2);
                knight.setPosition(702, 441);

                play.Press(Keys.Space);
                if (underfoot != platform)
                    play.Frame(Keys.Space);
                Assert.True(play.Until(() => !knight.isJumping, 240));

                if (underfoot == climbable)
                {
                    Assert.IsType<IdleAction>(knight.getCurrentAction());
                    // Latching snaps the knight to the middle of its Reach-sized cell.
                    Assert.Equal(knight.Reach / 2, knight.Pos.Y % knight.Reach);
                    Assert.True(knight.Pos.Y > 441);
                }
                else
                {
                    play.Frame();
                    Assert.IsType<PlatformMoveAction>(knight.getCurrentAction());
                    if (underfoot == platform) Assert.InRange(knight.Pos.Y, 294, 441);
                    else Assert.Equal(play.Game.tower.getNodeHeight() / 2, knight.Pos.Y);
                }
            }
        }

        /// <summary>
        /// The AI scores a node by the highest row it can reach from there in so many steps. Row 6
        /// is walled except column 5 when wall is set; rope hangs a strand from column 3, row 9.
        /// Knight 1 stands at column 2, row 0; the top row is 11.
        /// </summary>
        [Theory]
        [InlineData(3, 3, false, false, 9)]    // straight up
        [InlineData(3, 8, false, false, 14)]   // the top row counts the steps left
        [InlineData(3, 6, true, false, 0)]     // a wall node
        [InlineData(7, 3, false, false, 0)]    // off the tower
        [InlineData(2, 0, false, false, 0)]    // another knight's node
        [InlineData(3, 4, true, false, 8)]     // round the wall through column 5
        [InlineData(3, 4, true, true, 15)]     // up the strand: its base row plus the steps
        public void TheAIScoresARouteByTheHighestRowItReaches(int column, int row, bool wall, bool rope, int score)
        {
            using (GameHarness play = new GameHarness())
            {
                play.StartMatch();
                for (int c = 0; wall && c < 7; c++)
                    if (c != 5)
                        Place(play.Game.tower, barrier, c, 6);
                if (rope)
                    play.Game.tower.createHairStrand(3, 9);
                play.Game.playerManager.resetClimableNodeData();
                play.Frames(2);

                Assert.Equal(score, play.Game.playerManager.checkMove(column, row, 6));
            }
        }
    }
}
