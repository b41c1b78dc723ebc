/*
 * Defines the knight's rightward climb: a climbDist step along positive X only, a 3 by 3
 * SidewaysClimb animation, and validity decided by the tower's East move check.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbRight : AbstractClimbingAction
	{
		public StandardClimbRight(Player p, Map.Tower m)
			: base(p, m)
		{
			moveVector = new Vector2(climbDist, 0);
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			cam.AddAnimation("StandardClimbRight", "SidewaysClimb", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbRight", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			// The check starts from the player's current position, so the answer can change every
			// time the player moves.
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.East);
		}
	}
}
