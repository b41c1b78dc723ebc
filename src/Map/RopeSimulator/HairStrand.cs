using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.Map.RopeSimulator
{
    /// <summary>
    /// Hair rope drawn from 13 strand textures that mirror around index 6; it must be 26 to 52
    /// segments long.
    /// </summary>
    public class HairStrand : RopeSimulator
    {
        private static Texture2D[] hairTextures = new Texture2D[7];
        private static float[] relativeSizes = {1, 0.91f,
            0.68f,0.51f,0.46f,0.45f, 0.78f
        };
        private static int[] verticalTextureOffsets = {35,40,50,54, 62, 61, 22};

        private static float baseSize = 76;
        private static float scale = 0.5f;


        /// <summary>
        /// setting the origin will set the MIDDLE of the hair as the origin... it
        /// will also rotate based on that
        /// </summary>
        private static Vector2 textureOrigin = new Vector2(75, 0);

        public HairStrand(Microsoft.Xna.Framework.Game game)
            : base(game)
        {
            // Both limits are multiples of 13, so the rounding down in init keeps a length inside
            // them at a multiple.
            this.minSegments = 26;
            this.maxSegments = 52;
        }

        public override void init(float baseX, float baseY, int numSegments)
        {
            // round the number of segments down to the nearest multiple of
            // the 13 lines of hair.. that way they can share textures better
            numSegments = (numSegments / 13) * 13;
            base.init(baseX, baseY, numSegments);
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load the hair textures
            hairTextures[0] = game.Content.Load<Texture2D>("Textures\\HairA");
            hairTextures[1] = game.Content.Load<Texture2D>("Textures\\HairB");
            hairTextures[2] = game.Content.Load<Texture2D>("Textures\\HairC");
            hairTextures[3] = game.Content.Load<Texture2D>("Textures\\HairD");
            hairTextures[4] = game.Content.Load<Texture2D>("Textures\\HairE");
            hairTextures[5] = game.Content.Load<Texture2D>("Textures\\HairF");
            hairTextures[6] = game.Content.Load<Texture2D>("Textures\\HairBow");
        }

        /// <summary>
        /// Draws this rope onto the screen
        /// </summary>
        /// <param name="spriteBatch"></param>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Back-to-front sorting uses the depth value, so later segments are drawn behind
            // earlier ones.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            Vector2 startPoint = anchor;
            

            for (int ropeCount = 0; ropeCount < ropeSegments.Count; ropeCount++)
            {
                Vector2 realStartPoint = Utilities.Utilities.convertToScreenCoordinates(startPoint);

                /// find the depth by relative position
                float depth = ((float)ropeCount) / getNumSegments();
                
                // since we have 13 lines of hair we need to select which textures they should use
                int which = (ropeCount % 13);
                // Mirrors index 7 to 12 back onto 5 to 0, so the pattern goes 0..6..0 and stays
                // within the seven textures.
                if (which > 6)
                    which -= 2 * (which - 6);
                // The origin is shared and static; Y is set again for each texture so every
                // segment pivots at its own top offset.
                textureOrigin.Y = verticalTextureOffsets[which];

                spriteBatch.Draw(hairTextures[which], realStartPoint, 
                    null, Color.White, 
                    ((RopeSegment)ropeSegments[ropeCount]).rotation,
                    textureOrigin, scale * 1.15f, SpriteEffects.None, depth);

                ((RopeSegment)ropeSegments[ropeCount]).UpdateBoundingRectangle(realStartPoint, getSegmentLengthAtIndex(ropeCount) / 2);
                startPoint = ((RopeSegment)ropeSegments[ropeCount]).getBasePointOfNextSegment(startPoint);

            }
            spriteBatch.End();
            
        }

        public override float getSegmentLengthAtIndex(int index)
        {
            // necessary here because we setup the relativeSize array as a range of 6
            int which = (index % 13);
            // Same mirroring as in Draw, so each segment's length matches its texture.
            if (which > 6)
                which -= 2 * (which - 6);

            // For example index 2 gives 76 × 0.5 × 0.68 = 25.84.
            return baseSize * scale * relativeSizes[which];
        }

        public override float getAverageSegmentLength()
        {
            float total = 0;
            foreach (float size in relativeSizes)
                total += size;

            // No 0.5 scale is applied here, so this average is about twice the length of a scaled
            // segment.
            return (total * baseSize) / relativeSizes.Length;
        }
    }

    
}
