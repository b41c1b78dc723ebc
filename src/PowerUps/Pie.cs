using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
	/// <summary>
	/// Projectile pie; a knight it hits loses hit points and plays PieReaction.
	/// </summary>
	public class Pie : AbstractPowerUps
	{
		private Game game;
		private Texture2D texture;
		protected float rotationSpeed;
		private float rotation;
		protected System.Type reaction = typeof(PieReaction);

		public Pie(Game game)
			: base(game)
		{
			this.game = game;
			AnimationName = "PIE";
			weight = 3;
			damage = 20;
			size = 80;
			vibration = .4f;
			// Radians per second, scaled by frame time in Draw.
			rotationSpeed = 8f;
			attackSizeWidth = size;
			attackSizeHeight = size;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
			isProjectile = true;
		}

		public override void onPlayerCollision(Player p)
		{
			// isAttacking false means the pie is a pickup; true means it is in flight.
			if (!isAttacking)
				base.onPlayerCollision(p);
			else if (p != owner)
			{
				p.hitPoints -= damage;
				p.addPendingAction(null, p.getActionByType(reaction));
				if (p.isRealPlayer)
					input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);
				// Moved off screen and reset after one hit, so it damages at most one knight per
				// throw.
				position.Y = -10;
				reset();
			}
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			// The raw texture is kept for the rotated in-flight draw; it is named after the item.
			texture = game.Content.Load<Texture2D>("Textures\\PowerUps\\" + ToString());
			CelCount cnt;
			cnt.NumberOfColumns = 1;
			cnt.NumberOfRows = 1;
			cam.AddAnimation(AnimationName, "PowerUps\\" + ToString(), cnt, 1);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			base.Draw(gameTime, spriteBatch);
			rotation += (float)(gameTime.ElapsedGameTime.TotalSeconds) * rotationSpeed;
			// The origin is in texture pixels, the middle of the texture.
			Vector2 rotateOrigin = new Vector2(texture.Width / 2, texture.Height / 2);
			if (isAttacking)
				spriteBatch.Draw(texture, defaultPowerUpRect, null, Color.White, rotation, rotateOrigin, SpriteEffects.None, 0);
			else
				cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
		}

		public override string ToString()
		{
			return "Pie";
		}
	}
}
