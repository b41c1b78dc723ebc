/*
 * Plays the knight's short reaction to a hit from above. A single-column, 7-cel animation at 30
 * fps is registered in LoadContent, rewound after the base activation and drawn over the base
 * drawing. Update ends the action through the player once elapsed game time passes the animation's
 * length.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using WRRLibrary;

    class TopHitReaction: AbstractReaction
    {
        private double time;

        public TopHitReaction(Player p, Map.Tower m): base(p, m)
        {
            // Seven cels at 30 fps, as registered in LoadContent, last 7/30 ≈ 0.233 s. The cast to
            // double keeps this from being integer division, which would give 0.
            time = (double)7 / 30;
        }

        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount celSize;
            celSize.NumberOfColumns = 1;
            celSize.NumberOfRows = 7;

            cam.AddAnimation("TopHitReaction", "HitReactionTop", celSize, 30);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "TopHitReaction", spriteBatch, ref defaultKnightRect);
        }

        public override void Update(GameTime gameTime)
        {
            // Game time, not the wall clock, measures the duration.
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            if (elapsedTime > time)
            {
                player.actionFinished();
            }

        }



        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
            cam.resetAnimation("TopHitReaction");
        }
    }
}
