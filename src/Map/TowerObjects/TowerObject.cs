using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WRRLibrary;

namespace Rapunzel_Demo.Map.TowerObjects
{
	public class TowerObject
	{
		private string[] animationKeys;
		private bool climbable;
		private bool animated;
		private int objectIndex;
		// used for object collision, used as a storage after it is obtain from the "CollisionTexture"
		private Color[] collisionData = null;
		// This is the array of collision textures, indexed by objectIndex + 1.
		private String[] collisionTextures = {"TileCollision",			//Not used, the lookup index is offset by one
												"WindowCollision",		//Non-Burning Broken Window
												"TileCollision",		//Tall Broken Window
												"TileCollision",		//Barrier
												"TileCollision",		//X Tile
												"TileCollision",		//Planks
												"TileCollision",		//Books
												"PlatformCollision",		//Platform/Tile
												"SpikeCollision",		//Spikes Down
												"SpikeCollision",		//Spikes Up
												"WindowCollision",		//Burning Thatch
												"WindowCollision",		//Broken Thatch
												"TileCollision",		//Vine
												"TileCollision",		//Chain
												"TileCollision",		//Silver Trim
												"TileCollision",		//Silver Cage
												"TileCollision",		//Pole
												"TileCollision",		//Ladder
												"TileCollision",		//Hair
												"TileCollision",		//Purple Diamond
												"WindowCollision",		//Table
												"WindowCollision"};	//Beehive
		//holds each objects weight
		private float[] weights;

		/// <summary>
		/// Constructor will set up the length and objectIndex of the TowerObject, but we need to load the content before we can use it
		/// Keep copies due to needing to know types.
		/// </summary>
		/// <param name="objectIndex"></param>
		/// <param name="climbable"></param>
		/// <param name="animated"></param>
		public TowerObject(int objectIndex, bool climbable, bool animated)
		{
			this.objectIndex = objectIndex;
			this.animated = animated;
			this.climbable = climbable;
			// One animation key per column, filled by LoadContent for columns 1 to 7; Draw with
			// column 0 to 6 indexes this directly.
			animationKeys = new String[7];
			weights = new float[8];
		}

		/// <summary>
		/// Checks if the current TowerObject is climbable or not
		/// </summary>
		/// <returns>True if the TowerObject is climbable, false otherwise</returns>
		public bool isObjectClimbable()
		{
			return climbable;
		}

		/// <summary>
		/// Checks if the current TowerObject is a platform..used in case the type is Tile but you want it to act like a platform
		/// </summary>
		/// <returns>True if the object is a Platform, false otherwise</returns>
		public bool isPlatform()
		{
			// Only object index 6 counts as a platform, whatever its climbable flag says.
			return objectIndex == 6;
		}

		/// <summary>
		/// Determines if the object is burning or not.
		/// </summary>
		/// <returns>True if it is a burning window, false otherwise</returns>
		public bool isBurningWindow()
		{
			// The animated flag doubles as the burning test, so any object built as animated
			// reports itself as burning.
			return animated;
		}

		/// <summary>
		/// This method is just the call to the CelAnimationManagers Draw method for animated objects
		/// </summary>
		/// <param name="gameTime">Needs the gameTime from the update method</param>
		/// <param name="spriteBatch">Needs the spriteBatch to write it to</param>
		/// <param name="destRect">The destination rectangle that the object should be drawn at</param>
		/// <param name="cam">The CelAnimationManager that the object belongs to</param>
		/// <param name="column">The column whos object will need to be drawn from</param>
		public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Rectangle destRect, CelAnimationManager cam, int column)
		{
			// Column must be 0 to 6 and LoadContent must have run first, or the key is null or out
			// of range.
			cam.Draw(gameTime, animationKeys[column], spriteBatch, ref destRect);
		}

		/// <summary>
		/// Allows the access to the collision data
		/// </summary>
		/// <returns>Color[] holding the collision data of the current object</returns>
		public Color[] getCollisionData()
		{
			return collisionData;
		}

		/// <summary>
		/// Loads the animation onto the CelAnimationManager
		/// </summary>
		/// <param name="cams">The reference to whos animationmanager should be given information from</param>
		public void LoadContent(Game game, CelAnimationManager[] cams)
		{

			// The three start indices split objectIndex into non-climbable, climbable and
			// hair-opening ranges; they must be ascending for the key naming below to work.
			int climbableIndexStart = TowerObjectFactory.getInstance().getClimbableIndexStart();
			int hairIndexStart = TowerObjectFactory.getInstance().getHairIndexStart();
			int animatedNonClimbableIndexStart = TowerObjectFactory.getInstance().getAnimatedNonClimbableIndexStart();
			String animationKey = "";
			CelCount cnt;
			//Each column loads its texture from its own numbered directory
			for (int currentObjectColumn = 1; currentObjectColumn <= 7; currentObjectColumn++)
			{
				//this will create the directory name for each column
				String directory = currentObjectColumn.ToString() + "\\";

			//NOW LOAD THE CONTENT
					if (objectIndex < climbableIndexStart)// check non climbable
						animationKey = "NonClimbable(" + (objectIndex + 1) + ")";
				else
					if (objectIndex < hairIndexStart)//check climbable
						animationKey = "Climbable(" + (objectIndex - climbableIndexStart + 1) + ")";
				else//its hair opening
						animationKey = "HairOpening(" + (objectIndex - hairIndexStart + 1) + ")";
				//add the key to the array
				animationKeys[currentObjectColumn - 1] = animationKey;
				// CelCount is a struct, so both fields are set on every pass before use; animated
				// objects use a 7 by 5 sheet, others a single cel.
				cnt.NumberOfColumns = 1;
				cnt.NumberOfRows = 1;
				if (animated)
				{
					cnt.NumberOfColumns = 7;
					cnt.NumberOfRows = 5;
				}

				// The key doubles as the asset name inside the numbered column directory, e.g.
				// column 3 loads "3\NonClimbable(2)" for objectIndex 1.
				cams[currentObjectColumn - 1].AddAnimation(animationKey, directory + animationKey, cnt, 30);
			}

			//It also loads the appropriate collision texture once and keeps its color data
			if (collisionData == null)
			{
				//then set up the collision texture, but it only needs to render one column for the core content
				CelAnimationManager tempManager = new CelAnimationManager(cams[0].Game, "Textures\\Tower\\Tiles\\Collision");
				// The collision sheet is a single cel.
				cnt.NumberOfColumns = 1;
				cnt.NumberOfRows = 1;
				Rectangle colRect = new Rectangle(0, 0, 200, 98);
				// collisionTextures is looked up at objectIndex + 1, so objectIndex must stay
				// below the array length minus one.
				tempManager.AddAnimation("Collision", collisionTextures[objectIndex + 1], cnt, 1);
				//we will throw away the tempManager after collisiondata is obtained
				collisionData = new Color[colRect.Width * colRect.Height / CollisionManager.CollisionSamples];
				// The buffer holds a fifth of the 200 by 98 rectangle, 19600 / 5 = 3920 colors; a
				// change to the rectangle changes the buffer size with it.
				tempManager.getAnimationColorData("Collision", ref colRect, ref collisionData);
				
			}
			
		}
	}
}
