/*
 * Converts between world coordinates, where Y grows upward from the tower's bottom offset, and
 * screen coordinates, where the tower is centred horizontally in the viewport. initializeUtilities
 * must run first to set the tower and the viewport size.
 */
using Microsoft.Xna.Framework;
using Rapunzel_Demo.Map;

namespace Rapunzel_Demo.Utilities
{
	public class Utilities
	{

        static private Vector2 resultVec;
        static private Tower tower;
        static private int viewportWidth, viewportHeight;
		
		public Utilities()
		{
		}

        public static void initializeUtilities(Tower m, int viewWidth, int viewHeight)
        {
            resultVec = new Vector2();
            tower = m;
            viewportWidth = viewWidth;
            viewportHeight = viewHeight;
        }

        public static Vector2 convertToScreenCoordinates(Vector2 position)
        {
            int halfNodeWidth = tower.getNodeWidth() / 2;

            // With a 1280x720 viewport, an 800-wide tower and bottom offset 0, world (100, 50)
            // becomes screen (340, 670), and convertToWorldCoordinates maps it back.
            int newx = (viewportWidth - tower.getWorldTowerWidth()) / 2 + (int)position.X;
            int newy = (int)(viewportHeight - (position.Y - tower.getBottomOffset()));

            // Both methods write the one static resultVec, but Vector2 is a struct, so each caller
            // gets its own copy.
            resultVec.X = newx;
            resultVec.Y = newy;

            return resultVec;
        }

        public static Vector2 convertToWorldCoordinates(Vector2 position)
        {
            int halfNodeWidth = tower.getNodeWidth() / 2;

            float newx = (int)position.X - ((viewportWidth - tower.getWorldTowerWidth())/2);
            float newy = (int)(viewportHeight + tower.getBottomOffset() - position.Y);

            resultVec.X = newx;
            resultVec.Y = newy;

            return resultVec;
        }
	}
}
