using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map.ObstacleRules
{
    /// <summary>
    /// Obstacle rule that fills one row with burning windows, leaving a single random column open
    /// to pass through.
    /// </summary>
    class BurningWindowBottleneck : AbstractObstacleRule
    {
        public BurningWindowBottleneck(Tower t) : base(t) { }

        public override int executeRule(int baseRow)
        {
            // The burning window is the factory's animated object, the one that smokes.
            int burningWindowIndex = TowerObjectFactory.getInstance().getAnimatedNonClimbableIndexStart();
            int holeSegment = rand.Next(tower.getTotalWidth());
            for (int c = 0; c < tower.getTotalWidth(); c++)
            {
                if (c != holeSegment)
                    tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(burningWindowIndex), c, baseRow + 1);
            }

            // Windows go on baseRow + 1 and the next rule starts at baseRow + 3, leaving an empty
            // row above them.
            return baseRow + 3;
        }
    }
}
