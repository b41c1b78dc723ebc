using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map.ObstacleRules
{
    /// <summary>
    /// Obstacle rule that fills one band of rows with ice blocks across the tower and leaves a
    /// single column open.
    /// </summary>
    class IceBottleneck : AbstractObstacleRule
    {
        /// <summary>
        /// Index of the first ice object in the tower object factory. The blocks use this index and
        /// the ones after it.
        /// </summary>
        private const int iceIndexStart = 11;
        /**
         * An ice bottleneck is a piece of floor nodes where the platform is one tall and the ice blocks are either 4 tiles high or 6 tiles high
         * 
         * 6 Tile high bottleneck
         *         ---
         * -       ---
         * -       ---
         * -       ---
         * -     N | -
         * -   ----| -
         * 
         *         N = 14
         *         - = 13
         *         | = 12
         * NOTE:    Bottleneck is a total of 9 tiles high, the player should be at N with this numbering system.
         * 
         * 
         * 4 Tile high bottleneck
         * 
         * -    -----
         * -    -----
         * -  N | -
         * -  ......
         * 
         * NOTE:    Bottleneck is a total of 7 tiles high, the player should be at N with this numbering system.
         */
        public IceBottleneck(Tower t) : base(t) { }

        public override int executeRule(int baseRow)
        {
            /* We decide if using the 4 high or 6 high bottleneck. Then make sure the tower is tall enough to put one there. */
            int height = 4;
            // Height 4 or 6, each chosen with even chance.
            if (rand.Next(2) > 0) height = 6;
            // The rule needs height + 2 rows above baseRow. If the tower is too short, baseRow is
            // returned unchanged and nothing is placed.
            if (tower.getTotalHeight() < (baseRow + height)+2)
                return baseRow;

            //Figure out where the middle platform goes randomly
            int middlePlatformIndex = rand.Next(tower.getTotalWidth());
            // Every column except middlePlatformIndex gets ice, so exactly one gap is left.
            int i = 0;
            while (i < tower.getTotalWidth())
            {
                if (i != middlePlatformIndex)
                { //Skip the middlePlatform
                    // Fills rows baseRow+1 to baseRow+height from the top down. Index = 11 +
                    // (height - j - 1), plus 1 for the bottom two rows at height 6 or the bottom
                    // row at height 4. For height 4: j=3 gives 11, j=2 gives 12, j=1 gives 13, j=0
                    // gives 15.
                    for (int j = (height - 1); j >= 0; j--)
                    {
                        //We use height-j-1 to index towerObjects by ice1 - ice6
                        int towerObjectArrayIndex = iceIndexStart + (height - j - 1);
                        //Special case for the middle blocks of 6 high bottleneck
                        if (height == 6 && j < 2 || height == 4 && j == 0)
                            towerObjectArrayIndex++;
                        // Column i, with the row counted upward from baseRow.
                        tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(towerObjectArrayIndex), i, baseRow + j + 1);


                    }
                }
                // The counter is advanced outside the skip check, so the gap column is passed over
                // and does not loop forever.
                i++;
            }
            //Return the top of the tower
            return baseRow + height + 2;
        }
    }
}
