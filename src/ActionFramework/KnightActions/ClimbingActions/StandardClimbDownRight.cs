/*
 * Defines the knight's diagonal climb toward the lower right. The constructor fixes the step
 * vector and timing, LoadContent registers the animation that Draw plays under the same key, and
 * isActionValid asks the tower whether the step fits.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbDownRight : AbstractClimbingAction
	{
		public StandardClimbDownRight(Player p, Map.Tower m)
			: base(p, m)
		{
			// X grows by climbDist while Y shrinks by the same amount, which pairs with the
			// SouthEast check in isActionValid.
			moveVector = new Vector2(climbDist, -climbDist);
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			cam.AddAnimation("StandardClimbDownRight", "DiagonalClimbUp", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbDownRight", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.SouthEast);
		}
	}
}
