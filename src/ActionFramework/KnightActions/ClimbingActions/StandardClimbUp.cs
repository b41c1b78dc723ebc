/*
 * Defines one climb step straight up the wall. The step happens only if the tower allows a
 * climbDist move north from the knight's position. moveVector and movementTime hold the step's
 * offset and duration.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	class StandardClimbUp : AbstractClimbingAction
	{
		public StandardClimbUp(Player p, Map.Tower m)
			: base(p, m)
		{
			// Positive Y moves north by one climb step, matching the North check in isActionValid.
			moveVector = new Vector2(0, climbDist);
			// Each step takes 0.3 seconds, the same as the climb down step.
			movementTime = .3;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			// Uses the same vertical climb sheet that the climb down and hair climb actions
			// register under their own names.
			cam.AddAnimation("StandardClimbUp", "VerticalClimbUp", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "StandardClimbUp", spriteBatch, ref defaultKnightRect);
		}

		public override bool isActionValid()
		{
			return tower.canMove(player.Pos.X, player.Pos.Y, climbDist, Map.Tower.Direction.North);
		}
	}
}
