using Microsoft.Xna.Framework;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
	/// <summary>
	/// Projectile beehive: thrown and drawn like the pie, but a knight it hits loses more hit points
	/// and plays BeehiveReaction.
	/// </summary>
	public class Beehive : Pie
	{
		public Beehive(Game game)
			: base(game)
		{
			AnimationName = "BEEHIVE";
			damage = 30;
			size = 90;
			rotationSpeed = 4f;
			attackSizeWidth = size;
			attackSizeHeight = size;
			defaultPowerUpRect = new Rectangle(0, 0, size, size);
			reaction = typeof(BeehiveReaction);
		}

		public override string ToString()
		{
			return "Beehive";
		}
	}
}
