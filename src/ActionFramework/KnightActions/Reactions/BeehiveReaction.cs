/*
 * Plays the beehive hit reaction once and then ends it. Update counts elapsed seconds and finishes
 * the player's action after time passes, while activate restarts the animation from its first cel.
 */
using WRRLibrary;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework.KnightActions.Reactions
{
	class BeehiveReaction : AbstractReaction
	{
		private double time;

		public BeehiveReaction(Player p, Map.Tower m)
			: base(p, m)
		{
			// This matches the sheet length: 2 by 7 gives 14 cels, and 14 divided by the 15 passed
			// to AddAnimation is about 0.93.
			time = 14.0 / 15.0;
		}

		public override void LoadContent(CelAnimationManager cam)
		{
			CelCount cnt;
			cnt.NumberOfColumns = 2;
			cnt.NumberOfRows = 7;
			cam.AddAnimation("BeehiveReaction", "Beehive_Reaction", cnt, 15);
			base.LoadContent(cam);
		}

		public override void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight)
		{
			base.Draw(gameTime, spriteBatch, viewportWidth, viewportHeight);
			cam.Draw(gameTime, "BeehiveReaction", spriteBatch, ref defaultKnightRect);
		}

		public override void Update(GameTime gameTime)
		{
			elapsedTime += gameTime.ElapsedGameTime.TotalSeconds;

			if (elapsedTime > time)
			{
				player.actionFinished();
			}
		}

		public override void activate(GameTime gameTime)
		{
			base.activate(gameTime);
			cam.resetAnimation("BeehiveReaction");
		}
	}
}
