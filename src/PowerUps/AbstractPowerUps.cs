/*
 * Common state and behaviour for items the player can pick up, carry or throw, plus the collision
 * hooks through which the collision manager reports them. LoadContent registers the item with that
 * manager and computes keys into a static dictionary of masks. TextureData and BoundingRectangle
 * switch to the attack versions while isAttacking is set. An active item that touches a player is
 * handed over as a projectile or a power-up. throwItem makes a projectile active, attacking and
 * collidable, and update moves it under growing gravity until it leaves the play area and reset
 * restores it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo;
using Rapunzel_Demo.Utilities;
using WRRLibrary;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Rapunzel_Demo.PowerUps {
    public class AbstractPowerUps : ICollidable {
        protected CollidableType collidableType = CollidableType.PowerUp;
        protected bool collisionEnabled = false;
        private Game game;
        protected Game1 OurGame;
        /// <summary>
        /// Static, so every item type shares one duration, and any subclass constructor that sets
        /// it changes it for all.
        /// </summary>
        protected static int duration;
        protected int size;
        protected float timeUsed;
        /// <summary>
        /// UseOn sets this; the next update records the game time into timeUsed and clears it.
        /// </summary>
        protected bool startTime;
        protected Vector2 position;
        protected Vector2 velocity;
        /// <summary>
        /// Scales the gravity drop and divides the thrown item's travel in update.
        /// </summary>
        protected float weight;
        protected int damage;
        protected float hitPoints;
        protected float vibration;
        protected int distance;
        /// <summary>
        /// Extra fall speed that grows while the item is thrown; reset zeroes it.
        /// </summary>
        protected float gravityAccel;
        protected bool isActive;
        private SpriteBatch spriteBatch;
        protected Rectangle defaultPowerUpRect;
        protected Rectangle explodeRect;
        protected Player owner;
        protected bool inPossession;
        protected bool isAttacking;
        protected bool isProjectile;
        protected bool isHolder;
        protected int attackSizeWidth;
        protected int attackSizeHeight;
        protected Rectangle attackBoundingBox;
        protected CelAnimationManager cam;
        protected string AnimationName;
        protected string AttackAnimationName;
        public IInputHandler input;
        /// <summary>
        /// Shared by all items and created by the first constructor; TextureData looks masks up
        /// here by the keys that SetCollisionID derives.
        /// </summary>
        protected static Dictionary<int, Color[]> collisionDataList = null;

        protected int collisionDataID;
        protected int attackCollisionDataID;

        public static int Duration {
            get { return duration; }
            set { duration = value; }
        }

        public int Size {
            get { return size; }
        }

        public Vector2 Position {
            get { return position; }
            set { position = value; }
        }

        public void setPosXY(int x, int y) {
            position.X = x;
            position.Y = y;
        }

        public int Damage {
            get { return damage; }
            set { damage = value; }
        }

        public float HitPoints {
            get { return hitPoints; }
            set { hitPoints = value; }
        }

        public bool Active {
            get { return isActive; }
            set { isActive = value; }
        }


        public Player Owner {
            get { return owner; }
            set { owner = value; }
        }

        public bool InPossession {
            get { return inPossession; }
            set { inPossession = value; }
        }

        public bool IsAttacking {
            get { return isAttacking; }
            set { isAttacking = value; }
        }

        public bool IsProjectile {
            get { return isProjectile; }
        }

        public bool IsHolder {
            get { return isHolder; }
        }

        public Rectangle DefaultPowerUpRect {
            get { return defaultPowerUpRect; }
            set { defaultPowerUpRect = value; }
        }

        protected void SetCollisionID() {
            collisionDataID = AnimationName.GetHashCode();
            // The "A" prefix keeps the attack key distinct from the normal key even when both
            // names are the same, which LoadContent arranges when no attack name is set.
            attackCollisionDataID = ("A" + AttackAnimationName).GetHashCode();
        }


        #region ICollidable 

        private Rectangle boundingRectangle;


        public CollidableType CollidableType {
            get { return collidableType; }
            set { collidableType = value; }
        }

        public bool CollisionEnabled {
            get { return collisionEnabled; }
            set { collisionEnabled = value; }
        }

        /// <summary>
        /// While attacking the box uses the attack size, centred on the item's position.
        /// </summary>
        public Rectangle BoundingRectangle {
            get {
                if (!isAttacking) {
                    // Recomputed from the current position on each read, so the box follows the
                    // item without update running. For example, screen position (300, 200) with
                    // width and height 60 gives X 270 and Y 170.
                    boundingRectangle.X = (int) Utilities.Utilities.convertToScreenCoordinates(position).X -
                                          defaultPowerUpRect.Width/2;
                    boundingRectangle.Y = (int) Utilities.Utilities.convertToScreenCoordinates(position).Y -
                                          defaultPowerUpRect.Height/2;
                    boundingRectangle.Width = defaultPowerUpRect.Width;
                    boundingRectangle.Height = defaultPowerUpRect.Height;
                    return boundingRectangle;
                }
                attackBoundingBox.X = (int)Utilities.Utilities.convertToScreenCoordinates(position).X -
                                          attackBoundingBox.Width / 2;
                attackBoundingBox.Y = (int)Utilities.Utilities.convertToScreenCoordinates(position).Y -
                                      attackBoundingBox.Height / 2;
                return attackBoundingBox;
            }
            // A value set here is overwritten on the next read while not attacking, and the attack
            // box ignores it.
            set { boundingRectangle = value; }
        }

        public Color[] TextureData {
            get {
                if (!isAttacking) {
                    if (collisionDataList.ContainsKey(collisionDataID)) {
                        return collisionDataList[collisionDataID];
                    } else
                        return null;
                } else {
                    if (collisionDataList.ContainsKey(attackCollisionDataID)) {
                        return collisionDataList[attackCollisionDataID];
                    } else
                        return null;
                }
            }
            // Assignments are ignored; the data comes only from the shared dictionary.
            set { }
        }

        public CollidableLevel CollisionLevel {
            // Reported as All, so the item is checked against objects on every level.
            get { return CollidableLevel.All; }
        }

        public void onCollision(ICollidable collidedWith,
                                Color myColor, Color otherColor) {
            // Only a collider whose type is Player is acted on, and it is cast to Player.
            if (collidedWith.CollidableType == CollidableType.Player) {
                onPlayerCollision((Player) collidedWith);
            }
        }

        public bool onCheckCollision(ICollidable collidedWith,
                                     Color myColor,
                                     Color otherColor) {
            // Every case, and any other type, falls through to returning true, so the manager
            // keeps checking.
            switch (collidedWith.CollidableType) {
                case CollidableType.PowerUp:
                    break;
                case CollidableType.Player:
                    break;
                case CollidableType.Projectile:
                    break;
            }
            //continue checking for collisions
            return true;
        }

        #endregion


        public AbstractPowerUps(Game game) {
            this.game = game;
            OurGame = (Game1) game;
            gravityAccel = 0;
            hitPoints = 30;
            weight = 4;
            damage = 10;
            size = 50;
            timeUsed = 0;
            attackSizeWidth = size;
            attackSizeHeight = size;
            position = Vector2.Zero;
            velocity = Vector2.Zero;
            isActive = false;
            isAttacking = false;
            inPossession = false;
            isProjectile = false;
            
            // Only the first item creates the shared dictionary.
            if (collisionDataList == null) {
                collisionDataList = new Dictionary<int, Color[]>();
            }
            
            // Empty means no separate attack animation; LoadContent then uses AnimationName for
            // both.
            AttackAnimationName = "";

            // Fetches the input handler registered as a game service.
            input = (WRRLibrary.IInputHandler)OurGame.Services.GetService(typeof(WRRLibrary.IInputHandler));
        }

        virtual public void onPlayerCollision(Player p) {
            if (Active) {
               
                // Projectiles are always taken; other items only while the player holds fewer than
                // HUD.numPowerUps, so a full player leaves the item active where it is.
                if (isProjectile) {
                    p.projectileObtained(this);
                    ObtainedByPlayer(p);
                    
                    
                } else if (p.powerUpList.Count < HUD.numPowerUps) {
                    p.powerUpObtained(this);
                    ObtainedByPlayer(p);
                }
            }
        }

        /// <summary>
        /// Ties the item to its owner and disables pickup and collision until reset.
        /// </summary>
        private void  ObtainedByPlayer(Player p) {
            owner = p;
            Active = false;
            this.CollisionEnabled = false;
        }
        
        public virtual void LoadContent(CelAnimationManager cam) {
            // AnimationName must already be set; SpeedPotion sets it in its constructor.
            if(AttackAnimationName == "")AttackAnimationName = AnimationName;
            SetCollisionID();
            this.cam = cam;
            OurGame.CollisionManager.registerCollidableObject(this);
            // The attack box is sized here, so attackSizeWidth and attackSizeHeight must be set
            // before this call.
            attackBoundingBox = new Rectangle(0, 0, attackSizeWidth, attackSizeHeight);
        }

        virtual public void update(GameTime gameTime) {
            // Keeps the draw rectangle centred on the item's screen position every frame.
            defaultPowerUpRect.X = (int) Utilities.Utilities.convertToScreenCoordinates(position).X -
                                   defaultPowerUpRect.Width/2;
            defaultPowerUpRect.Y = (int) Utilities.Utilities.convertToScreenCoordinates(position).Y -
                                   defaultPowerUpRect.Height/2;

            if(startTime == true) {
                timeUsed = (float)gameTime.TotalGameTime.TotalSeconds;
                startTime = false;
            }
            // A thrown item falls faster each frame: gravityAccel grows with elapsed game
            // milliseconds.
            if (isAttacking == true) {
                    // Grows by 0.003 per elapsed millisecond, so after about one second of flight
                    // it is about 3.
                    gravityAccel += (float)gameTime.ElapsedGameTime.TotalMilliseconds * .003f;
                    // Integer arithmetic on Milliseconds: a 16 ms frame gives 500*16/1400 = 5,
                    // then gravityAccel is added.
                    float gravity = 500 * gameTime.ElapsedGameTime.Milliseconds / 1400 + gravityAccel;
                    Vector2 displacement = (float)gameTime.ElapsedGameTime.TotalMilliseconds * velocity / 4;

                    distance += Convert.ToInt32(gravity);
                    // With weight 4, a rounded gravity of 5 and zero vertical velocity, the item
                    // drops 5 units a frame. A horizontal velocity of 10 over 16 ms gives a
                    // displacement of 40 and moves X by 10.
                    position.Y -= ((Convert.ToInt32(gravity) * weight / 4) + displacement.Y / weight);
                    position.X += (displacement.X) / weight;

                    // Leaving the area (left of -700, right of the camera width, below the tower's
                    // bottom offset, or more than 300 beyond bottom offset plus view height)
                    // resets the item.
                    if ((position.X < -700) || (position.X > OurGame.camera.GetWidth())
                        || (position.Y < OurGame.tower.getBottomOffsetInt()) || (position.Y > OurGame.tower.getBottomOffsetInt()
                        + OurGame.tower.getViewHeight() + 300)) {
                        reset();
                        // Cleared after reset, which sets it true, so the item leaves play until
                        // it is activated again.
                        isActive = false;
                    }
            }
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch) {
        
        }
        
        public virtual void UseOn(Player p) {
            // Base use only marks the start time; subclasses apply the effect.
            startTime = true;
             
        }

        /// <summary>
        /// Only projectiles can be thrown. The item starts at the owner's position with the given
        /// velocity and becomes active, attacking and collidable. The first entry of the owner's
        /// projectile list is removed.
        /// </summary>
        public virtual void throwItem(Vector2 v) {
            if(isProjectile){
                position = owner.Pos;
                position.Y = owner.Pos.Y;
                isAttacking = true;
                isActive = true;
                inPossession = false;
                collisionEnabled = true;
                velocity = v;
            
                if (owner.projectiles.Count > 0) owner.projectiles.RemoveAt(0);
            }
        }

        /// <summary>
        /// Returns the item to an unowned, active, collidable state at its normal size, with
        /// gravity and distance cleared.
        /// </summary>
        public virtual void reset() {
            gravityAccel = 0;
            owner = null;
            isAttacking = false;
            isActive = true;
            inPossession = false;
            CollisionEnabled = true;
            defaultPowerUpRect.Width = size;
            defaultPowerUpRect.Height = size;
            distance = 0;

        }
        /// <summary>
        /// Name shown for the item; subclasses return their own.
        /// </summary>
        public virtual string ToString() {
            return "nothing";
        }
    }
}
