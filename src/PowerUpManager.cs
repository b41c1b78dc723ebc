using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.Map.TowerObjects;
using Rapunzel_Demo.PowerUps;
using Rapunzel_Demo.Map;
using WRRLibrary;

namespace Rapunzel_Demo
{
    /// <summary>
    /// This component places, updates and draws all of the power ups.
    /// </summary>
    public class PowerUpManager : DrawableGameComponent
    {
        private List<AbstractPowerUps> list; // Powerup list for holders
        private AbstractPowerUps[] powerUps;
        private SpriteBatch spriteBatch; // To remove the world's offset
        private int frequencySpread; //Space between power ups
        private Random rand;
        private Tower tower;
        private Game game;
        private CelAnimationManager cam;
        private CollisionManager cm;
        //Powerup Holders
        private int holderIndex;
        private int holderNum;
        //White Powerups
        private int whiteIndex;
        private int whiteNum;
        //Black Powerups
        private int blackIndex;
        private int blackNum;
        //Projectiles
        private int projectileIndex;
        private int projectileNum;
        //TrapPowerUps
        private int trapIndex;
        private int trapNum;

        public PowerUpManager(Game game, Tower m, CelAnimationManager cam)
            : base(game)
        {
            rand = new Random();
            this.game = game;
            tower = m;
            this.cam = cam;
            cm = ((Game1) game).CollisionManager;
            frequencySpread = 70;

        }

        //Loads the powerups
        public void Load()
        {
            // The list order fixes each group's slice of powerUps; every Index field below is the
            // running sum of the earlier Num fields, so inserting an item means updating its
            // group's Num.
            list = new List<AbstractPowerUps>();
            //Powerup Holders
            holderIndex = 0;
            holderNum = 4;
            list.Add(new Treasure(game));
            list.Add(new Treasure(game));
            list.Add(new Crate(game));
            list.Add(new Crate(game));
            //White Powerups
            whiteIndex = holderIndex + holderNum;
            whiteNum = 8;
            list.Add(new HealthPotion(game));
            list.Add(new HealthPotion(game));
            list.Add(new SpeedPotion(game));
            list.Add(new SpeedPotion(game));
            list.Add(new StrengthPotion(game));
            list.Add(new StrengthPotion(game));
            list.Add(new Ham(game));
            list.Add(new Ham(game));
            //Black PowerUps
            blackIndex = whiteIndex + whiteNum;
            blackNum = 4;
            list.Add(new Lightning(game));
            list.Add(new Piano(game));
            list.Add(new Cow(game));
            list.Add(new Anvil(game));

            //Projectiles are the projectiles you can use on enemies
            projectileIndex = blackIndex + blackNum;
            projectileNum = 8;
            list.Add(new Arrow(game));
            list.Add(new Arrow(game));
            list.Add(new Pie(game));
            list.Add(new Pie(game));
            list.Add(new Cat(game));
            list.Add(new Cat(game));
            list.Add(new Beehive(game));
            list.Add(new Beehive(game));


            //TrapPowerUps are spawned next to the player in front of him.  They will always appear on the same y level as a player
            trapIndex = projectileIndex + projectileNum;
            trapNum = 2;
            list.Add(new BearTrap(game));
            list.Add(new BearTrap(game));

            // The array is a snapshot of the list; Update and Draw still loop on list.Count(), so
            // both must keep the same length.
            powerUps = new AbstractPowerUps[list.Count()];

            for (int i = 0; i < list.Count(); i++)
            {
                powerUps[i] = list.ElementAt(i);
            }


        }

        public AbstractPowerUps Holder(int i)
        {
            return powerUps[i];
        }

        /// <summary>
        /// Trap(0) is the last element, Trap(1) the one before it; an i of trapNum or more reaches
        /// into the projectile slice.
        /// </summary>
        public AbstractPowerUps Trap(int i)
        {
            int orderedIndex = ((powerUps.Count() - 1) - i); //Gives the trap in reverse order (back to front)
            return powerUps[orderedIndex];
        }

        //Gives powerups to players
        public void givePowerUpsTo(Player p)
        {
            int tries = 0;
            // rand.Next(n) returns 0 to n - 1, so any item of the slice can be picked; with
            // projectileNum 8 the offsets are 0 to 7.
            AbstractPowerUps powerUp = powerUps.ElementAt(projectileIndex + rand.Next(projectileNum));
            // Up to five extra draws look for an item whose Y is above the top of the view; after
            // that the last draw is used whatever its position.
            while (tries < 5 && !(powerUp.Position.Y > tower.getBottomOffsetInt() + tower.getViewHeight()))
            {
                tries++;
                powerUp = powerUps.ElementAt(projectileIndex + rand.Next(projectileNum));
            }
            p.projectileObtained(powerUp);
        }
        public void RandomizeBlackPowerUps(AbstractPowerUps toPlace)
        {
            int tries = 0;
            // With blackNum 4 offsets 0 to 3 are drawn, so each of the four black items can be
            // chosen here.
            AbstractPowerUps powerUp = powerUps.ElementAt(blackIndex + rand.Next(blackNum));
            while (tries < 5 && !(powerUp.Position.Y > tower.getBottomOffsetInt() + tower.getViewHeight()))
            {
                tries++;
                powerUp = powerUps.ElementAt(blackIndex + rand.Next(blackNum));
            }

            // The chosen item takes the holder's position; the holder itself is not moved or
            // deactivated here.
            powerUp.Position = toPlace.Position;
        }
        public void RandomizeWhitePowerUps(AbstractPowerUps toPlace)
        {
            int tries = 0;
            // With whiteNum 8 offsets 0 to 7 are drawn, so every white item can be chosen here.
            AbstractPowerUps powerUp = powerUps.ElementAt(whiteIndex + rand.Next(whiteNum));
            while (tries < 5 && !(powerUp.Position.Y > tower.getBottomOffsetInt() + tower.getViewHeight()))
            {
                tries++;
                powerUp = powerUps.ElementAt(whiteIndex + rand.Next(whiteNum));
            }
            powerUp.Position = toPlace.Position;
        }

        //Adds power ups to specific places
        public void AddPowerUp()
        {
            for (int i = 0; i < list.Count(); i++)
            {
                // Every item, holders included, is placed and switched on; randResetNodePos leaves
                // holders at column 0, row -10.
                powerUps[i].Position = randResetNodePos(powerUps[i]);
                powerUps[i].Active = true;
                powerUps[i].CollisionEnabled = true;
            }

        }

        /// <summary>
        /// Returns a world position for a random node above the current view; randH is a column and
        /// randY a row, not pixels.
        /// </summary>
        public Vector2 randResetNodePos(AbstractPowerUps ap)
        {
            int randH = 0;
            int randY = -10;

            //Reinitializes a powerup to spawn in a random location on screen
            if (ap.ToString() != "Treasure" && ap.ToString() != "Crate") //Checks to make sure the treasure doesn't get moved
            {
                randH = rand.Next(tower.getTotalWidth());
                // The row is the view bottom plus 1100 pixels, converted to rows, plus up to
                // frequencySpread - 1 rows. With node height 98 and offset 0: row 11 plus 0 to
                // 69.
                randY = (tower.getBottomOffsetInt() + 1100) / tower.getNodeHeight() + rand.Next(frequencySpread);
                // This checks the new node; a reroll is checked only against the items after the
                // one that caused it.
                foreach (AbstractPowerUps i in powerUps)
            {
                if ( i != ap && i.Position == tower.getNodePosition(randH, randY))
                {
                    randH = rand.Next(tower.getTotalWidth());
                    randY = (tower.getBottomOffsetInt() + 1100) / tower.getNodeHeight() + rand.Next(frequencySpread);
                }
            }

            }
            //Makes sure the power up does not spawn too high up
            if (randY >= tower.getTotalHeight())
            {
                randY = tower.getTotalHeight() + 100;
            }
            return tower.getNodePosition(randH, randY);
        }

        //Reactivates power ups if they are off screen
        public void ReactivatePowerUp()
        {
            foreach (AbstractPowerUps i in powerUps)
            {
                // Only items that fell below the view are recycled, so nothing visible vanishes
                // under a player.
                if (i.Position.Y < tower.getBottomOffsetInt()) // Make sure it is off of the screen before reinitializing (could lead to player actions failing)
                {
                    // Held items keep their state, except holders, which are always recycled.
                    if (!i.InPossession || i.ToString() == "Treasure" || i.ToString() == "Crate")
                    {
                        i.reset();
                        i.Position = randResetNodePos(i);
                    }
                }
            }

        }

        //Updates power up frames according the screen, and whether they are off screen
        public void updateOffScreen()
        {
            int offset = 10;
            foreach (AbstractPowerUps i in powerUps)
            {                                                                                                                   
                // Items more than 10 pixels above the view stop colliding but keep their Active
                // flag; attacking items are skipped so a thrown object keeps hitting.
                if (i.Position.Y > tower.getBottomOffset() + tower.getViewHeight() + offset  && !i.IsAttacking)
                {
                    i.CollisionEnabled = false;
                }
                if (i.Position.Y < tower.getBottomOffset() && !i.IsAttacking)
                {
                    i.Active = false; // This should be unneccessary
                    i.CollisionEnabled = false;
                }
                else if (i.Position.Y < (tower.getBottomOffset() + tower.getViewHeight() + offset) && !i.IsAttacking)
                {
                    // A held non-holder item is not shown again, but its collision still comes
                    // back on.
                    if(i.IsHolder || !i.InPossession) i.Active = true;
                    i.CollisionEnabled = true;
                }

            }
        }


        public override void Initialize()
        {
            base.Initialize();
        }




        protected override void LoadContent()
        {
            base.LoadContent();
            // Create a new SpriteBatch. We use this to remove the world offsets.
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        /// <summary>
        /// Load must run before content loading, since loadAllPowerupContent walks the array that
        /// Load builds.
        /// </summary>
        public void ContentLoad()
        {
            Load();
            loadAllPowerupContent();
        }

        private void loadAllPowerupContent()
        {
            foreach (AbstractPowerUps i in powerUps)
            {
                i.LoadContent(cam);
            }
        }


        public override void Update(GameTime gameTime)
        {
            updateOffScreen();
            ReactivatePowerUp();
            for (int i = 0; i < list.Count(); i++)
            {
                if (powerUps[i].Active) // Only active power ups are updated to avoid game lag
                {
                    powerUps[i].update(gameTime);
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // This batch has no transform, so items draw with their own coordinates and no world
            // offset.
            spriteBatch.Begin();
            for (int i = 0; i < list.Count(); i++)
            {
                if (powerUps[i].Active)
                {
                    powerUps[i].Draw(gameTime, spriteBatch);
                }
            }
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
