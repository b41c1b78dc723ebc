using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
	/// <summary>
	/// Spinning "Pickaxe" arrow
	/// </summary>
	public class Arrow : AbstractPowerUps
	{
		private Game game;
		private Texture2D texture;
		/// <summary>
		/// Reset to 0 in reset.
		/// </summary>
		private int index = 0;	//index in the projectile array
		private float rotationSpeed;
		private float rotation;

		/// <summary>
		/// Constructor sets the stats of the powerup
		/// </summary>
		/// <param name="game">Main Game Object needed for AbstractGameObject type.</param>
		public Arrow(Game game)
			: base(game)
		{
			this.game = game;
			AnimationName = "ARROW";
			weight = 2;
			damage = 40;
			size = 90;
			vibration = .4f;
			// Radians per second, scaled by elapsed game time in Draw.
			rotationSpeed = 10f;
			attackSizeWidth = size;
			attackSizeHeight = size;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
			isProjectile = true;
		}

		/// <summary>
		/// Resets the projectile index and the base state.
		/// </summary>
		public override void reset()
		{
			index = 0;
			base.reset();
		}

		/// <summary>
		/// Using the arrow does nothing here.
		/// </summary>
		/// <param name="p">The Player using the item.</param>
		public override void UseOn(Player p) {}
		
		/// <summary>
		/// Handles collision with players.  If the arrow is a projectile, damages the player hit.
		/// </summary>
		/// <param name="p">The Player handled.</param>
		public override void onPlayerCollision(Player p)
		{
			// isAttacking false means the arrow is a pickup; true means it is in flight.
			if (!isAttacking)
				base.onPlayerCollision(p); //picking up, not using the item
			else
			{//we flew and hit something..
				// The thrower is never hit by their own arrow.
				if (p != owner)
				{
					p.hitPoints -= damage;
					p.addPendingAction(null, p.getActionByType(typeof(ThrownObjectReaction)));
					if(p.isRealPlayer)
						input.ButtonHandler.VibrateController(p.player_id,vibration, vibration);
					OurGame.AudioBank.playArrowHitSound();
					// Moved off screen and reset after one hit, so an arrow damages at most one
					// player per throw.
					position.Y = -10;
					reset();
				}
			}
		}

		/// <summary>
		/// Takes an animation from the CelAnimationManager.
		/// </summary>
		/// <param name="cam">Reference to CelAnimationManager that has the texture.</param>
		public override void LoadContent(CelAnimationManager cam)
		{
			// The raw texture is kept for the rotated in-flight draw, which cam.Draw cannot
			// rotate.
			texture = game.Content.Load<Texture2D>("Textures\\PowerUps\\dagger");
			CelCount cnt;
			cnt.NumberOfColumns = 1;
			cnt.NumberOfRows = 1;
			cam.AddAnimation(AnimationName, "PowerUps\\dagger", cnt, 1);
			base.LoadContent(cam);
		}

		/// <summary>
		/// Draws the spinning arrow.
		/// </summary>
		/// <param name="gameTime">So that the arrow can spin.</param>
		/// <param name="spriteBatch">Reference to Sprite Batcher.</param>
		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			base.Draw(gameTime, spriteBatch);
			// Rotation accumulates in Draw, so spin speed follows frame time, not Update.
			rotation += (float)(gameTime.ElapsedGameTime.TotalSeconds) * rotationSpeed;
			Vector2 rotateOrigin;
			// Integer division: size 90 gives an origin of 45, the icon center.
			rotateOrigin.X = size / 2;
			rotateOrigin.Y = size / 2;
			if (isAttacking)
				spriteBatch.Draw(texture, defaultPowerUpRect, null, Color.White, rotation, rotateOrigin, SpriteEffects.None, 0);
			else
				cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
		}

		/// <summary>
		/// Return the object manifest value.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Arrow";
		}
	}
}
