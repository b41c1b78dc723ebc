/*
 * Sets up the knight's rightward slash. The constructor fixes its knockback, hit box and collision
 * texture index. LoadContent registers the cel animation and works out how long it runs. activate
 * rewinds that animation before the base activation, and Draw paints it after the base drawing;
 * isActionValid accepts the action in every case.
 */
namespace Rapunzel_Demo.ActionFramework.KnightActions.AttackingActions
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using WRRLibrary;

    class StandardAttackRight : AbstractAttackingAction
    {
        public StandardAttackRight(Player p, Map.Tower m): base(p, m)
        {
            // Positive x pushes the struck target to the right in screen coordinates, 4 units per
            // application.
            knockBackVector = new Vector2(4, 0);
            boundingBox = new Rectangle(80, 20, 220, 220);
            collisionTextureIndex = 2;
        }

        public override void LoadContent(CelAnimationManager cam)
        {
            CelCount celSize;
            celSize.NumberOfColumns = 2;
            celSize.NumberOfRows = 4;

            cam.AddAnimation("StandardAttackRight", "AttackSlashRight", celSize, 30);
            // Duration in milliseconds is the time per cel times the cel count: 1000 / 30 ≈ 33.3
            // ms × (2 × 4 = 8 cels) ≈ 266.7 ms.
            millisecondsForAnimation = (1000.0f / 30) * celSize.NumberOfColumns * celSize.NumberOfRows;
            base.LoadContent(cam);

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
        {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            cam.Draw(gameTime, "StandardAttackRight", spriteBatch, ref defaultKnightRect);
        }


        public override bool isActionValid()
        {
            return true;
        }

        

        
        public override void activate(GameTime gameTime)
        {
            // Rewinding makes each new swing start from its first cel instead of where the last
            // one stopped.
            cam.resetAnimation("StandardAttackRight");
            base.activate(gameTime);
        }
    }
}
