/*
 * Keeps one shared table of 21 tower objects, built once by the private constructor, and hands out
 * entries picked at random from fixed index ranges: 0 to 17 non-climbable, 18 climbable, 19 to 20
 * hair.
 */
using System;
using WRRLibrary;

namespace Rapunzel_Demo.Map.TowerObjects
{
    public class TowerObjectFactory
    {

        // RANGES (for future reference)
        // non-climbable:   (0  - 17)
        // animated non-climb: (10)
        // climbable:       (18)
        // hair: (19 - 20)

        private const int nonClimbableIndexStart = 0;
        private const int animatedNonClimbableIndexStart = 10;
        private const int climbableIndexStart = 18;
        private const int hairIndexStart = 19;
        /// <summary>
        /// Each constructor loop bound reads these constants, so the range starts must stay
        /// ascending and below this size.
        /// </summary>
        private const int maxObjects = 21;


        private TowerObject[] towerObjects;
        private static Random rand = new Random();
        private static TowerObjectFactory instance = null;

        private TowerObjectFactory()
        {
            // Create all the tower objects;
            towerObjects = new TowerObject[maxObjects];
            towerObjects.Initialize();

            for (int i = 0; i < climbableIndexStart; i++)
            {
                // The third argument is true only when i is 10, so that one non-climbable object
                // is flagged differently.
                TowerObject currentObject = new TowerObject(i, false, (i == animatedNonClimbableIndexStart));
                towerObjects[i] = currentObject;
            }

            for (int i = climbableIndexStart; i < hairIndexStart; i++)
            {
                TowerObject currentObject = new TowerObject(i, true, false);
                towerObjects[i] = currentObject;
            }

            for (int i = hairIndexStart; i < maxObjects; i++)
            {
                TowerObject currentObject = new TowerObject(i, false, false);
                towerObjects[i] = currentObject;
            }
        }

        // Singleton constructor
        public static TowerObjectFactory getInstance()
        {
            if (instance != null)
                return instance;

            // The table is built on the first call only; every later call returns this same
            // object.
            instance = new TowerObjectFactory();
            return instance;

        }

        // Returns a random climbable tower object (used for middle of pillar)
        public TowerObject getRandomClimbableObject()
        {
            int index = getRandomClimbableIndex();
            return towerObjects[index];
        }

        // Returns a random non climbable tower object (used for side of pillar)
        public TowerObject getRandomNonClimbableObject()
        {
            int index = getRandomNonClimbableIndex();
            return towerObjects[index];

        }

        // Returns a random hair opening tower object (used to create hair pass)
        public TowerObject getRandomHairOpeningObject()
        {
            int index = getRandomHairIndex();
            return towerObjects[index];
        }

        public TowerObject getObjectByIndex(int index)
        {
            // An index outside 0 to 20 throws IndexOutOfRangeException.
            return towerObjects[index];
        }

        public TowerObject[] getAllTowerObjects()
        {
            // This is the internal array itself, so changes a caller makes are seen by every later
            // lookup and random pick.
            return towerObjects;
        }

        public int getHairIndexStart()
        {
            return hairIndexStart;
        }

        public int getClimbableIndexStart()
        {
            return climbableIndexStart;
        }

        public int getAnimatedNonClimbableIndexStart()
        {
            return animatedNonClimbableIndexStart;
        }

        private static int getRandomClimbableIndex()
        {
            // Next(1) always returns 0, so with one climbable index this gives 18 every time.
            return rand.Next(1) + climbableIndexStart;
        }

        private static int getRandomNonClimbableIndex()
        {
            // Gives 0 to 17, so the object at index 10 can be picked too.
            return rand.Next(climbableIndexStart);
        }

        private static int getRandomHairIndex()
        {
            // Next(2) gives 0 or 1, so the result is 19 or 20.
            return rand.Next(2) + hairIndexStart;
        }
    }
}
