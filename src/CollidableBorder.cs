/*
 * Declares the shared collision vocabulary: bit-flag kinds of collidable object, bit-flag layers
 * an object collides on, and the contract each collidable exposes. It also declares a small record
 * that pairs a vertical distance with an action Type.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Rapunzel_Demo
{
    public struct AIMoveAction
    {
        public int vertDistance;
        public Type action;
    }

    [Flags]
    public enum CollidableType
    {
        Player = 1,
        PowerUp = 2,
        Projectile = 4,
        TowerObject = 8,
        PlatformObject = 16,
        RopeObject = 32
    }

    /// <summary>
    /// Values are powers of two, with None as 0, so layers combine with | and are tested with
    /// &amp;.
    /// </summary>
    [Flags]
    public enum CollidableLevel
    {
        None = 0,
        All = 1,
        Tower = 2,
        Ropes = 4,
        Midair = 8
    }

    public interface ICollidable
    {
        #region Properties
        CollidableType CollidableType { get; set; }

        bool CollisionEnabled { get; set; }

        Rectangle BoundingRectangle { get; set; }

        Color[] TextureData { get; set; }
        #endregion

        #region Methods
        void onCollision(ICollidable collidedWith, Color myColor, Color otherColor);
        bool onCheckCollision(ICollidable collidedWith, Color myColor, Color otherColor);
        CollidableLevel CollisionLevel { get; }
        #endregion
    }
}
