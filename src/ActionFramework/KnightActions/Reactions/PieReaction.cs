/*
 * Plays the knight's reaction to a pie, built the same way as the other reactions. LoadContent
 * registers a 2 × 7 cel animation at 15 fps, and activate calls the base and then rewinds it. Draw
 * paints it over the base drawing, and Update accumulates elapsed game time until it tops the
 * duration.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using WRRLibrary;

    class PieReaction: AbstractReaction
    {
        private double time;

        public PieReaction(Player p, Map.Tower m): base(p, m)
        {
            time = (double)14 / 15;//fourteen frames at 15 fps
        }
        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount celSize;
            celSize.NumberOfColumns = 2;
            celSize.NumberOfRows = 7;

            cam.AddAnimation("PieReaction", "PieReaction", celSize, 15);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "PieReaction", spriteBatch, ref defaultKnightRect);
        }

        public override void Update(GameTime gameTime)
        {
            // Game time is used, not the wall clock, so the length follows the game's updates.
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            // Once more than 14/15 ≈ 0.933 s has built up, player.actionFinished is called, and it
            // is called again on any later update while elapsedTime stays above the limit.
            if (elapsedTime > time)
            {
                player.actionFinished();
            }

        }



        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
            cam.resetAnimation("PieReaction");
        }
    }
}
