/*
 * Places an eight-row obstacle band: a spike row and a full platform row, a second spike row with
 * one gap, a chain, and a hair strand at the gap's column. It then returns the row after the band
 * to the caller.
 */
using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map.ObstacleRules
{
    class PlatformBottleneck : AbstractObstacleRule
    {
        private const int spikeObjectIndexStart = 7;
        private const int platformIndex = 6;

        public PlatformBottleneck(Tower t) : base(t){}

        public override int executeRule(int baseRow)
        {
            // The band needs eight rows from baseRow. With too little height nothing is placed and
            // baseRow comes back unchanged.
            if (tower.getTotalHeight() < baseRow + 8)
                return baseRow;


            int tWidth = tower.getTotalWidth();
            int weakSpotX = rand.Next(tWidth);
            // The chain sits half the tower width away from the gap, wrapping around; width 10
            // with the gap at 7 gives (7+5)%10 = 2.
            int chain_x = (weakSpotX + tWidth / 2) % tWidth;

            for (int x = 0; x < tower.getTotalWidth(); x++)
            {
                 // The spike object index is 7 or 8, chosen at random.
                 tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(spikeObjectIndexStart+rand.Next(2)), x, baseRow + 1);
                 tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(platformIndex), x, baseRow + 2);
                 if(x!=weakSpotX)
                     tower.placeNode(TowerObjectFactory.getInstance().getObjectByIndex(spikeObjectIndexStart + rand.Next(2)), x, baseRow + 5);
            }
            tower.createChain(chain_x, baseRow + 4, true);


            tower.createHairStrand(weakSpotX, baseRow + 7);

            return baseRow + 8;
        }
    }
}
