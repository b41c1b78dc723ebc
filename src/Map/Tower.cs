using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

using Rapunzel_Demo.Map;
using Rapunzel_Demo.Map.TowerObjects;
using Rapunzel_Demo.Map.ObstacleRules;
using Rapunzel_Demo.Map.RopeSimulator;

/// <summary>
/// Generates the tower using a list based matrix, and provides methods for querying 
/// and updating it
/// </summary>
namespace Rapunzel_Demo.Map
{
    /// <summary>
    /// Grid of TowerObjects indexed [column, row], where row 0 is the bottom and Y increases
    /// upward. It also owns the rope and hair simulators placed in the tower.
    /// </summary>
    public class Tower : GameComponent
    {
        //Used to access 2D array of sections

        private const int towerWidth = 7;
        private const int nodeWidth = 200;
        private const int nodeHeight = 98;

        public enum Direction
        {
            North,
            NorthEast,
            East,
            SouthEast,
            South,
            SouthWest,
            West,
            NorthWest,
        }

        private const int leftLimit = 110;
        private const int rightLimit = 1310;

        //minimum number of non climable objects between bottle necks.
        private const int minObstacleDist = 1;
        private const int numObstacleRules = 5;

        //chance that tower will contain osme extraneous debris
        private const float percentageNoisyObstacles = 0.00f;

        //were the towers structure is stored
        private TowerObject[,] tower;
        //the currently visible segment of tower objects, for rendering
        private TowerObject[,] visibleSegment;

        /// <summary>
        /// Pixel X centers for each of the seven columns. They are not spaced evenly at nodeWidth,
        /// so column lookup and node centers use different spacing.
        /// </summary>
        private int[] columnCenters = { 165, 330, 515, 705, 897, 1080, 1245 };
        private Random rand = new Random();

        /// <summary>
        /// Static, so setting TowerHeight changes it for every Tower; the new height only applies
        /// the next time generateTower runs.
        /// </summary>
        private static int towerHeight = 300;
        private AbstractObstacleRule[] obstacleRules; // array of hardcoded rules that determine where to put the obstacles
        public int TowerHeight
        {
            get { return Tower.towerHeight; }
            set { Tower.towerHeight = value; }
        }

        private int lastBottomOffset = 0;
        private double bottomOffset = 0;
        private int internalBottomOffset = 0;
        private int viewHeight = 0;
        private Vector2 resultVec = new Vector2();

        // list of rope simulator objects existing in the tower
        private List<RopeSimulator.RopeSimulator> ropeSimObjects = new List<RopeSimulator.RopeSimulator>();
        // list of rope simulator objects currently visible to the player
        // (will be updated as the tower scrolls,
        // focusing on where the knight and tower are currently situated)
        private List<RopeSimulator.RopeSimulator> visibleRopeSimObjects = new List<RopeSimulator.RopeSimulator>();

        public Tower(Game game) : base(game)
        {
            obstacleRules = new AbstractObstacleRule[numObstacleRules];
            obstacleRules[0] = new SpikeBottleneck(this);
            obstacleRules[1] = new TallWindows(this);
            obstacleRules[2] = new PlatformBottleneck(this);
            obstacleRules[3] = new BurningWindowBottleneck(this);
            obstacleRules[4] = new IceBottleneck(this);
        }

        /// <summary>
        /// Collision objects of old ropes are removed before the lists are cleared, so no simulator
        /// is left registered once it is dropped.
        /// </summary>
        public override void Initialize()
        {
            // remove all collisions from prev created tower before its destroyed
            foreach (RopeSimulator.RopeSimulator ropeSimObj in ropeSimObjects)
            {
                ropeSimObj.RemoveCollisionObjects();
            }

            // gc collection
            ropeSimObjects.Clear();
            visibleRopeSimObjects.Clear();

            generateTower();
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            lastBottomOffset = internalBottomOffset;
            updateRopeSimObjects(gameTime);

            base.Update(gameTime);
        }

        //create our sections and our levels in those sectiosn and
        //the gameobjects in those levels
        public void generateTower()
        {
            tower = new TowerObject[towerWidth, towerHeight];
            initializeSegment(tower);

            //Scattered debris
            for(int i = 0; i < towerHeight * towerWidth * percentageNoisyObstacles; i++)
            {
                tower[rand.Next(towerWidth), rand.Next(towerHeight)] = TowerObjectFactory.getInstance().getRandomNonClimbableObject();
            }

            // put the solid blocks
            int lastBlocker = 5 + rand.Next(5); // last row containing a 'blocker' (an obstacle so perfectly clear the row's not possible)
            while (lastBlocker < towerHeight)
            {
                lastBlocker = obstacleRules[rand.Next(numObstacleRules)].executeRule(lastBlocker);
                lastBlocker += minObstacleDist + rand.Next(5);
            }

            lastBottomOffset = 0;
        }


        //Given what the bottom of the screen is (in tower height), and the screen height, returns the chunk of tower
        //that is visible from the top of the screen to the bottom of the screen with one node height on each end
        public TowerObject[,] getVisibleSegment()
        {
            // Covers the view plus one extra row; near the top it is trimmed to the rows that
            // remain, rounded up. For example, 150 pixels left gives 2 rows.
            int numRows = (viewHeight / nodeHeight) + 2;
            if ((towerHeight * nodeHeight) <= internalBottomOffset + viewHeight + nodeHeight)
            {
                int dif = Math.Max(0, (towerHeight * nodeHeight) - internalBottomOffset);
                numRows = dif / nodeHeight;
                if ((dif % nodeHeight) != 0) numRows++;
            }
            // The array is reused between calls, so callers must not keep the returned segment
            // across frames.
            if (visibleSegment == null || visibleSegment.GetLength(1) != numRows)
            {
                visibleSegment = new TowerObject[towerWidth, numRows];
            }
            //slightly larger than visible view
            int startRow = internalBottomOffset / nodeHeight;
            for (int i = startRow, j = 0; j < numRows; j++)
            {
                for (int z = 0; z < towerWidth; z++)
                    visibleSegment[z, j] = tower[z, i];
                i++;
            }
            return visibleSegment;

        }

        public bool[,] getAIRepresentation()
        {
            bool[,] aiTowerRepresentation = new bool[towerWidth, towerHeight];

            for (int i = 0; i < towerWidth; i ++)
            {
                for (int j = 0; j < towerHeight; j++)
                {
                    aiTowerRepresentation[i, j] = tower[i, j].isObjectClimbable();
                }
            }

            return aiTowerRepresentation;
        }


        //Each player potentially has a different bottom offset
        public void setBottomOffsetAndViewHeight(double bottomOffset, int viewHeight)
        {
            this.bottomOffset = bottomOffset;
            this.internalBottomOffset = (int)bottomOffset;
            this.viewHeight = viewHeight;
            if (bottomOffset < 0)
            {
                this.bottomOffset = 0;
                this.internalBottomOffset = 0;
            }
        }

        public double getBottomOffset()
        {
            return this.bottomOffset;
        }

        public int getBottomOffsetInt()
        {
            return this.internalBottomOffset;
        }

        public int getViewHeight()
        {
            return this.viewHeight;
        }

        public int getNodeWidth()
        {
            return nodeWidth;
        }

        public int getNodeHeight()
        {
            return nodeHeight;
        }

        public int getTotalHeight()
        {
            return towerHeight;
        }

        public int getTotalWidth()
        {
            return towerWidth;
        }

        public int getStartCol()
        {
            return 3;
        }

        public int getWorldTowerWidth()
        {
            return (towerWidth * nodeWidth);
        }

        // Passed the player's y position, this function returns the row number where it is.
        public int getRowForPosition(float y)
        {
            return (int)(y / nodeHeight);
        }

        // The columns are in the middle of the tower!
        public int getColumnForPosition(float x)
        {
            // Uses even nodeWidth spacing, so X=1245 maps to column 6 while getNodePosition puts
            // column 6's center at 1245.
            return (int)(x / nodeWidth);
        }

        // gets the position of a node at col,row
        public Vector2 getNodePosition(int col, int row)
        {
            // Out-of-range columns fall back to the center column. The returned Vector2 is a
            // shared field, so each call overwrites the previous result.
            if (col >= 0 && col < columnCenters.GetLength(0)) resultVec.X = columnCenters[col]; else resultVec.X = columnCenters[3];
            resultVec.Y = (row * nodeHeight) + (nodeHeight / 2);
            return resultVec;
        }

        //Based on the x and y in game coordinates, returns the node
        public TowerObject getNodeAt(float x, float y)
        {
            int row = (int)y / nodeHeight;
            int col = (int)x / nodeWidth;

            if (row < 0 || row >= towerHeight)
            {
                return null;
            }
            else
            {
                if (col < 0 || col >= towerWidth || x < 0) return null;
                return tower[col, row];
            }
        }

        private void placeNode(TowerObject obj, float x, float y)
        {
            if (x < 0) return;
            int row = (int)y / nodeHeight;
            int col = (int)x / nodeWidth;
            placeNode(obj, col, row);
        }

        public void placeNode(TowerObject obj, int col, int row)
        {
            if (row < 0 || row >= towerHeight)
            {
                return;
            }
            else
            {
                if (col < 0 || col >= towerWidth) return;
                tower[col, row] = obj;
            }
        }

        // Checks to see if the pixel location at (x,y) in the tower can move dir when moving by dist
        // Returns true if the direction they are trying to move is clear of barriers
        public bool canMove(float x, float y, float dist, Tower.Direction d)
        {
            // North adds to y because Y increases upward. Only y must stay above 0; there is no
            // top limit.
            if (d == Tower.Direction.North || d == Tower.Direction.NorthEast || d == Tower.Direction.NorthWest) y = y + dist;
            else if (d == Tower.Direction.South || d == Tower.Direction.SouthEast || d == Tower.Direction.SouthWest) y = y - dist;
            if (d == Tower.Direction.East || d == Tower.Direction.NorthEast || d == Tower.Direction.SouthEast) x = x + dist;
            else if (d == Tower.Direction.West || d == Tower.Direction.NorthWest || d == Tower.Direction.SouthWest) x = x - dist;
            return (y > 0) && (x > getLeftLimit()) && (x < getRightLimit());
        }

        public int getLeftLimit()
        {
            return leftLimit;
        }

        public int getRightLimit()
        {
            return rightLimit;
        }

        // initialize the segment with blank stuff
        private void initializeSegment(TowerObject[,] segment)
        {
            for (int i = 0; i < segment.GetLength(0); i++)
            {
                for (int j = 0; j < segment.GetLength(1); j++)
                {
                    segment[i, j] = TowerObjectFactory.getInstance().getRandomClimbableObject();
                }
            }

        }

        // Creates a chain rope simulator to be placed in the tower
        public void createChain(int col, int row, bool hasAttachment)
        {
            Chain chain = new Chain(Game, hasAttachment);
            ropeSimObjects.Add(chain);
            placeRopeSimObject(chain, col, row);
        }

        public void createHairStrand(int col, int row)
        {
            HairStrand hair = new HairStrand(Game);
            ropeSimObjects.Add(hair);
            placeRopeSimObject(hair, col, row);
        }

        private void placeRopeSimObject(RopeSimulator.RopeSimulator ropeSimObj, int col, int row)
        {
            // Random.Next excludes its upper bound, so the segment count is MinSegments up to
            // MaxSegments - 1, and MaxSegments must be greater than MinSegments.
            int numSegments = rand.Next(ropeSimObj.MaxSegments - ropeSimObj.MinSegments) + ropeSimObj.MinSegments;

            float x = columnCenters[col];
            float y = row * nodeHeight + (nodeHeight / 2);

            ropeSimObj.init(x, y, numSegments);
            placeNode(TowerObjectFactory.getInstance().getRandomHairOpeningObject(), col, row);
        }

        private void updateRopeSimObjects(GameTime gameTime)
        {
            visibleRopeSimObjects.Clear();
            // Walks backward so that RemoveAt does not skip elements.
            for (int ropeSimObjectIdx = ropeSimObjects.Count - 1; ropeSimObjectIdx >= 0; ropeSimObjectIdx--)
            {
                RopeSimulator.RopeSimulator ropeSimObj = ropeSimObjects.ElementAt(ropeSimObjectIdx);
                // Ropes whose base falls below the bottom of the view are dropped for good.
                if (ropeSimObj.getBasePoint().Y < bottomOffset)
                {
                    ropeSimObj.RemoveCollisionObjects();
                    ropeSimObjects.RemoveAt(ropeSimObjectIdx);
                }
                else
                {
                    // A rope counts as visible while its base is within the view plus its extended
                    // length plus one row, so a rope hanging down into view is still simulated.
                    // Collision objects are added on every frame it is visible.
                    if (ropeSimObj.getBasePoint().Y < (bottomOffset + viewHeight + ropeSimObj.getExtendedLength() + nodeHeight))
                    {
                        ropeSimObj.setReady();
                        visibleRopeSimObjects.Add(ropeSimObj);
                        ropeSimObj.AddCollisionObjects();
                    }
                }
            }

            // Update visible simulators
            foreach (RopeSimulator.RopeSimulator ropeSimObj in visibleRopeSimObjects)
            {
                ropeSimObj.Update(gameTime);
            }
        }

        public List<RopeSimulator.RopeSimulator> getVisibleRopeSimObjects()
        {
            return visibleRopeSimObjects;
        }

    }
}
