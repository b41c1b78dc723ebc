/*
 * Climbs down and to the left by the player's reach on both axes in 0.3 seconds when the tower
 * allows a south-west move, drawing with the diagonal climb sheet.
 */
using Microsoft.Xna.Framework;
using Rapunzel_Demo.Map;
using WRRLibrary;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions {
    internal class StandardClimbDownLeft : AbstractClimbingAction {
        public StandardClimbDownLeft(Player p, Tower m) : base(p, m) {
            moveVector = new Vector2(-climbDist, -climbDist);
            movementTime = .3d;
        }

        public override void LoadContent(CelAnimationManager cam) {
            CelCount count;
            count.NumberOfColumns = 3;
            count.NumberOfRows = 3;
            // Registers the 3 by 3 sheet under this action's own name; base LoadContent then loads
            // the collision mask.
            cam.AddAnimation("StandardClimbDownLeft", "DiagonalClimbUp", count, 30, true);
            base.LoadContent(cam);
        }

        public override void Draw(GameTime gameTime, Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, int viewportWidth,
                                  int viewportHeight) {
            base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
            // Base Draw has already placed defaultKnightRect at the player, so the frame is drawn
            // there.
            cam.Draw(gameTime, "StandardClimbDownLeft", spriteBatch, ref defaultKnightRect);
        }

        override public bool isActionValid() {
            return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Tower.Direction.SouthWest);
        }
    }
}
