/*
 * Rope simulation drawn as a chain of links that alternate between side and front sprites, and
 * that can carry a power-up holder at its free end. setReady takes a holder from the power-up
 * manager once. Update then moves the holder to the chain's end each frame until the holder leaves
 * possession.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.Utilities;
using Rapunzel_Demo.PowerUps;
using Rapunzel_Demo.Map.ObstacleRules;

namespace Rapunzel_Demo.Map.RopeSimulator
{
    class Chain : RopeSimulator
    {
        static Vector2 textureOrigin = new Vector2(16, 0);

        private static Texture2D chainSideTex;
        private static Texture2D chainFrontTex;
        /// <summary>
        /// Shared by all chains, so successive chains with an attachment take holders 0, 1, 2, 3
        /// and then 0 again.
        /// </summary>
        static int currentHolder = 0;

        bool includeAttachment;

        AbstractPowerUps powerupContainer;

        public Chain(Game game, bool includeAttachment) :
            base(game)
        {
            this.includeAttachment = includeAttachment;

            // Segment range and collision link count are fields that the base simulator uses.
            minSegments = 30;
            maxSegments = 45;


            collisionLinks = 3;
        }

        public override void setReady()
        {
            if (includeAttachment)
            {
                powerupContainer = game.powerUpManager.Holder(currentHolder++);
                powerupContainer.InPossession = true;
                // Cleared so that a second setReady call does not take another holder.
                includeAttachment = false;
                if (currentHolder > 3)
                    currentHolder = 0;
            }
        }


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

			if (powerupContainer != null && powerupContainer.InPossession)
            {
                // The end point is found by walking the segments from the anchor, each segment
                // giving the base point of the next.
                Vector2 lastSegment = anchor;
                for (int i = 0; i < ropeSegments.Count; i++)
                {
                    lastSegment = ((RopeSegment)ropeSegments[i]).getBasePointOfNextSegment(lastSegment);
                }

                powerupContainer.setPosXY((int)lastSegment.X, (int)lastSegment.Y);
            }
            else
            {
                // Once the holder is out of possession, the reference is dropped and the chain
                // stops moving it.
                powerupContainer = null;
            }
        }

        protected override void LoadContent()
        {
            chainSideTex = game.Content.Load<Texture2D>("Textures\\ChainlinkSide");
            chainFrontTex = game.Content.Load<Texture2D>("Textures\\ChainlinkFront");
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            Vector2 lastSegment = anchor;
            for (int i = 0; i < ropeSegments.Count; i++)
            {
                // Screen position of this segment's base. The same value also refreshes the
                // segment's bounding rectangle, so the boxes follow what Draw last drew.
                Vector2 pos = Utilities.Utilities.convertToScreenCoordinates(lastSegment);
                // Even segments use the side sprite and odd ones the front sprite. Each is rotated
                // about the point 16 pixels in along its top edge and scaled to 0.625.
                if (i % 2 == 0)
                    spriteBatch.Draw(chainSideTex, pos, null, Color.White, ((RopeSegment)ropeSegments[i]).rotation, textureOrigin,
                        0.625f , SpriteEffects.None, 0f);
                if (i % 2 == 1)
                    spriteBatch.Draw(chainFrontTex, pos, null, Color.White, ((RopeSegment)ropeSegments[i]).rotation, textureOrigin,
                        0.625f , SpriteEffects.None, 0f);

                ((RopeSegment)ropeSegments[i]).UpdateBoundingRectangle(pos, getSegmentLengthAtIndex(i));
                lastSegment = ((RopeSegment)ropeSegments[i]).getBasePointOfNextSegment(lastSegment);
            }
            spriteBatch.End();
        }

        public override float getAverageSegmentLength()
        {
            // A fixed 16, whatever the actual segments measure.
            return 16;
        }
    }
}
