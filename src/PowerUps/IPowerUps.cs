/*
 * Contract for a collectible power-up: a position and an active flag, content loading and drawing,
 * a hook for when a player collides with it, and Use taking that player.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.ActionFramework;

namespace Rapunzel_Demo.PowerUps
{
    public interface IPowerUps
    {
        Vector2 Position
        {
            get;
            set;
        }

        bool Active
        {
            get;
            set;
        }

        void LoadContent();
        
        void onPlayerCollision(Player player);
        
        void Draw(GameTime gameTime, SpriteBatch spriteBatch);

        void Use(Player player);

        String ToString();
    }
}
