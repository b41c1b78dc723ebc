/*
 * Checks the tower through a game harness: random tower generation, spike damage to a knight, and
 * smoke from burning windows. Every check reads nodes back by factory index and compares them by
 * reference with the instance the factory returns for that index. The helpers turn a column and
 * row into a point inside a node and count the matching nodes in one row. The tests drive frames
 * through the harness and poll a condition up to a frame limit.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Rapunzel_Demo.Map;
using Rapunzel_Demo.Map.TowerObjects;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class TowerTests
    {
        private static TowerObject Object(int index)
        {
            return TowerObjectFactory.getInstance().getObjectByIndex(index);
        }

        /// <summary>
        /// Multiplies the column and row by the node size and adds 1, so the point lands just
        /// inside the node; if a node were 32 wide, column 2 would give x = 65.
        /// </summary>
        private static TowerObject Node(Tower tower, int column, int row)
        {
            return tower.getNodeAt(column * tower.getNodeWidth() + 1, row * tower.getNodeHeight() + 1);
        }

        /// <summary>
        /// Adds one for each column whose node matches any of the indices, so the result is the
        /// number of matching nodes in that row.
        /// </summary>
        private static int Count(Tower tower, int row, params int[] indices)
        {
            int count = 0;
            for (int column = 0; column < tower.getTotalWidth(); column++)
                foreach (int index in indices)
                    if (Node(tower, column, row) == Object(index))
                        count++;
            return count;
        }

        /// <summary>
        /// Each rule leaves its own mark: spikes (7, 8) with one gap and no platform near, tall
        /// windows (a broken window 0 under tall ones 1), a platform row (6), burning windows (10)
        /// with one gap, ice (11 to 17). Random picks decide which rules a tower gets, so towers
        /// are built until every mark is seen; every tower keeps its first five rows climbable.
        /// </summary>
        [Theory]
        [InlineData(80)]
        [InlineData(160)]
        [InlineData(300)]
        public void TowersOfEachSizeAreBuiltWithAllFiveObstacleRules(int height)
        {
            using (GameHarness play = new GameHarness())
            {
                Tower tower = play.Game.tower;
                tower.TowerHeight = height;
                HashSet<string> seen = new HashSet<string>();
                // Builds at most 30 towers and stops early once all five marks have been seen.
                for (int build = 0; build < 30 && seen.Count < 5; build++)
                {
                    tower.Initialize();
                    Assert.Equal(height, tower.getTotalHeight());
                    for (int row = 0; row < height; row++)
                    {
                        // Rows 0 to 5 must hold object 18 in all seven columns.
                        if (row < 6)
                            Assert.Equal(7, Count(tower, row, 18));
                        int spikes = Count(tower, row, 7, 8), burning = Count(tower, row, 10);
                        // Six spike nodes plus one node of object 18 form the single gap, and no
                        // platform may sit one row or three rows below.
                        if (spikes == 6 && Count(tower, row, 18) == 1 && Count(tower, row - 1, 6) == 0
                            && (row < 3 || Count(tower, row - 3, 6) == 0))
                            seen.Add("spikes");
                        if (Count(tower, row, 0) > 0)
                        {
                            for (int column = 0; column < 7; column++)
                                if (Node(tower, column, row) == Object(0) && row + 2 < height)
                                {
                                    Assert.Same(Object(1), Node(tower, column, row + 1));
                                    Assert.Same(Object(1), Node(tower, column, row + 2));
                                }
                            seen.Add("tall windows");
                        }
                        if (Count(tower, row, 6) == 7)
                            seen.Add("platform");
                        if (burning > 0)
                        {
                            // A burning row must hold six burning windows and one gap of object
                            // 18.
                            Assert.Equal(6, burning);
                            Assert.Equal(1, Count(tower, row, 18));
                            seen.Add("burning windows");
                        }
                        if (Count(tower, row, 11, 12, 13, 14, 15, 16, 17) > 0)
                            seen.Add("ice");
                    }
                }
                // Fails if any of the five marks was not seen within the 30 builds.
                Assert.Equal(5, seen.Count);
            }
        }

        /// <summary>
        /// A node in row 1 across the tower overlaps the standing knights: spikes take 10 hit
        /// points on each collision pass, a plain barrier takes none.
        /// </summary>
        [Theory]
        [InlineData(7, true)]
        [InlineData(3, false)]
        public void SpikesHurtAKnightTheyTouch(int index, bool hurts)
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[0];
                // Fills all seven columns of row 1, so the knight overlaps one of the placed nodes
                // wherever it stands.
                for (int column = 0; column < 7; column++)
                    play.Game.tower.placeNode(Object(index), column, 1);

                // Until reports whether the condition came true within 180 frames, so a barrier
                // must leave the knight untouched for that whole span.
                Assert.Equal(hurts, play.Until(() => knight.HitPoints < 100, 180));
                // Hits take 10 points each, so the points left stay a multiple of 10.
                Assert.Equal(0, knight.HitPoints % 10);
            }
        }

        [Fact]
        public void BurningWindowsInViewSmoke()
        {
            using (GameHarness play = new GameHarness())
            {
                play.StartMatch();
                // Reads the private particle collection by reflection, and its Count is checked
                // again after later frames.
                ICollection smoke = (ICollection)typeof(ParticleSystem)
                    .GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(play.Game.smokePlume);
                // Without a placed burning window, 90 frames must pass with no smoke.
                play.Frames(90);
                Assert.Empty(smoke);

                // Places the factory's first animated non-climbable object at column 3, row 4,
                // which the test treats as a burning window in view.
                play.Game.tower.placeNode(Object(TowerObjectFactory.getInstance().getAnimatedNonClimbableIndexStart()), 3, 4);
                Assert.True(play.Until(() => smoke.Count > 0, 180));
            }
        }
    }
}
