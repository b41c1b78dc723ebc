/*
 * Defines the knight's leftward climb. It sets a one-step westward move, registers the sideways
 * animation with the extra flag, draws it, and is valid only where the tower allows a West move.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbLeft : AbstractClimbingAction
	{
		public StandardClimbLeft(Player p, Map.Tower m)
			: base(p, m)
		{
			moveVector = new Vector2(-climbDist, 0);
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			// Reuses the SidewaysClimb sheet that the rightward climb registers without the true
			// flag; this key must match the one Draw uses.
			cam.AddAnimation("StandardClimbLeft", "SidewaysClimb", cnt, 30, true);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbLeft", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.West);
		}
	}
}
