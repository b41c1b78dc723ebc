/*
 * Defines a ham pickup that heals instead of hurting. On contact while active, it adds damage to
 * the player's hit points and plays a sound, then moves itself off to Y of -10 and switches off
 * collision.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Rapunzel_Demo.Utilities;

namespace Rapunzel_Demo.PowerUps
{
	public class Ham : AbstractPowerUps
	{
		private Game game;

		public Ham(Game game)
			: base(game)
		{
			
			this.game = game;
			AnimationName = "HAM";
			weight = 4;
			size = 80;
			attackSizeWidth = size;
			attackSizeHeight = size;
			damage = 30;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
		}

		public override void onPlayerCollision(Player p)
		{
			// Only an active ham heals. Active and CollisionEnabled are cleared below in every
			// case, so a second touch in the same frame adds nothing. It does not call
			// base.onPlayerCollision.
			if (Active)
			{
				p.HitPoints += damage;
				OurGame.AudioBank.playHamSound();
			}
			position.Y = -10;
			Active = false;
			CollisionEnabled = false;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 1;
			cnt.NumberOfRows = 1;
			cam.AddAnimation(AnimationName, "PowerUps\\HAMHOCK", cnt, 1);
			base.LoadContent(cam);
			
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
		{
			base.Draw(gameTime, spriteBatch);
			cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
		}

		public override string ToString()
		{
			return "Ham";
		}
	}
}
