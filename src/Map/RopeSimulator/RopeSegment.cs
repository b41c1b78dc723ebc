/*
 * Simulates one swinging segment of a rope, keeping its length, its rotation angle and its angular
 * velocity, and also serving as a collidable for the rope. Each step calculateForces turns an
 * outside force plus gravity into a stored rotational force and returns a pull vector along the
 * segment, and updateRotation then turns that stored force into a new velocity and angle, so
 * calculateForces must run before updateRotation. getBasePointOfNextSegment rotates the segment's
 * length by its angle to find where the next segment starts. The collision texture data is static,
 * so all segments share one array, and it is loaded by the first init call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using WRRLibrary;

namespace Rapunzel_Demo.Map.RopeSimulator
{
    public class RopeSegment : ICollidable
    {
        private const float mass = .05f;
        private const float frictionalCoefficient = .25f;
        private const float gravForce = 9.81f*.05f;
        private const float maxRotationalVelocity = .5f;
        private const float minRotationalVelocity = .005f;
        private const float rotationalVelocityDamper = .25f;
        private const float segmentPullFactor = .35f;

        protected CollidableType collidableType = CollidableType.RopeObject;
        protected bool collisionEnabled = false;
        protected Rectangle boundingRectangle = new Rectangle();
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

        /// <summary>
        /// Static and shared by every segment: once the first init fills it, later inits skip the
        /// texture load and reuse the same array.
        /// </summary>
        static protected Color[] textureData = null;
        public Color[] TextureData {
            get { return textureData; }
            set { textureData = value; }
        }
        
        float length;

        public float rotation;
        float rotationalForce;
        public float rotationalVelocity;
        RopeSimulator parent;
        
        public CollidableLevel CollisionLevel
        {
            get { return CollidableLevel.Ropes; }
        }

        public void onCollision(ICollidable collidedWith, Color myColor, Color otherColor)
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
            return true;
        }


        /// <summary>
        /// Hands the parent rope simulator to the player as its current rope object.
        /// </summary>
        void onPlayerCheckCollision(Player p, Color myColor, Color otherColor)
        {
            p.SetCurrentRopeObject(parent);
        }

        /// <summary>
        /// Moves the box so that pos sits length/2 in from its top-left corner; width and height
        /// are kept from init, which sets them to 20 by 20.
        /// </summary>
        public void UpdateBoundingRectangle(Vector2 pos, float length)
        {
            boundingRectangle.X = (int)(pos.X - length / 2);
            boundingRectangle.Y = (int) (pos.Y - length / 2);
        }

        public RopeSimulator Parent
        {
            get { return parent; }
        }

        public RopeSegment(RopeSimulator r, bool isCollidable)
        {
            parent = r;
            collisionEnabled = isCollidable;
        }

        public void init(float length, float rotation, float rForce, Game game)
        {
            this.length = length;
            this.rotation = rotation;
            rotationalForce = rForce;

            // A new CelAnimationManager is created on every call, but the animation is added and
            // read only while the shared texture data is still null.
            CelAnimationManager cam = new CelAnimationManager(game, "Textures");
            CelCount c;
            c.NumberOfColumns = 1;
            c.NumberOfRows = 1;
            Rectangle r = new Rectangle(0, 0, 20, 20);
            if (textureData == null)
            {
                cam.AddAnimation("Collision", "RopeSimCollide", c, 1);
                // Sized as 20*20 / CollisionManager.CollisionSamples, so the array holds one entry
                // per sampled pixel rather than one per pixel.
                textureData = new Color[r.Width * r.Height / CollisionManager.CollisionSamples];

                cam.getAnimationColorData("Collision", ref r, ref textureData);
            }
            boundingRectangle = r;
        }

        //takes additional force vector and returns net force
        public Vector2 calculateForces(Vector2 additionalForce)
        {
            // Gravity is subtracted from Y before the magnitude is taken. With no outside force
            // the vector is (0, -0.4905), which has length 0.4905.
            additionalForce.Y -= gravForce;
            float vectorLength = additionalForce.Length();
        
            // Only the sine part of the force turns the segment. At rotation pi/2 with that
            // gravity-only force, rotationalForce is -0.4905 and the pull factor is 0, so the
            // returned pull is (0, 0); at rotation 0 there is no turning force and the pull is (0,
            // -0.4905 * 0.35).
            rotationalForce = vectorLength*-(float)Math.Sin(rotation);
            Vector2 pullForce = new Vector2((float)Math.Sin(rotation), -(float)Math.Cos(rotation));
            float pullFactor = vectorLength*segmentPullFactor * (float)Math.Cos(rotation);
            pullForce.X *= pullFactor;
            pullForce.Y *= pullFactor;

            return pullForce;
        }

        public void updateRotation(GameTime gameTime)
        {
            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Acceleration = force * 0.25 * dt / 0.05, that is 5 * force * dt. It uses elapsed
            // game time, so the swing speed does not depend on frame rate.
            float rotationalAcceleration = rotationalForce * rotationalVelocityDamper * elapsedTime / mass;
            rotationalVelocity += rotationalAcceleration;
            // Caps the speed at 0.5 either way. For example, a force of -0.4905 over 1/60 s adds
            // -0.0409 per step, so the cap is reached after about 12 steps.
            if (Math.Abs(rotationalVelocity) > maxRotationalVelocity)
                rotationalVelocity = Math.Sign(rotationalVelocity) * maxRotationalVelocity;
            rotation += rotationalVelocity * elapsedTime;
        }

        public Vector2 getBasePointOfNextSegment(Vector2 currentBasePoint)
        {
            // Rotates the vector (0, length) by the rotation angle, then subtracts the rotated Y
            // from the current base point. At rotation 0 and a base point (x, y), the result is
            // (x, y - length).
            Vector2 newBasePoint = new Vector2(0, length);
            float newX, newY;
            newX = newBasePoint.X * (float)Math.Cos(rotation) - newBasePoint.Y * (float)Math.Sin(rotation);
            newY = newBasePoint.Y * (float)Math.Cos(rotation) + newBasePoint.X * (float)Math.Sin(rotation);
            newBasePoint.X = newX + currentBasePoint.X;
            newBasePoint.Y = currentBasePoint.Y - newY;
            return newBasePoint;
        }
    }
}
