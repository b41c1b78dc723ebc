/*
 * Plays the knight's reaction to a cat. LoadContent registers a 2 × 7 cel animation at 15 fps, and
 * activate runs the base activation and then rewinds it. Draw paints the animation over the base
 * drawing. Update adds up game time and tells the player the action is finished once the
 * animation's length has passed.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using WRRLibrary;

    class CatReaction : AbstractReaction
    {
        private double time;

        public CatReaction(Player p, Map.Tower m)
            : base(p, m)
        {
            time = (double)14 / 15;//fourteen frames at 15 fps
        }
        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount celSize;
            celSize.NumberOfColumns = 2;
            celSize.NumberOfRows = 7;

            cam.AddAnimation("CatReaction", "Cat_Reaction", celSize, 15);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "CatReaction", spriteBatch, ref defaultKnightRect);
        }

        public override void Update(GameTime gameTime)
        {
            // Game time, not the wall clock, drives the duration.
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            // The comparison is strict: 14/15 ≈ 0.933 s, matching the 14 cels registered in
            // LoadContent, must be exceeded before the player is told the reaction is over.
            if (elapsedTime > time)
            {
                player.actionFinished();
            }

        }



        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
            cam.resetAnimation("CatReaction");
        }
    }
}
