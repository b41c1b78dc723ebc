using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Rapunzel_Demo.ActionFramework.KnightActions;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;
using Rapunzel_Demo.PowerUps;
using Xunit;

namespace Rapunzel_Demo.Tests
{
    public class PowerUpTests
    {
        /// <summary>The first power-up PowerUpManager.Load placed with this name.</summary>
        private static AbstractPowerUps Find(GameHarness play, string name)
        {
            for (int i = 0; ; i++)
                if (play.Game.powerUpManager.Holder(i).ToString() == name)
                    return play.Game.powerUpManager.Holder(i);
        }

        /// <summary>Puts the power-up on the knight and lets the collision pass hand it over.</summary>
        private static void PickUp(GameHarness play, Player knight, AbstractPowerUps item)
        {
            item.Position = knight.Pos;
            Assert.True(play.Until(() => item.InPossession, 300), item + " picked up");
            Assert.Same(knight, item.Owner);
        }

        [Fact]
        public void PotionsUsedFromTheListRaiseSpeedStrengthAndHitPointsAndTheHamHealsOnTouch()
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[0];
                knight.HitPoints = 10;
                foreach (string name in new[] { "Health Potion", "Strength Potion", "Speed Potion" })
                    PickUp(play, knight, Find(play, name));

                // The newest is used first.
                play.Press(Keys.U);
                Assert.Equal(4, knight.SpeedMultiplier);
                play.Press(Keys.U);
                Assert.Equal(30, knight.Strength);
                play.Press(Keys.U);
                Assert.Equal(60, knight.HitPoints);
                Assert.Empty(knight.powerUpList);

                Find(play, "Ham").Position = knight.Pos;
                Assert.True(play.Until(() => knight.HitPoints > 60, 300));
                Assert.Equal(90, knight.HitPoints);
            }
        }

        /// <summary>
        /// Unhurt, a computer knight passes over the health potion in front for the speed potion
        /// behind it, and uses that one.
        /// </summary>
        [Fact]
        public void AComputerKnightUsesThePowerUpItChose()
        {
            using (GameHarness play = new GameHarness())
            {
                Player knight = play.StartMatch()[0];
                PickUp(play, knight, Find(play, "Speed Potion"));
                PickUp(play, knight, Find(play, "Health Potion"));

                knight.AIPowerUpUsage(new GameTime());
                Assert.Equal("Health Potion", Assert.Single(knight.powerUpList).ToString());
                play.Frame();
                Assert.Equal(4, knight.SpeedMultiplier);
            }
        }

        /// <summary>
        /// Knight 0 uses the power-up with knight 1 above it in the same column: lightning strikes
        /// the knights higher up, the others drop from above the view onto the knights they touch.
        /// Neither the user nor a knight elsewhere is hurt.
        /// </summary>
        [Theory]
        [InlineData("Lightning", typeof(LightningReaction))]
        [InlineData("Piano", typeof(TopHitReaction))]
        [InlineData("Cow", typeof(TopHitReaction))]
        [InlineData("Anvil", typeof(TopHitReaction))]
        public void UsedAttackPowerUpsHitTheOtherKnights(string name, Type reaction)
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                Player user = knights[0], target = knights[1];
                user.setPosition(400, 49);
                target.setPosition(400, 441);
                AbstractPowerUps item = Find(play, name);
                PickUp(play, user, item);

                play.Press(Keys.U);
                Assert.True(play.Until(() => target.getCurrentAction().GetType() == reaction, 300));
                // A drop falls on past its user to below the view.
                Assert.True(play.Until(() => !item.IsAttacking, 300));

                Assert.InRange(target.HitPoints, 0, 99);
                Assert.Equal(100, user.HitPoints);
                Assert.Equal(100, knights[2].HitPoints);
            }
        }

        /// <summary>
        /// Knight 1 throws (with no aim) onto knight 0 below, which jumps into it: the jump cannot
        /// be interrupted, but the hit knight still loses the projectile's damage and reacts.
        /// </summary>
        [Theory]
        [InlineData("Arrow", typeof(ThrownObjectReaction))]
        [InlineData("Pie", typeof(PieReaction))]
        [InlineData("Cat", typeof(CatReaction))]
        [InlineData("Beehive", typeof(BeehiveReaction))]
        public void AThrownProjectileHurtsTheKnightItHits(string name, Type reaction)
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                Player target = knights[0], thrower = knights[1];
                target.setPosition(400, 49);
                thrower.setPosition(400, 441);
                AbstractPowerUps projectile = Find(play, name);
                PickUp(play, thrower, projectile);
                Assert.Contains(projectile, thrower.projectiles);

                thrower.throwItem();
                Assert.Empty(thrower.projectiles);
                play.Press(Keys.Space);
                Assert.True(play.Until(() => target.getCurrentAction().GetType() == reaction, 300));

                Assert.Equal(100 - projectile.Damage, target.HitPoints);
                Assert.Equal(100, thrower.HitPoints);
            }
        }

        /// <summary>
        /// A chest scatters three white power-ups where it stood, a crate three black ones.
        /// </summary>
        [Theory]
        [InlineData("Treasure", "Health Potion,Speed Potion,Strength Potion,Ham")]
        [InlineData("Crate", "Lightning,Piano,Cow,Anvil")]
        public void ChestsAndCratesBreakUnderSwordHitsAndScatterPowerUps(string name, string contents)
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                Player knight = knights[0];
                knight.setPosition(600, 49);
                // Knight 2 starts at 900, inside the burst's box, where it would burst the holder
                // a second time in the same collision pass: up the tower, out of the way.
                knights[2].setPosition(900, 441);
                AbstractPowerUps holder = Find(play, name);
                // In reach of the sword of a right slash.
                Vector2 spot = new Vector2(775, 49);
                holder.Position = spot;

                Assert.True(play.UntilTapping(() => holder.IsAttacking, 600, Keys.Y, Keys.D));

                Assert.True(holder.HitPoints <= 0);
                Assert.False(holder.CollisionEnabled);
                int scattered = 0;
                for (int i = 0; i < 26; i++)
                {
                    AbstractPowerUps item = play.Game.powerUpManager.Holder(i);
                    if (item != holder && item.Position == spot)
                    {
                        Assert.Contains(item.ToString(), contents.Split(','));
                        scattered++;
                    }
                }
                Assert.InRange(scattered, 1, 3);
            }
        }

        /// <summary>A crate can hold each of the four black power-ups, the one anvil too.</summary>
        [Fact]
        public void TheAnvilComesOutOfACrate()
        {
            using (GameHarness play = new GameHarness())
            {
                play.StartMatch();
                AbstractPowerUps crate = Find(play, "Crate"), anvil = Find(play, "Anvil");
                crate.Position = new Vector2(775, 49);

                for (int i = 0; i < 100 && anvil.Position != crate.Position; i++)
                    play.Game.powerUpManager.RandomizeBlackPowerUps(crate);
                Assert.Equal(crate.Position, anvil.Position);
            }
        }

        /// <summary>
        /// The trap snaps once on a knight at its height within 500 to its side, moving half that
        /// way over it; farther away, or at another height, nothing happens.
        /// </summary>
        [Fact]
        public void ABearTrapSnapsOnAKnightBesideItAndItFalls()
        {
            using (GameHarness play = new GameHarness())
            {
                Player[] knights = play.StartMatch();
                knights[0].setPosition(600, 441);
                knights[1].setPosition(1300, 441);
                AbstractPowerUps trap = Find(play, "BearTrap");
                trap.Position = new Vector2(700, 441);

                Assert.True(play.Until(() => knights[0].getCurrentAction() is FallAction, 300));
                Assert.Equal(0, knights[0].HitPoints);
                Assert.Equal(450, trap.Position.X);
                Assert.Equal(100, knights[1].HitPoints);
                Assert.Equal(100, knights[2].HitPoints);
            }
        }
    }
}
