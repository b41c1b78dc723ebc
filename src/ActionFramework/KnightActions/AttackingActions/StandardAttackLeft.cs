/*
 * Defines the knight's left-facing standard slash. The constructor sets its knock-back, hit box
 * and collision texture index. LoadContent registers a 12-cel animation with the shared animation
 * manager, Draw renders it after the base drawing, and activate restarts it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.ActionFramework.KnightActions.AttackingActions
{
    class StandardAttackLeft : AbstractAttackingAction
    {
        public StandardAttackLeft(Player p, Tower m)
            : base(p, m)
        {
            knockBackVector = new Vector2(6f, 0f);
            boundingBox = new Rectangle(0, 15, 320, 230);
            collisionTextureIndex = 1;
        }

        public override void LoadContent(CelAnimationManager cam)
        {
            // Animation Info
            CelCount celSize;
            celSize.NumberOfColumns = 3;
            celSize.NumberOfRows = 4;

            cam.AddAnimation("StandardAttackLeft", "AttackSlashLeft", celSize, 30);
            // Duration comes from the cel count: 1000/30 ms per cel times 3 × 4 cels, so about
            // 33.3 × 12 = 400 ms.
            millisecondsForAnimation = (1000f / 30) * celSize.NumberOfColumns * celSize.NumberOfRows;

            base.LoadContent(cam);

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "StandardAttackLeft", spriteBatch, ref defaultKnightRect);
        }

        public override bool isActionValid()
        {
            //Only consectutive actions need not have some sort of validation, therefore this always returns true.
            return true;
        }

        public override void activate(GameTime gameTime)
        {
            // The reset runs before base.activate, so the clip starts from its first cel.
            cam.resetAnimation("StandardAttackLeft");
            base.activate(gameTime);
        }
    }
}
