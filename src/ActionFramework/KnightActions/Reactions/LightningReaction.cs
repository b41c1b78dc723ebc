namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using WRRLibrary;

    /// <summary>
    /// A timed reaction for a knight struck by lightning. It plays a 14-cel animation once and
    /// then hands control back to the player.
    /// </summary>
    class LightningReaction : AbstractReaction
    {
        private double time;

        public LightningReaction(Player p, Map.Tower m) : base(p, m)
        {
            // 14/15 is about 0.933 s, the length of the 2x7 sheet at 15 fps.
            time = (double)14 / 15;
        }

        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount celSize;
            celSize.NumberOfColumns = 2;
            celSize.NumberOfRows = 7;

            cam.AddAnimation("LightningReaction", "LightningReaction", celSize, 15);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "LightningReaction", spriteBatch, ref defaultKnightRect);
        }

        public override void Update(GameTime gameTime)
        {
            elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
            if (elapsedTime > time)
            {
                player.actionFinished();
            }
        }

        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
            // Rewound so that each strike plays from the first cel.
            cam.resetAnimation("LightningReaction");
        }
    }
}
