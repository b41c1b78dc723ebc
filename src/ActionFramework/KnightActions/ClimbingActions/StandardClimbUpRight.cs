/*
 * Defines one diagonal climb step up and to the right. moveVector adds climbDist to both X and Y,
 * and isActionValid allows the step only if the tower permits a climbDist move north-east from the
 * knight's current position.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbUpRight : AbstractClimbingAction
	{
		public StandardClimbUpRight(Player p, Map.Tower m)
			: base(p, m)
		{
			// Equal X and Y parts give a 45-degree step, and positive X with positive Y (north)
			// pairs with the NorthEast check below.
			moveVector = new Vector2(climbDist, climbDist);
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			// Same sheet as the up-left climb, registered without the mirror flag.
			cam.AddAnimation("StandardClimbUpRight", "DiagonalClimbUp", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbUpRight", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.NorthEast);
		}
	}
}
