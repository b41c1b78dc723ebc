/*
 * Represents a rectangular part of the tower as a collidable. Its pixel colour data decides where
 * contact hurts a player. The constructor registers the object with the given CollisionManager and
 * enables collision, so creating an instance is enough to make it take part in collision checks.
 * Only players are affected: contact on a pixel whose red channel is non-zero removes 10 hit
 * points, and other collidable types are ignored.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo.Map
{
    public class TowerCollisionClass : ICollidable
    {
        protected CollidableType collidableType = CollidableType.TowerObject;
        protected bool collisionEnabled = false;
        private Rectangle boundingRectangle = new Rectangle();
        protected Color[] textureData;
        public CollidableType CollidableType {
            get{
                return collidableType;
            }
            set{
                collidableType = value;
            }
        }
        public bool CollisionEnabled {
            get {
                return collisionEnabled;
            }
            set {
                collisionEnabled = value;
            }
        }
        public Rectangle BoundingRectangle {
            get {
                return boundingRectangle;
            }
            set {
                boundingRectangle = value;
            }
        }

        public Color[] TextureData {
            get { return textureData; }
            set { textureData = value; }
        }
        
        public CollidableLevel CollisionLevel
        {
            get { return CollidableLevel.Tower; }
        }

        public void onCollision(ICollidable collidedWith, Color myColor, Color otherColor)
        {
            switch (collidedWith.CollidableType)
            {
                case(CollidableType.Player):
                    // The cast depends on the CollidableType tag, so an object tagged Player must
                    // really be a Player.
                    onPlayerCollision((Player)collidedWith, myColor, otherColor);
                    break;
                case(CollidableType.PowerUp):
                    break;
                case(CollidableType.Projectile):
                    break;
            }
        }

        public bool onCheckCollision(ICollidable collidedWith, Color myColor, Color otherColor)
        {
            switch (collidedWith.CollidableType)
            {
                case (CollidableType.Player):
                    
                    break;
                case (CollidableType.PowerUp):
                    break;
                case (CollidableType.Projectile):
                    break;
            }
            // Returns true for every collidable type, so no contact is filtered out at the check
            // stage.
            return true;
        }

        public TowerCollisionClass(CollisionManager m, Rectangle r, ref Color[] colTex)
        {
            boundingRectangle = r;
            // Arrays are reference types, so this keeps the caller's array rather than a copy, and
            // changes made through either reference are seen by both.
            textureData = colTex;
            m.registerCollidableObject(this);
            collisionEnabled = true;
        }

        private void onPlayerCollision(Player p, Color myColor, Color otherColor)
        {
            // Damage depends only on this object's colour at the contact point. A pixel with R =
            // 255 costs 10 hit points per collision call, while any pixel with R = 0 does no harm
            // whatever its other channels are.
            if (myColor.R != 0)
            {
                p.HitPoints -= 10;
            }
        }
    }
}
