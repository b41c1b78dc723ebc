/*
 * Runs the knight's idle state. LoadContent registers a single-cel Idle animation, and Draw shows
 * it at the default knight rectangle. The action can always be interrupted, never expires and is
 * always valid, so it stays active until another action replaces it.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Rapunzel_Demo.Map;
    using WRRLibrary;
    
    class IdleAction : AbstractKnightAction
    {
        public IdleAction(Player p, Tower m) : base(p, m) { }

        /// <summary>
        /// The sheet is 1 column by 1 row, so the Idle key holds a single cel.
        /// </summary>
        public override void LoadContent(WRRLibrary.CelAnimationManager cam)
        {
            CelCount cnt;
            cnt.NumberOfColumns = 1;
            cnt.NumberOfRows = 1;
            cam.AddAnimation("Idle", "Idle", cnt, 30);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            // The base Draw runs first, then the idle cel is drawn into defaultKnightRect.
            cam.Draw(gameTime, "Idle", spriteBatch, ref defaultKnightRect);
        }

        public override void startPending(Microsoft.Xna.Framework.GameTime gameTime) { }

        public override void activate(GameTime gameTime)
        {
            base.activate(gameTime);
        }

        public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
        {
            return true;
        }

        public override bool hasExpired(GameTime gameTime)
        {
            return false;
        }

        public override bool isActionValid()
        {
            return true;
        }
    }
}
