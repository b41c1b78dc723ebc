/*
 * Implements a power-up that first sits in the world as a small cow icon to be picked up, then,
 * when used, becomes a large falling cow that hurts other players. UseOn calls DropCow, which
 * places the cow at the owner's X position and below the bottom of the visible view, enlarges its
 * rectangle to 300 by 300, plays a sound and enables collision. After the drop, each collision
 * with a player other than the owner costs 4 hit points, triggers a hit reaction if the player is
 * not already hit, vibrates a real player's controller and sets a speed multiplier of 1.0 for the
 * power-up's duration of 3. Drawing and collision both switch between icon and drop behaviour on
 * the same flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.input;
using Rapunzel_Demo.ActionFramework.KnightActions.Reactions;

namespace Rapunzel_Demo.PowerUps
{
    public class Cow : AbstractPowerUps
    {
        Game game;

        public Cow(Game game) : base(game) 
        {
            this.game = game;
            AnimationName = "COW";
            weight = 4.0f;
            damage = 4;
            duration = 3;
            size = 100;
            vibration = .6f;

            attackSizeWidth = 300;
            attackSizeHeight = 300;

            defaultPowerUpRect = new Rectangle(0, 0, size, size);
            // isAttacking is false while this is a pickup icon and true once the cow has been dropped;
            // collision and drawing both branch on it.
            isAttacking = false;

            isProjectile = false;
        }

        public override void UseOn(Player p)
        {
            DropCow();
        }

        public override void LoadContent(CelAnimationManager cam)
        {
            // Adds both animations before the base class loads its content. The icon uses a 3 by 4
            // sheet registered under AnimationName, which the constructor sets, and the drop uses
            // a 4 by 5 sheet.
            CelCount c = new CelCount();

            c.NumberOfColumns = 3;
            c.NumberOfRows = 4;
            //Idle
            cam.AddAnimation(AnimationName,
                "PowerUps" + @"\" + "CowIconSheet",
                c, 15);

            c.NumberOfColumns = 4;
            c.NumberOfRows = 5;
            cam.AddAnimation("DropCow",
                "PowerUps" + @"\" + "CowSheet",
                c, 5); 

            base.LoadContent(cam);
        }

        public override void onPlayerCollision(Player p)
        {
            if (!isAttacking)
                base.onPlayerCollision(p);
            else {
                // Cow Dropped! Check for Collision
                if (owner != p)
                {
                    p.hitPoints = p.hitPoints - damage;
                    // Queues the top-hit reaction only if the player is not already in a hit
                    // state, so repeated contacts do not stack reactions.
                    if (!p.HasBeenHit)
                    {
                        p.addPendingAction(null, p.getActionByType(typeof(TopHitReaction)));
                    }

                    if (p.isRealPlayer)
                        input.ButtonHandler.VibrateController(p.player_id, vibration, vibration);

                    p.SpeedMultiplier = 1.0f;
                    p.SpeedTime = duration;
                }
            }
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            base.Draw(gameTime, spriteBatch);
            
            // Before the drop the rectangle is 100 by 100; after DropCow it is 300 by 300, so the
            // falling cow is drawn three times larger than the icon.
            if(!isAttacking)
                cam.Draw(gameTime, AnimationName, spriteBatch, ref defaultPowerUpRect);
            else
                cam.Draw(gameTime, "DropCow", spriteBatch, ref defaultPowerUpRect);
        }

        public override string ToString()
        {
            return "Cow";
        }

        public void DropCow()
        {
            position.X = owner.Pos.X;
            // Vertical position is the tower's bottom offset plus the view height plus 100. For
            // example, an offset of 0 and a view height of 720 give 820.
            position.Y = OurGame.tower.getBottomOffsetInt() + OurGame.tower.getViewHeight() + 100;
            defaultPowerUpRect.Width = attackSizeWidth;
            defaultPowerUpRect.Height = attackSizeHeight;
            OurGame.AudioBank.playCowFallSound();
            // Set isAttacking before enabling collision so the first collision after the drop already takes
            // the damage branch.
            isAttacking = true;
            Active = true;
            CollisionEnabled = true;
        }
    }
}
