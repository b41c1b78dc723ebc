using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WRRLibrary;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.ActionFramework.KnightActions.AttackingActions
{
	abstract class AbstractAttackingAction : AbstractKnightAction
	{
		public Vector2 knockBackVector;
		private bool hasHit;
		protected double millisecondsForAnimation = 0;
		/// <summary>
		/// Subclasses set millisecondsForAnimation; with the default 0 the attack finishes on its
		/// first Update.
		/// </summary>
		protected double currentElapsedMilliseconds = 0;//set in activate

		public bool HasHit
		{
			get { return hasHit; }
			set { hasHit = value; }
		}

		protected AbstractAttackingAction(Player p, Map.Tower m)
			: base(p, m)
		{
			actionCommands = GenericActionCommands.AttackRight | GenericActionCommands.AttackLeft;
			collisionLevel = CollidableLevel.All;
		}

		/// <summary>
		/// Calls base update, and makes sure time elapses on the animation
		/// </summary>
		/// <param name="gameTime"></param>
		public override void Update(GameTime gameTime)
		{
			currentElapsedMilliseconds += gameTime.ElapsedGameTime.TotalMilliseconds;
			// The attack ends once the elapsed time reaches the animation length.
			if (currentElapsedMilliseconds >= millisecondsForAnimation)
			{
				player.actionFinished();
			}
			base.Update(gameTime);
		}

		/// <summary>
		/// Resets the elapsed animation time and the hit flag before activating.
		/// </summary>
		/// <param name="gameTime"></param>
		public override void activate(GameTime gameTime)
		{
			// Both the timer and the hit flag are cleared each activation, so one attack can
			// register only its own hit.
			currentElapsedMilliseconds = 0;
			HasHit = false;
			base.activate(gameTime);
		}

		/// <summary>
		/// This tells the PlayerManager, it cannot interrup an Attacking Action
		/// </summary>
		/// <param name="gameTime"></param>
		/// <param name="commandFlags"></param>
		/// <returns></returns>
		public override bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags)
		{
			// Attacks cannot be interrupted and always run until their timer ends.
			return false;
		}
	}
}
