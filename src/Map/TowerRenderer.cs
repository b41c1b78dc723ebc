using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WRRLibrary;
using Rapunzel_Demo.Map.RopeSimulator;
using Rapunzel_Demo.Map.TowerObjects;

namespace Rapunzel_Demo.Map
{
    /// <summary>
    /// This component will draw all of the tower's objects.  It will use world space.
    /// </summary>
    public class TowerRenderer : DrawableGameComponent
    {
        private const double smokeDelay = 1;  // seconds

        private Tower tower;
        private Texture2D groundTexture;
        private Texture2D towerTopTexture;
        private Texture2D leftSideTexture, rightSideTexture;
        private Game1 OurGame;
        private const int numColumns = 7;
        private const int srcTileWidth = 256;
        private const int srcTileHeight = 180;
        private const float srcVisibleHeight = 124f;
        /// <summary>
        /// One width per column, symmetric about the middle; the middle entry, 247, sets the
        /// horizontal tile stretch.
        /// </summary>
        private float[] srcVisibleWidths = { 200f, 225f, 242f, 247f, 242f, 225f, 200f };
       
        private CelAnimationManager[] cams;
        private Rectangle destRect;

        /// <summary>
        /// Left edge of each column relative to screen center; index matches the segment's first
        /// dimension.
        /// </summary>
        private int[] offsetFromMiddle = {-660, -482, -294,  -98,   98,  286,  464};
        
        private int nodeWidth, nodeHeight;
        private int totalWidth;
        private int xMiddle, yOffset;
        private double currentBottomOffset;
        private double lastBottomOffset;
        private double lastSmokeTime;

        public TowerRenderer(Game game, Tower m)
            : base(game)
        {
            tower = m;
            OurGame = ((Game1)game);
            cams = new CelAnimationManager[numColumns];
            destRect = new Rectangle();
            //Gets the content manager of each column
            for (int i = 0; i < numColumns; i++) {
                cams[i] = new CelAnimationManager(OurGame, @"Textures\Tower\Tiles\Column", false);
                game.Components.Add(cams[i]);
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            lastBottomOffset = 0;
            currentBottomOffset = 0;
            lastSmokeTime = 0;
            // Do any component initialization logic here that does not require the use of content.
        }

        protected override void LoadContent()
        {
        }

        // Load content is done this way so that all tower object content is loaded before it is used in the tower rendering. Usually load content is
        // loaded on the constructor.
        public void ContentLoad()
        {
            //Row objects are loaded as is.
            //Non-animated objects are loaded.
            foreach (TowerObject o in TowerObjectFactory.getInstance().getAllTowerObjects())
                o.LoadContent(Game, cams);
            //Loads the grounds and tower top content.
            groundTexture = Game.Content.Load<Texture2D>(@"Textures\Ground");
            towerTopTexture = Game.Content.Load<Texture2D>(@"Textures\TowerTop");
            leftSideTexture = Game.Content.Load<Texture2D>(@"Textures\Tower\Tiles\Sides\LeftSide");
            rightSideTexture = Game.Content.Load<Texture2D>(@"Textures\Tower\Tiles\Sides\RightSide");
        
        }

        public override void Update(GameTime gameTime)
        {
            TowerObject[,] segment;

            segment = tower.getVisibleSegment();

            //Retrieves the collision manager
            CollisionManager cm = OurGame.CollisionManager;
            //Removes the old list of collision objects
            cm.removeCollidableObjects(CollidableType.TowerObject);
            cm.removeCollidableObjects(CollidableType.PlatformObject);


            //Calculates to use for placement of new objects
            int offset = tower.getBottomOffsetInt() % nodeHeight;

            int x, y;
            //Places new collision objects for the current features of the tower
            for (int i = 0; i < segment.GetLength(0); i++) {
                x = xMiddle + offsetFromMiddle[i];
                for (int j = 0; j < segment.GetLength(1); j++) {
                    //j is the number of colmuns visible
                    
                    if (!segment[i, j].isObjectClimbable()) { //Cannonball collision updates should only happen with rope objects
                        y = yOffset - (j + 1) * nodeHeight + offset;

                        Rectangle collisionBox = new Rectangle(x, y, nodeWidth, nodeHeight);
                        Color[] collisionData = segment[i, j].getCollisionData();

                        // The new object is never stored; the constructor is assumed to register
                        // it with cm.
                        TowerCollisionClass collisionObject = new TowerCollisionClass(cm, collisionBox, ref collisionData);
                        //If the tower object is a tower top, set the tower collidable type to be a platform. This is so the player can walk and change gravity correctly.
                        if (segment[i, j].isPlatform())
                            collisionObject.CollidableType = CollidableType.PlatformObject;

                    }
                    
                }
            }

            //Updates the last and current bottom offsets for displacing the smoke particles
            lastBottomOffset = currentBottomOffset;
            currentBottomOffset = tower.getBottomOffset();

            //Displaces the smoke particles by the change in offset
            ((ParticleSystem)OurGame.smokePlume).DisplaceParticleSystem(0, (float)(currentBottomOffset - lastBottomOffset));

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            OurGame.SpriteBatch.Begin();
            TowerObject[,] segment;

            segment = tower.getVisibleSegment();

            //Calculates to use the offset when displacing the current segment
            int offset = tower.getBottomOffsetInt() % nodeHeight;

            //Stretches the destination rect so the visible part of a tile fills a node
            destRect.Height = (int)(srcTileHeight * (nodeHeight / srcVisibleHeight));
            destRect.Width = (int)(srcTileWidth * (nodeWidth / srcVisibleWidths[segment.GetLength(0)/2]));
            
            //Goes through and displaces all of the visible grid nodes
            for (int j = 0; j < segment.GetLength(1); j++) {
                //j is the number of columns currently drawn
                int y = yOffset - (j + 1) * nodeHeight + offset;
                // Columns are drawn from the outside in, pairing i with its mirror k, so the
                // middle column draws last and lies on top.
                for (int i = 0; i <= segment.GetLength(0) / 2; i++) {
                    //i is the amount of tiles in a row

                    //Left side is drawn first
                    int x = xMiddle + offsetFromMiddle[i];
                    destRect.X = x;
                    destRect.Y = y;

                    segment[i, j].Draw(gameTime, OurGame.SpriteBatch, destRect, cams[i], i);

                    // Burning windows give off smoke
                    if (segment[i, j].isBurningWindow() && lastSmokeTime + smokeDelay < gameTime.TotalGameTime.TotalSeconds)
                        ((ParticleSystem)OurGame.smokePlume).AddParticles(new Vector2(destRect.X + destRect.Width / 2, destRect.Y + destRect.Height / 2));

                    //Then rightside is drawn
                    if (i != segment.GetLength(0) / 2) //Skips the middle colmune object
                    {
                        int k = segment.GetLength(0) - 1 - i;
                        x = xMiddle + offsetFromMiddle[k];
                        destRect.X = x;

                        segment[k, j].Draw(gameTime, OurGame.SpriteBatch, destRect, cams[k], k);

                        // Burning windows give off smoke
                        if (segment[k, j].isBurningWindow() && lastSmokeTime + smokeDelay < gameTime.TotalGameTime.TotalSeconds)
                            ((ParticleSystem)OurGame.smokePlume).AddParticles(new Vector2(destRect.X + destRect.Width / 2, destRect.Y + destRect.Height / 2));

                   }

                    // The side walls are drawn once per row, reusing that row's Y and stretched
                    // size.
                    if (i == 0) {
                        destRect.X = xMiddle - (820 + 2); //Weird offset code go! Causes them to stretch into the screen
                        OurGame.SpriteBatch.Draw(leftSideTexture, destRect, Color.White);

                        destRect.X = xMiddle + 626; //WEIRD OFFSET IS WEIRD! causes them to move out
                        OurGame.SpriteBatch.Draw(rightSideTexture, destRect, Color.White);
                    }
                }
            }
            // The ground slides down as the view rises and is gone once the bottom offset reaches
            // 300.
            if(tower.getBottomOffset() < 300) OurGame.SpriteBatch.Draw(groundTexture, new Rectangle(0, OurGame.camera.GetHeight() - (300 - (int)tower.getBottomOffset()), OurGame.camera.GetWidth(), 440), Color.White);


            // The top graphic is drawn once the highest row enters the view.
            if ((tower.getTotalHeight() - 1) * nodeHeight < tower.getBottomOffsetInt() + tower.getViewHeight()) {
                int newTowerStartPositionY = OurGame.camera.GetHeight() - (tower.getTotalHeight() * nodeHeight + 1075 - tower.getBottomOffsetInt());
                int newTowerStartPositionX = xMiddle - 464 - 404;
                OurGame.SpriteBatch.Draw(towerTopTexture, new Rectangle(newTowerStartPositionX, newTowerStartPositionY, 1745, 1080), Color.White);
            }

            OurGame.SpriteBatch.End();

            //Draws all of the visible rope objects
            List<RopeSimulator.RopeSimulator> ropeObjects = tower.getVisibleRopeSimObjects();
            foreach (RopeSimulator.RopeSimulator o in ropeObjects) {
                    o.Draw(gameTime, OurGame.SpriteBatch);
            }

            if (lastSmokeTime + smokeDelay < gameTime.TotalGameTime.TotalSeconds)
                lastSmokeTime = gameTime.TotalGameTime.TotalSeconds;

            base.Draw(gameTime);
        }

        //Setup data values that need to be changed when the screen resolution changes.
        public void setupRenderData() {
            nodeWidth = tower.getNodeWidth();
            nodeHeight = tower.getNodeHeight();
            totalWidth = tower.getWorldTowerWidth(); //unused
            // Call again after a resolution change; Update and Draw read these cached sizes.
            xMiddle = OurGame.camera.GetWidth() / 2;
            yOffset = OurGame.camera.GetHeight();
        }


    }
}
