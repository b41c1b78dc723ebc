using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbDown : AbstractClimbingAction
	{
		public StandardClimbDown(Player p, Map.Tower m)
			: base(p, m)
		{
			// Negative Y moves south by one climb step, matching the South check in isActionValid.
			moveVector = new Vector2(0, -climbDist);
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			// Reuses the vertical climb up sheet, as the diagonal down climbs reuse theirs.
			cam.AddAnimation("StandardClimbDown", "VerticalClimbUp", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbDown", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.South);
		}
	}
}
