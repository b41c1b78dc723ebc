using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.Map.RopeSimulator
{
    /// <summary>
    /// Base rope made of chained segments hung from an anchor; segments are pooled and registered
    /// with the game's collision manager.
    /// </summary>
    public abstract class RopeSimulator
    {
        protected Vector2 anchor;

        private Vector2 resultVec;
        /// <summary>
        /// this baby holds the segments that are registered with the collision engine of the
        /// game
        /// </summary>
        protected ArrayList ropeSegments = new ArrayList();
        /// <summary>
        /// segments that were placed and then freed are placed here.. this way
        /// we will not have to keep creating new rope segments
        /// </summary>
        private ArrayList freeSegments = new ArrayList();

        protected System.Random rand = new System.Random();

        protected int minSegments;
        protected int maxSegments;
        private float totalLength = 0;

        protected Game1 game;
        // the texture
        protected static Texture2D textureData;

        protected int collisionLinks = 2;


        protected RopeSimulator(Microsoft.Xna.Framework.Game game)
        {
            // The cast means the game passed in must be a Game1.
            this.game = (Game1)game;

            // Subclass LoadContent runs from this base constructor, before the subclass
            // constructor body, so it must not depend on the subclass's own fields.
            LoadContent();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected abstract void LoadContent();

        /// <summary>
        /// Draws this rope onto the screen
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
        public abstract void Draw(GameTime gameTime, SpriteBatch spriteBatch);

        /// <summary>
        /// returns the average length of a segment of this rope
        /// </summary>
        public abstract float getAverageSegmentLength();

        /// <summary>
        /// initializes the rope segment... put it into place... make it
        /// real.... set it free
        /// </summary>
        /// <param name="baseX">base point x of the rope</param>
        /// <param name="baseY">base point y of the rope</param>
        /// <param name="numSegments">total num of segments - roughly the length of the rope</param>
        public virtual void init(float baseX, float baseY, int numSegments)
        {
            this.anchor.X = baseX;
            this.anchor.Y = baseY;

            // free the previous segments and deregister them with the collision engine
            releaseAllSegments(ropeSegments);

            // Every segment is released back to the pool first, so calling init again rebuilds the
            // rope without piling up old segments.
            totalLength = 0;
            for (int i = 0; i < numSegments; i++)
            {
                RopeSegment seg = getRopeSegment(i);
                float length = getSegmentLengthAtIndex(i);
                totalLength += length;

                // The segment's collision flag is fixed when it is created; a reused segment keeps
                // the flag it got for its first index.
                seg.init(length, 0.15f, 0.0f, this.game);
                ropeSegments.Add(seg);
            }
        }

        public virtual void setReady()
        {
        }

        /// <summary>
        /// returns the length of the segment at the given index
        /// </summary>
        /// <param name="index"></param>
        public virtual float getSegmentLengthAtIndex(int index)
        {
            return getAverageSegmentLength();
        }

        /// <summary>
        /// Updates the rope, this should be called just before the character is drawn
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime)
        {
            // Forces are added up from the free end toward the anchor, so each segment carries the
            // load of those below it.
            Vector2 parentForce = new Vector2();

            // for each segment in the rope
            for (int i = ropeSegments.Count - 1; i >= 0; i--)
            {
                parentForce = ((RopeSegment)ropeSegments[i]).calculateForces(parentForce);
            }

            
            // Rotations are updated only once every force is known.
            for (int i = 0; i < ropeSegments.Count; i++)
            {
                ((RopeSegment) ropeSegments[i]).updateRotation(gameTime);
            }
        
        }
        /// <summary>
        /// Walks down the rope until the distance from the anchor goes past the given point's
        /// distance. It returns the X of that segment's base with the point's own Y, using the
        /// shared result vector.
        /// </summary>
        public Vector2 getRopePositionForWorldPosition(Vector2 pos)
        {
            // each rope element is segment LENGTH apart
            Vector2 ropeBasePoint = anchor;

            // Squared distances are compared on both sides, so no square root is needed.
            float worldDistance = Vector2.DistanceSquared(anchor, pos);

            for (int i = 0; i < ropeSegments.Count; i++)
            {
                float ropeDistance = Vector2.DistanceSquared(anchor, ropeBasePoint);
                resultVec.X = ropeBasePoint.X;
                resultVec.Y = pos.Y;

                if (ropeDistance > worldDistance)
                {
                    break;
                }

                ropeBasePoint = ((RopeSegment)ropeSegments[i]).getBasePointOfNextSegment(ropeBasePoint);
            }

            return resultVec;
        }

        /// <summary>
        /// returns the total length of the rope when it is fully extended
        /// </summary>
        public float getExtendedLength()
        {
            return totalLength;
        }

        public Vector2 getBasePoint()
        {
            return this.anchor;
        }

        public int getNumSegments()
        {
            return ropeSegments.Count;
        }

        public int MinSegments
        {
            get { return minSegments; }
        }

        public int MaxSegments
        {
            get { return maxSegments; }
        }


        /// <summary>
        /// removes the collision objects and releases the segments for
        /// the future ropesegments
        /// </summary>
        public void RemoveCollisionObjects()
        {
            releaseAllSegments(ropeSegments);
        }



        public void AddCollisionObjects()
        {
            foreach (RopeSegment ropeSegment in ropeSegments)
            {
                    if (ropeSegment.CollisionEnabled)
                        game.CollisionManager.registerCollidableObject(ropeSegment);
            }
        }

        /// <summary>
        /// Always takes index 0, so the loop runs Count times and empties the list in order, moving
        /// each segment to the free pool.
        /// </summary>
        private void releaseAllSegments(ArrayList segs)
        {
            for (int i = segs.Count - 1; i >= 0; i--)
            {
                RopeSegment seg = (RopeSegment)segs[0];
                game.CollisionManager.removeCollidableObject(seg);
                segs.RemoveAt(0);
                freeSegments.Add(seg);
            }
        }
        private void releaseSegment(RopeSegment seg)
        {
            freeSegments.Add(seg);
        }

        /// <summary>
        /// gets an AVAILABLE rope segment.... either by creating a new one or
        /// by using one of the carryOvers from the front
        /// </summary>
        /// <returns></returns>
        private RopeSegment getRopeSegment(int segmentNumber)
        {
            // Takes the oldest free segment first; a new one is made only when the pool is empty.
            // Every collisionLinks-th index (by default every second one) gets collision.
            if (freeSegments.Count > 0)
            {
                RopeSegment ret = (RopeSegment)freeSegments[0];
                freeSegments.RemoveAt(0);
                return ret;
            }
            else
                return new RopeSegment(this, (segmentNumber % collisionLinks) == 0);
        }

    }
}
