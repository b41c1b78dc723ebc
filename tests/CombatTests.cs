using System;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo.ActionFramework.KnightActions.AttackingActions;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class CombatTests
    {
        /// <summary>
        /// Knight 1 stands where the sword of knight 0's right slash reaches it (150 to the right).
        /// </summary>
        [Fact]
        public void ASwordHitCostsStrengthAndAKnightWithNoHitPointsFallsAndRespawnsBlinkingAtTheBottom()
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                Player attacker = knights[0], victim = knights[1];
                attacker.setPosition(300, 49);
                victim.setPosition(450, 49);

                Assert.True(play.UntilTapping(() => victim.HitPoints < 100, 600, Keys.Y, Keys.D));
                Assert.Equal(100 - attacker.Strength, victim.HitPoints);

                victim.HitPoints = attacker.Strength;
                Assert.True(play.UntilTapping(() => victim.getCurrentAction() is FallAction, 600, Keys.Y, Keys.D));
                Assert.True(play.Until(() => !victim.Vulnerable, 300));
                Assert.Equal(100, victim.HitPoints);
                Assert.False(victim.CollisionEnabled);
                // Two nodes up from the bottom of the view, a node higher for each spot taken.
                float bottom = play.Game.tower.getBottomOffsetInt(), node = play.Game.tower.getNodeHeight();
                Assert.InRange(victim.Pos.Y - bottom, node, 6 * node);

                // Untouchable and blinking for respawnTime (4 s), then back in play.
                Assert.False(play.Until(() => victim.Vulnerable, 180));
                Assert.True(play.Until(() => victim.Vulnerable, 180));
                Assert.True(victim.CollisionEnabled);
            }
        }

        /// <summary>
        /// Two sword contacts in one slash, sampled the way CollisionManager.Update does: the first
        /// costs Strength, the second knocks the other knight back away from the attacker.
        /// </summary>
        [Theory]
        [InlineData(Keys.D, 1)]
        [InlineData(Keys.A, -1)]
        public void LaterContactsOfTheSameSlashKnockTheOtherKnightAway(Keys side, int direction)
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                Player attacker = knights[0], victim = knights[1];
                attacker.setPosition(600, 49);
                victim.setPosition(600 + direction * 150, 49);

                play.Frame(Keys.Y, side);
                Assert.IsAssignableFrom<AbstractAttackingAction>(attacker.getCurrentAction());
                for (int contact = 0; contact < 2; contact++)
                    play.Game.CollisionManager.CheckCollisions(attacker, CollidableType.Player, CollidableLevel.None, true);
                Assert.Equal(100 - attacker.Strength, victim.HitPoints);

                play.Frame();
                Assert.IsType<KnockBackReaction>(victim.getCurrentAction());
                Assert.Equal(direction, Math.Sign(victim.KnockBackVector.X));
            }
        }
    }
}
