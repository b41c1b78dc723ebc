using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map.ObstacleRules
{
    /// <summary>
    /// Obstacle rule that puts tall windows in every other column: a broken window at the bottom
    /// with tall broken windows above it. Knights climb up through the columns between them.
    /// </summary>
    class TallWindows : AbstractObstacleRule
    {
        private const int brokenWindowIndex = 0;
        private const int tallBrokenWindowIndex = 1;

        public TallWindows(Tower t) : base(t) { }

        public override int executeRule(int baseRow)
        {
            // Windows are 3 or 4 rows tall; the first window column is 0 or 1, chosen at random.
            int height = 3 + rand.Next(2);
            int firstColumn = rand.Next(2);
            for (int c = firstColumn; c < tower.getTotalWidth(); c += 2)
            {
                tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(brokenWindowIndex), c, baseRow + 1);
                for (int r = 2; r <= height; r++)
                    tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(tallBrokenWindowIndex), c, baseRow + r);
            }

            // The next rule starts one empty row above the windows.
            return baseRow + height + 2;
        }
    }
}
