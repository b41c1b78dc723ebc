/*
 * Base class for the knight's actions that the action stack runs. Each action keeps the player,
 * the tower and the game's collision manager, and builds a collision mask for one texture once. It
 * places the knight's draw rectangle from the player's world position and answers the stack's
 * questions about timing and interruption. LoadContent must run before CollisionData returns
 * anything, because masks are stored there in a static dictionary keyed by a hash of the player's
 * collision path plus the texture name. Subclasses supply canInterrupt and isActionValid and may
 * override the other members.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Rapunzel_Demo.ActionFramework.KnightActions.ClimbingActions;
using Rapunzel_Demo.Map;
using WRRLibrary;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Rapunzel_Demo.ActionFramework.KnightActions {
    abstract internal class AbstractKnightAction : CharacterAction {
        protected Player player;
        protected Tower tower;
        protected CelAnimationManager cam;
        /// <summary>
        /// Static, so a mask built by one action is reused by every other action whose key matches;
        /// it is created lazily in the constructor.
        /// </summary>
        protected static Dictionary<int, Color[]> collisionDataList;
        protected string[] collisionTextures = {
                                                   "CollisionDefault",
                                                   "CollisionAttackLeft",
                                                   "CollisionAttackRight"
                                               };

        /// <summary>
        /// Picks the entry of collisionTextures used for the mask; 0 (the default texture) unless a
        /// subclass changes it.
        /// </summary>
        protected int collisionTextureIndex;
        protected int collisionDataID;
        protected CollisionManager collisionManager;
        protected GenericActionCommands actionCommands;
        protected Rectangle defaultKnightRect;
        protected Rectangle boundingBox;
        protected CollidableLevel collisionLevel;
        /// <summary>
        /// Game time in seconds when the action was queued; hasExpired measures from it.
        /// </summary>
        protected double startPendingTime;
        /// <summary>
        /// Seconds since activate reset it; subclasses advance it in Update.
        /// </summary>
        protected double elapsedTime;

        protected AbstractKnightAction(Player p, Tower m) {
            player = p;
            tower = m;
            actionCommands = GenericActionCommands.None;
            defaultKnightRect = new Rectangle(0, 0,
                                              player.PlayerWidth,
                                              player.PlayerHeight);
            // Region of the knight sprite, in texture pixels, that the collision mask covers.
            boundingBox = new Rectangle(100, 45, 140, 200);

            // Only the first action creates the dictionary; later ones keep the masks already
            // loaded.
            if (collisionDataList == null) {
                collisionDataList = new Dictionary<int, Color[]>();
            }
            collisionTextureIndex = 0;
            collisionLevel = CollidableLevel.Tower;
            // The tower's Game must be a Game1, or this cast throws.
            collisionManager = ((Game1) m.Game).CollisionManager;
        }

        public Rectangle DefaultKnightRect {
            get { return defaultKnightRect; }
        }

        public Rectangle BoundingBox {
            get { return boundingBox; }
        }

        public Color[] CollisionData {
            get {
                // Null until LoadContent has stored a mask under this action's key.
                if (collisionDataList.ContainsKey(collisionDataID)) {
                    return collisionDataList[collisionDataID];
                } else return null;
            }
        }

        public CollidableLevel CollisionLevel {
            get { return collisionLevel; }
        }

        protected void SetCollisionID() {
            // The key hashes path plus texture name, so actions using the same texture share one
            // mask.
            collisionDataID = (player.CollisionPath + collisionTextures[collisionTextureIndex]).GetHashCode();
        }

        /// <summary>
        /// Keeps the animation manager for drawing, then builds the mask only when no action has
        /// built it for this key yet. The collision texture is read through a temporary one-cell
        /// animation manager, and pixels inside boundingBox are sampled every
        /// CollisionManager.CollisionSamples pixels in both directions.
        /// </summary>
        virtual public void LoadContent(CelAnimationManager cam) {
            this.cam = cam;

            SetCollisionID();
            if (collisionDataList.ContainsKey(collisionDataID)) {
                return;
            }

            CelAnimationManager tempCAM = new CelAnimationManager(cam.Game, player.CollisionPath);
            CelCount count;
            count.NumberOfColumns = 1;
            count.NumberOfRows = 1;
            tempCAM.AddAnimation("Collision", collisionTextures[collisionTextureIndex], count, 1);

            /* divide by 5 because during collision detection we only use every 5th pixel. */
            Color[] unscaledColorData =
                new Color[(defaultKnightRect.Width*defaultKnightRect.Height)/CollisionManager.CollisionSamples];
            Color[] scaledColorData = new Color[(boundingBox.Width*boundingBox.Height)/CollisionManager.CollisionSamples];
            tempCAM.getAnimationColorData("Collision", ref defaultKnightRect, ref unscaledColorData);

            int i = 0;
            // Steps through rows and columns CollisionSamples apart; with a step of 5, for
            // example, the 140 by 200 box yields 28 by 40 samples.
            for (int startRow = boundingBox.Top;
                 startRow < boundingBox.Bottom;
                 startRow += CollisionManager.CollisionSamples) {
                for (int startCol = boundingBox.Left;
                     startCol < boundingBox.Right;
                     startCol += CollisionManager.CollisionSamples) {
                    int arrayIndex = (startCol - boundingBox.Left)/CollisionManager.CollisionSamples +
                                     (startRow - boundingBox.Top)/CollisionManager.CollisionSamples*boundingBox.Width;
                    scaledColorData[arrayIndex] =
                        unscaledColorData[startCol/CollisionManager.CollisionSamples +
                                          startRow/CollisionManager.CollisionSamples*defaultKnightRect.Width];
                    i++;
                }
            }
            // The early return above keeps a second Add for the same key, which would throw, from
            // happening.
            collisionDataList.Add(collisionDataID, scaledColorData);
        }


        virtual public void Update(GameTime gameTime) { }

        /// <summary>
        /// Centres the draw rectangle on the player, with the tower centred in the viewport and
        /// world Y flipped into screen Y after removing the tower's bottom offset. For example, a
        /// viewport 800 wide, a tower 600 wide and Pos.X 100 give x = 100 + 100 = 200. Subclasses
        /// call this before drawing with defaultKnightRect.
        /// </summary>
        virtual public void Draw(GameTime gameTime, SpriteBatch spriteBatch, int viewportWidth, int viewportHeight) {
            int knightWidth = player.PlayerWidth/2;
            int knightHeight = player.PlayerHeight/2;

            int x = (viewportWidth - tower.getWorldTowerWidth())/2 + (int) player.Pos.X;
            int y = (int) (viewportHeight - (player.Pos.Y - tower.getBottomOffset()));

            defaultKnightRect.X = x - knightWidth;
            defaultKnightRect.Y = y - knightHeight;
        }

        virtual public void startPending(GameTime gameTime) {
            startPendingTime = gameTime.TotalGameTime.TotalSeconds;
        }

        virtual public void activate(GameTime gameTime) {
            // Logs the action's name each time it becomes current, then restarts its timer.
            System.Console.Out.WriteLine(ToString());
            elapsedTime = 0;
        }

        virtual public bool hasExpired(GameTime gameTime) {
            // For example, an action queued at 10.0 s is still accepted at 10.2 s and dropped
            // after that.
            return startPendingTime + 0.2 < gameTime.TotalGameTime.TotalSeconds;
        }

        /// <summary>
        /// By default an action is not dynamic, so the performer never asks it to handle commands.
        /// </summary>
        virtual public bool isDynamic() {
            return false;
        }

        virtual public bool canHandleCommand(GameTime gameTime, GenericActionCommands commandFlags) {
            return false;
        }

        /// <summary>
        /// By default a pending action must get past the current action's canInterrupt.
        /// </summary>
        virtual public bool isUnavoidable() {
            return false;
        }

        /// <summary>
        /// These flags go to the current action's canInterrupt while this action is pending; they
        /// are None unless a subclass sets them.
        /// </summary>
        virtual public GenericActionCommands getActionCommandFlags() {
            return actionCommands;
        }

        abstract public bool canInterrupt(GameTime gameTime, GenericActionCommands commandFlags);
        abstract public bool isActionValid();
    }
}
