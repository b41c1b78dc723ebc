using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;

namespace Rapunzel_Demo.ActionFramework
{
    /// <summary>
    /// Single-bit values, so a command mask can carry several directions plus attacks at once.
    /// </summary>
    [Flags]
    public enum GenericActionCommands
    {
        None = 0,
        MoveLeft = 1,
        MoveRight = 2,
        MoveUp = 4,
        MoveDown = 8,
        MoveUpLeft = 16,
        MoveUpRight = 32,
        MoveDownLeft = 64,
        MoveDownRight = 128,
        Jump = 256,
        AttackRight = 512,
        AttackLeft = 1024,
        //only use it for collision
        AllMove = 255
    }

    //Interface to play an animation, as well as control its behaviour. 
    public interface CharacterAction
    {
        /// <summary>
        /// One animation-driven behaviour of a knight. The player switches between actions through
        /// canInterrupt and canHandleCommand, and an action can finish by itself through
        /// hasExpired.
        /// </summary>
        void startPending(GameTime gameTime);

        void activate(GameTime gameTime);

        void LoadContent(CelAnimationManager cam);

        void Update(GameTime gameTime);

        void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight);

        //Function to check whether or not the player can use another action, if the command given belongs to the new action, then only stop the current action.
        bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags);

        GenericActionCommands getActionCommandFlags();

        bool hasExpired(GameTime gameTime);
         
        bool isActionValid();

        bool isDynamic();

        bool canHandleCommand(GameTime gameTime, GenericActionCommands commandFlags);

        bool isUnavoidable();

        CollidableLevel CollisionLevel { get; }

    }
}
