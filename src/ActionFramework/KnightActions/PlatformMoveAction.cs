using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.ActionFramework.KnightActions
{
	class PlatformMoveAction:AbstractKnightAction
	{
		private float sidewaysMovementSpeed;
		private float sidewaysVelocity;

		public PlatformMoveAction(Player p, Rapunzel_Demo.Map.Tower m)
			: base(p,m)
		{
			// Units per second; Update multiplies it by the frame time, e.g. 400 * 0.016 gives
			// about 6.4 per frame.
			sidewaysMovementSpeed = 400;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 1;
			cnt.NumberOfRows = 1;
			cam.AddAnimation("PlatformIdle", "Idle", cnt, 30);
			cnt.NumberOfColumns = 4;
			cnt.NumberOfRows = 4;
			cam.AddAnimation("PlatformRunRight", "PlatformRunCycle", cnt, 30);
			cam.AddAnimation("PlatformRunLeft", "PlatformRunCycle", cnt, 30, true);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			if (sidewaysVelocity > 0)
			{//right
				cam.Draw(gameTime, "PlatformRunRight", spriteBatch, ref defaultKnightRect);
			}
			else if (sidewaysVelocity < 0)
			{//left
				cam.Draw(gameTime, "PlatformRunLeft", spriteBatch, ref defaultKnightRect);
			}
			else//neither
			{
				cam.Draw(gameTime, "PlatformIdle", spriteBatch, ref defaultKnightRect);
			}
			//set it back to 0 because we don't know if button keys will be sent
			sidewaysVelocity = 0;
		}

		/* Update just handles sideways movement along the platform
		 * */
		public override void Update(GameTime gameTime)
		{
			//check our position vs what is possible, just correct it
			float nextToonx = player.Pos.X + sidewaysVelocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
			//get total width, get our position as a double.
			if (nextToonx < 0)
				nextToonx = 0;
			else if (nextToonx > tower.getTotalWidth() * tower.getNodeWidth())
				nextToonx = tower.getTotalWidth() * tower.getNodeWidth();
			player.setPosition(nextToonx, player.Pos.Y);
		}

		/* since this is Pending anyways, we'll just set it to zero if we move, which will be false anyway
		 * */
		public override bool canHandleCommand(GameTime gameTime, GenericActionCommands command)
		{
			bool goodCommand = false;
			float currentX = player.Pos.X;
			if (command == GenericActionCommands.MoveLeft)
			{
				// Past the left limit the command is still accepted, but velocity stays zero so
				// the knight stops.
				if (currentX > tower.getLeftLimit())
					sidewaysVelocity = -sidewaysMovementSpeed;
				goodCommand = true;
			}
			else if (command == GenericActionCommands.MoveRight)
			{
				if (currentX < tower.getRightLimit())
					sidewaysVelocity = sidewaysMovementSpeed;
				goodCommand = true;
			}
			else if (command == GenericActionCommands.Jump)
			{
				// Jumping ends the platform action but is not reported as handled.
				player.actionFinished();
			}
			else if (command == GenericActionCommands.MoveDown ||
				command == GenericActionCommands.MoveDownLeft ||
				command == GenericActionCommands.MoveDownRight)
			{
				// Down moves are accepted and do nothing, so they never end the platform action.
				goodCommand = true;
			}
			else if ((command & GenericActionCommands.AllMove) != 0)
			{
				player.actionFinished();
			}
			return goodCommand;
		}

		/* Nothing to do when pending
		 * */
		public override void startPending(GameTime gameTime)
		{
		}

		/**************BASE CLASS PROPERTIES*****************/
		/* For what we'll use this for, it doesn't matter
		 * */
		public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
		{
			return true;
		}

		/* Can never be invalid for us, this action never knows
		 * */
		public override bool isActionValid()
		{
			return true;
		}

		/* In it 4ever */
		public override bool isDynamic()
		{
			return true;
		}

		/* Forever...as long as they don't click directional button somehow
		 * */
		public override bool hasExpired(GameTime gameTime)
		{
			// Never expires by time; it ends only through actionFinished in canHandleCommand.
			return false;
		}
	}
}
