using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Rapunzel_Demo.Map.RopeSimulator;

namespace Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions
{
	/// <summary>
	/// Climbing a hanging strand, started by a jump that touches it. The knight follows the strand
	/// as it swings, each MoveUp takes it up towards the strand's base point and Jump lets go.
	/// </summary>
	class HairClimbAction : AbstractKnightAction
	{
		/// <summary>
		/// Units per second, scaled by the player speed; the AI uses it to see where a step ends.
		/// </summary>
		public float hairClimbSpeed = 150f;
		private RopeSimulator hairStrand;
		private bool climbing;

		public HairClimbAction(Player p, Map.Tower m)
			: base(p, m)
		{
			actionCommands = GenericActionCommands.MoveUp;
			// Other knights' jumps see a knight at this level and leave the strand to it.
			collisionLevel = CollidableLevel.Ropes;
		}

		public void setHairStrand(RopeSimulator r)
		{
			hairStrand = r;
		}

		public RopeSimulator getHairStrand()
		{
			return hairStrand;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 3;
			// Reuses the vertical climb up sheet.
			cam.AddAnimation("HairClimb", "VerticalClimbUp", cnt, 30);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			if (climbing)
				cam.Draw(gameTime, "HairClimb", spriteBatch, ref defaultKnightRect);
			else
				cam.DrawFrame(gameTime, "HairClimb", spriteBatch, ref defaultKnightRect, Color.White, 0);
			//set it back because we don't know if a MoveUp will be sent
			climbing = false;
		}

		/// <summary>
		/// Keeps the knight on the strand as it swings.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;
			Vector2 ropePos = hairStrand.getRopePositionForWorldPosition(player.Pos);
			player.setPosition(ropePos.X, ropePos.Y);
		}

		public override bool canHandleCommand(GameTime gameTime, GenericActionCommands commandFlags)
		{
			bool handleCommand = false;
			if (commandFlags == GenericActionCommands.MoveUp)
			{
				// Climbs up, but never past the base point the strand hangs from.
				float newY = player.Pos.Y + (float)gameTime.ElapsedGameTime.TotalSeconds * hairClimbSpeed * player.SpeedMultiplier;
				if (newY > hairStrand.getBasePoint().Y)
					newY = hairStrand.getBasePoint().Y;
				player.setPosition(player.Pos.X, newY);
				climbing = true;
				handleCommand = true;
			}
			else if (commandFlags == GenericActionCommands.Jump)
			{
				// Lets go and jumps, with any velocity set on the jump beforehand.
				player.actionFinished();
				player.isClimbingHair = false;
				player.addPendingAction(gameTime, player.getActionByType(typeof(JumpAction)));
				handleCommand = true;
			}
			return handleCommand;
		}

		public override void activate(GameTime gameTime)
		{
			base.activate(gameTime);
			player.isClimbingHair = true;
			climbing = false;
			cam.resetAnimation("HairClimb");
		}

		/// <summary>
		/// Only MoveUp and Jump apply on the strand; other commands wait until the knight lets go.
		/// </summary>
		public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
		{
			return false;
		}

		public override bool isActionValid()
		{
			return true;
		}

		public override bool isDynamic()
		{
			return true;
		}
	}
}
