/*
 * Finds pixel-level overlaps between registered collidable objects and reports them to the objects
 * involved. Objects join through registerCollidableObject and leave through the remove methods,
 * and the shared collisionList is the only state that every pass reads. Every eighth Update walks
 * each enabled object and runs CheckCollisions against all the others with the Player, PowerUp and
 * Projectile mask, calling onCollision on hits. Other callers can run CheckCollisions themselves
 * without performCollisions, which asks onCheckCollision instead. The two Draw methods paint the
 * same list's bounding rectangles or sampled texture data for inspection, using the SpriteBatch
 * taken from the game services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Utilities = Rapunzel_Demo.Utilities.Utilities;
using WRRLibrary;
using Rapunzel_Demo.input;
using Rapunzel_Demo.PowerUps;
using Microsoft.Xna.Framework.GamerServices;
using Rapunzel_Demo.Utilities;

namespace Rapunzel_Demo
{
    /// <summary>
    /// Collision Manager
    /// </summary>
    public class CollisionManager : GameComponent
    {
        /// <summary>
        /// Checking every five pixels if there is a collision
        /// </summary>
        public const int CollisionSamples = 5;
        /// <summary>
        /// Registered objects, kept free of duplicates by registerCollidableObject; every pass
        /// walks it by index.
        /// </summary>
        private List<ICollidable> collisionList;
        /// <summary>
        /// Type mask for the periodic pass. It is only set in Initialize, so Update depends on
        /// Initialize having run.
        /// </summary>
        private CollidableType updateCheck;
        
        /// <summary>
        /// c-tor
        /// </summary>
        /// <param name="game"></param>
        public CollisionManager(Game game) : base(game)
        {
            collisionList = new List<ICollidable>();
		}
        
        public override void Initialize()
        {
            updateCheck = CollidableType.Player | CollidableType.PowerUp | CollidableType.Projectile;
            base.Initialize();
        }
    
        /// <summary>
        /// Frame counter that throttles Update: it cycles 1 to 7 and then 0, so the pass runs on
        /// the 8th, 16th and later calls, and every other call returns early.
        /// </summary>
        int Counter = 0;
        public override void Update(GameTime gameTime)
        {
            Counter++;
            Counter %= 8;
            if (Counter != 0)
                return;

            // Each enabled object is tested as the active side, so a pair A and B can be reported
            // to A and then again to B in the same pass.
            for (int i = 0; i < collisionList.Count; i++)
            {
                ICollidable ico = collisionList[i];
                if (!ico.CollisionEnabled)
                    continue;

                CheckCollisions(ico, updateCheck, CollidableLevel.None, true);
            }
            base.Update(gameTime);
        }
        
        /// <summary>
        /// Tests collisionObject against every other registered object and returns true if any pair
        /// has a sample where both alphas are nonzero. With performCollisions, the first such
        /// sample for each pair goes to onCollision. Otherwise each overlapping sample is offered
        /// to onCheckCollision until one returns true. The scan over the other objects never stops
        /// early, so hit reports whether any pair matched.
        /// </summary>
        public bool CheckCollisions(ICollidable collisionObject, CollidableType checkWith, CollidableLevel checkLevel, bool performCollisions = false)
        {
            bool hit = false;
            for (int hitIndx = 0; hitIndx < collisionList.Count; hitIndx++)
            {
                ICollidable hitObject = collisionList[hitIndx];
                if(hitObject == collisionObject)
                    continue;

                // Only pairs in which at least one side is a Player are tested, so two non-player
                // objects never collide here.
                if(collisionObject.CollidableType != CollidableType.Player && hitObject.CollidableType != CollidableType.Player)
                    continue;

                if(!hitObject.CollisionEnabled)
                    continue;
                
                // Check if we have to check this collidabletype
                if((checkWith & hitObject.CollidableType) != hitObject.CollidableType)
                    continue;

                // Check if we have to check this collisionlevel
                if (collisionObject.CollisionLevel != CollidableLevel.All && hitObject.CollisionLevel != CollidableLevel.All)
                    if (checkLevel == CollidableLevel.None)
                    {
                        // With no explicit level given, a pair is tested only when both sides are
                        // on the same level, unless either one is on All, which the outer
                        // condition lets through.
                        if(collisionObject.CollisionLevel != hitObject.CollisionLevel)
                            continue;
                    }
                    else if ((checkLevel & CollidableLevel.All) != CollidableLevel.All && (checkLevel & hitObject.CollisionLevel) != hitObject.CollisionLevel)
                        continue;

                // These four values form the intersection of the two bounding rectangles. When the
                // rectangles do not overlap, Top >= Bottom or Left >= Right, and the sampling
                // loops do not run. Example: A at (0,0,20,20) and B at (10,5,20,20) give Top 5,
                // Bottom 20, Left 10 and Right 20, so samples are taken at y 5, 10, 15 and x 10,
                // 15, six in all.
                int Top = Math.Max(collisionObject.BoundingRectangle.Top, hitObject.BoundingRectangle.Top);
                int Bottom = Math.Min(collisionObject.BoundingRectangle.Bottom, hitObject.BoundingRectangle.Bottom);
                int Left = Math.Max(collisionObject.BoundingRectangle.Left, hitObject.BoundingRectangle.Left);
                int Right = Math.Min(collisionObject.BoundingRectangle.Right, hitObject.BoundingRectangle.Right);

                #region Collision checking
                // Set on the first hit so that the row loop ends together with the inner break; it
                // starts false again for each hit object.
                bool stop = false;
                for (int y = Top; y < Bottom && !stop; y += CollisionSamples)
                    for (int x = Left; x < Right; x += CollisionSamples)
                    {
                        // Black has full alpha, so an object with no TextureData counts as solid
                        // across its whole rectangle.
                        Color hitColor1 = Color.Black;
                        Color hitColor2 = Color.Black;
                        // Index of the sample in each object's TextureData, measured from that
                        // object's own top-left corner and divided by the sampling step.
                        int index1 = (x - collisionObject.BoundingRectangle.Left) / CollisionSamples + (y - collisionObject.BoundingRectangle.Top) / CollisionSamples * collisionObject.BoundingRectangle.Width;
                        int index2 = (x - hitObject.BoundingRectangle.Left) / CollisionSamples + (y - hitObject.BoundingRectangle.Top) / CollisionSamples * hitObject.BoundingRectangle.Width;

                        if (collisionObject.TextureData != null)
                            hitColor1 = collisionObject.TextureData[index1];
                        if(hitObject.TextureData != null)
                            hitColor2 = hitObject.TextureData[index2];                        
                        
                        // A hit needs both samples to be non-transparent.
                        if (hitColor1.A != 0 && hitColor2.A != 0)
                        {
                            if (performCollisions)
                            {
                                hit = true;
                                collisionObject.onCollision(hitObject, hitColor1, hitColor2);
                            }
                            else
                                // An earlier pair's hit still stands when this one is no hit.
                                hit = collisionObject.onCheckCollision(hitObject, hitColor1, hitColor2) || hit;

                            // After a hit, no further samples of this pair are examined.
                            if (hit)
                            {
                                stop = true;
                                break;
                            }
                        }
                    }
                #endregion
            }
            return hit;
        }
        
        public void DrawBoundingBoxes()
        {
            // Uses the SpriteBatch registered in the game services, so that service must exist
            // before this is called.
            SpriteBatch _spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));


            // A 1x1 white texture is stretched over each rectangle and tinted translucent blue; it
            // is created and disposed on every call.
            Texture2D pixel = new Texture2D(Game.GraphicsDevice, 1, 1);
            pixel.SetData(new Color[] { Color.White });
            Rectangle[] temp = new Rectangle[1];
            for (int i = 0; i < collisionList.Count; i++)
            {
                ICollidable ico = collisionList[i];
                if (!ico.CollisionEnabled)
                    continue;

                temp[0] = ico.BoundingRectangle;
                // Each box gets its own Begin/End pair.
                _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
                _spriteBatch.Draw(pixel, temp[0], new Color(20,20,150,100));
                _spriteBatch.End();
            };
            pixel.Dispose();
        }
        
        /// <summary>
        /// Expands each enabled object's TextureData into a texture the size of its bounding
        /// rectangle and draws it over that rectangle.
        /// </summary>
        public void DrawCollisionTextures()
        {
            SpriteBatch _spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));

            Rectangle[] temp = new Rectangle[1];
            for (int i = 0; i < collisionList.Count; i++)
            {
                ICollidable ico = collisionList[i];
                if (!ico.CollisionEnabled)
                    continue;

                temp[0] = ico.BoundingRectangle;
                Texture2D tex = new Texture2D(Game.GraphicsDevice, temp[0].Width, temp[0].Height);
                Color[] final = new Color[temp[0].Width * temp[0].Height];

                // Objects without texture data draw nothing, although a texture is still created
                // and disposed for them.
                if (ico.TextureData != null)
                {
                    for (int quadY = 0; quadY < temp[0].Height; quadY++)
                    {
                        for (int quadX = 0; quadX < temp[0].Width; quadX++)
                        {
                            // Dividing both coordinates by CollisionSamples repeats one stored
                            // sample across a 5x5 block; for example, pixels 0 to 4 in x and y all
                            // read the sample at offset 0.
                            final[quadX + quadY * temp[0].Width] = ico.TextureData[(quadX / CollisionSamples) + (quadY / CollisionSamples) * temp[0].Width];
                        }
                    }
                    tex.SetData(final);

                    _spriteBatch.Begin();
                    _spriteBatch.Draw(tex, temp[0], Color.White);
                    _spriteBatch.End();
                }
                tex.Dispose();
            }
        }

        public void registerCollidableObject(ICollidable collidableObject)
        {
            // Registering the same object twice has no effect.
            if (!collisionList.Contains(collidableObject))
            {
                collisionList.Add(collidableObject);
            }
        }

        public void removeCollidableObject(ICollidable collidableObject)
        {
            // Removing an object that is not in the list does nothing.
            collisionList.Remove(collidableObject);
        }

        public void removeCollidableObjects(CollidableType t)
        {
            for (int i = 0; i < collisionList.Count; i++)
            {
                ICollidable ico = collisionList[i];
                if (ico.CollidableType == t)
                {
                    removeCollidableObject(ico);
                    // List.Remove shifts later entries down one place, so the index steps back to
                    // examine the entry that moved into slot i.
                    i--;
                }
            }
        }
        
    }
}
