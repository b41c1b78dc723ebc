using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
	/// <summary>
	/// Power-up that, once used, drops from above the view and damages every knight it touches
	/// except its owner.
	/// </summary>
	public class Piano : AbstractPowerUps
	{
		private Game game;

		public Piano(Game game)
			: base(game)
		{
			this.game = game;
			AnimationName = "Piano";
			weight = 4;
			damage = 4;
			duration = 3;
			size = 100;
			vibration = .6f;
			//The piano grows larger when it drops
			attackSizeWidth = 300;
			attackSizeHeight = 300;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
			isAttacking = false;
			isProjectile = false;
		}

		public override void UseOn(Player p)
		{
			DropPiano();
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 4;
			cam.AddAnimation(AnimationName, "PowerUps\\PianoIconSheet", cnt, 15);
			cnt.NumberOfColumns = 4;
			cnt.NumberOfRows = 5;
			cam.AddAnimation("DropPiano", "PowerUps\\PianoSheet", cnt, 5);
			base.LoadContent(cam);
		}

		public override void onPlayerCollision(Player p)
		{
			// Before the drop this is an ordinary pickup; only a dropped piano deals damage.
			if (!isAttacking) base.onPlayerCollision(p);
			else if (p != owner)
			{
				p.hitPoints -= damage;
				// A knight already reacting gets no second reaction, but takes damage on every
				// collision.
				if (!p.HasBeenHit)
					p.addPendingAction(null, p.getActionByType(typeof(TopHitReaction)));
				if (p.isRealPlayer)
					input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);
				p.SpeedMultiplier = 1f;
				p.SpeedTime = duration;
			}
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			base.Draw(gameTime, spriteBatch);
			if (!isAttacking)
				cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
			else
				cam.Draw(gameTime, "DropPiano", spriteBatch, ref defaultPowerUpRect);
		}

		public override string ToString()
		{
			return "Piano";
		}

		/// <summary>
		/// Starts the piano 100 above the top of the view, over its owner, and lets it fall.
		/// </summary>
		public void DropPiano()
		{
			position.X = owner.Pos.X;
			position.Y = OurGame.tower.getBottomOffsetInt() + OurGame.tower.getViewHeight() + 100;
			defaultPowerUpRect.Width = attackSizeWidth;
			defaultPowerUpRect.Height = attackSizeHeight;
			OurGame.AudioBank.playPianoFallSound();
			// Set before collision is enabled, so the first collision already takes the damage
			// branch.
			isAttacking = true;
			Active = true;
			CollisionEnabled = true;
		}
	}
}
