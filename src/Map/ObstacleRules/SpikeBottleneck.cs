/*
 * Fills one row across the tower's full width with randomly chosen spike objects, leaving one
 * random column open as the only gap.
 */
using System;
using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map.ObstacleRules
{
    class SpikeBottleneck : AbstractObstacleRule
    {
        // Index to select the types of objects created for this rule
        const int spikeObjectIndexStart = 7;

        public SpikeBottleneck(Tower t) : base(t)
        {
        }

        public override int executeRule(int baseRow)
        {

            int holeSegment = rand.Next(tower.getTotalWidth());
            for (int c = 0; c < tower.getTotalWidth(); c++)
            {
                // rand.Next(2) gives 0 or 1, so every other column gets factory object 7 or 8.
                if (c == holeSegment)
                    continue;
                else
                    tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(spikeObjectIndexStart + rand.Next(2)), c, baseRow + 1);

            }

            // The spikes sit on baseRow + 1, and the returned row is two past them.
            return baseRow + 3;
        }
    }
}
