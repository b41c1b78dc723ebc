using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
	public class Anvil : AbstractPowerUps
	{
		private Game game;

		public Anvil(Game game)
			: base(game)
		{
			// attackSizeWidth and attackSizeHeight are applied to the drawn rectangle only when
			// DropAnvil runs.
			this.game = game;
			AnimationName = "Anvil";
			weight = 4;
			damage = 4;
			duration = 3;
			size = 100;
			vibration = .6f;
			//Anvils grow larger when they drop
			attackSizeWidth = 250;
			attackSizeHeight = 250;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
			isAttacking = false;
			isProjectile = false;
		}

		public override void UseOn(Player p)
		{
			DropAnvil();
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 4;
			cam.AddAnimation(AnimationName, "PowerUps\\Anvil_Icon", cnt, 15);
			cnt.NumberOfColumns = 4;
			cnt.NumberOfRows = 5;
			cam.AddAnimation("DropAnvil", "PowerUps\\Anvil", cnt, 5);
			base.LoadContent(cam);
		}

		public override void onPlayerCollision(Player p)
		{
			// isAttacking separates the two states: false means the anvil is still a pickup, true means it
			// is falling.
			if (!isAttacking) base.onPlayerCollision(p); //picking up, not using the item
			else
			{//we're going down...this anvil needs to damage others with exact damage.
				// The owner is never hurt by their own anvil.
				if (p != owner)
				{
					p.hitPoints -= damage;
					// The hit reaction is queued only if the player is not already reacting, but
					// damage is taken on every collision.
					if (!p.HasBeenHit)
						p.addPendingAction(null, p.getActionByType(typeof(TopHitReaction)));
					if(p.isRealPlayer)
						input.ButtonHandler.VibrateController(p.player_id,vibration, vibration);
					// Sets the speed multiplier to 1 for duration seconds.
					p.SpeedMultiplier =1f;
					p.SpeedTime = duration;
				}
			}
		}

        /// <summary>
        /// Draw the anvil.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="spriteBatch"></param>
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			base.Draw(gameTime, spriteBatch);
			if (!isAttacking)
				cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
			else
				cam.Draw(gameTime, "DropAnvil", spriteBatch, ref defaultPowerUpRect);
		}

        /// <summary>
        /// Return the object manifest value.
        /// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			return "Anvil";
		}
		
        /// <summary>
        /// Set conditions for an anvil being dropped
        /// </summary>
		public void DropAnvil()
		{
			//start the anvil at 100 pixels above the top of the view and set the fall flag...
			//we know the left node of our toon
			position.X = owner.Pos.X;
			// Starts 100 units above the top of the visible tower area, from bottom offset plus
			// view height.
			position.Y = OurGame.tower.getBottomOffsetInt() + OurGame.tower.getViewHeight()+100;
			defaultPowerUpRect.Width = attackSizeWidth;
			defaultPowerUpRect.Height = attackSizeHeight;
			//set the isAttacking flag, so the cam can knwo to use the falling image, needed for state since cam tracks all anvils
			isAttacking = true;
			//set the ative flag for this anvil, or the effect won't last long enough for someone to use it
			Active = true;
			// Active and CollisionEnabled are both needed so the falling anvil stays live and can
			// hit players.
			CollisionEnabled = true;
		}
	}
}
