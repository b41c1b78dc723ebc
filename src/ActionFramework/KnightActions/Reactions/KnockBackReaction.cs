/*
 * Runs a short stun after a hit. Update adds elapsed seconds until activeTime passes, then ends
 * the action and, on a small random roll, also drops the player's hit points to zero and makes
 * them fall.
 */
using System;
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
	class KnockBackReaction : AbstractReaction
	{
		bool useAlt;

		System.Random rand = new System.Random();

		public KnockBackReaction(Player p, Map.Tower m)
			: base(p,m)
		{
			activeTime = .2f;//just a quick stunlock.
			useAlt = false;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 3;
			cnt.NumberOfRows = 4;
			cam.AddAnimation("KnockBackReactionAlt", "HitReactionAlt", cnt, 60);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "KnockBackReactionAlt", spriteBatch, ref defaultKnightRect);
		}

		public override void Update(GameTime gameTime)
		{
			elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
			if (elapsedTime > activeTime)
			{
					player.actionFinished();
					// Next(100) returns 0 to 99, so only 0, 1 and 2 pass: a 3 in 100 chance each
					// time this branch runs.
					if (rand.Next(100) < 3)
					{
						player.HitPoints = 0.0f;
						player.Fall(gameTime);
					}
			}
		}

		public override void activate(GameTime gameTime)
		{
			base.activate(gameTime);
			cam.resetAnimation("KnockBackReactionAlt");
		}
	}
}
