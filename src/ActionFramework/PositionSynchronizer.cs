using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;

namespace Rapunzel_Demo.ActionFramework {
    /// <summary>
    /// Plays a path of positions read from a text file over a fixed time, returned relative to the
    /// first point so the caller adds its own origin.
    /// </summary>
    internal class PositionSynchronizer {
        private List<Vector2> positions;
        private double totalTime;
        private double currentCycleStartTime;
        private int numPositions;
        private Vector2 resultVec;
        private Vector2 firstPos;

        public PositionSynchronizer(string filename, double movementTime) {
            positions = new List<Vector2>();
            totalTime = movementTime;
            resultVec = new Vector2();

            loadFile(filename);
        }

        /// <summary>
        /// Each line must be "x, y" with a point as the decimal separator, whatever the locale; a
        /// line without a comma or with an unparsable number throws (the file is closed all the
        /// same), and an empty file throws when reading the first position.
        /// </summary>
        private void loadFile(string filename) {
            using (StreamReader reader = File.OpenText(filename)) {
                string line = reader.ReadLine();
                while (line != null) {
                    string[] rawX_Y = line.Split(new char[] {','});
                    rawX_Y[0] = rawX_Y[0].Trim();
                    rawX_Y[1] = rawX_Y[1].Trim();
                    float x = float.Parse(rawX_Y[0], CultureInfo.InvariantCulture);
                    float y = float.Parse(rawX_Y[1], CultureInfo.InvariantCulture);
                    positions.Add(new Vector2(x, y));
                    line = reader.ReadLine();
                }
            }

            // Cached once here because getCurrentPosition divides by it every frame.
            numPositions = positions.Count;

            firstPos = positions[0];
        }

        public Vector2 getCurrentPosition(GameTime gameTime) {
            // Time is measured from the last restart call; before any restart the start time is
            // zero, so the clock runs from the start of the game.
            double currentTime = gameTime.TotalGameTime.TotalSeconds - currentCycleStartTime;

            // Past the end the last point is held, shifted by the first point like the
            // interpolated results below.
            if (currentTime > totalTime) return positions[numPositions - 1] - firstPos;

            // Example: 0.5 s over 5 points gives 0.1 s per point, so at 0.25 s posIndex is 2 and
            // the fraction is 0.5.
            double timeIncrement = totalTime / numPositions;

            // At the very end (or where rounding reaches the count) the last point is used.
            int posIndex = Math.Min((int) (currentTime / timeIncrement), numPositions - 1);
            Vector2 v0, v1;
            v0 = positions[posIndex];
            v1 = positions[posIndex];
            // On the last point there is no next one, so the position stays fixed until the time
            // runs out.
            if (posIndex < numPositions - 1) v1 = positions[posIndex + 1];

            double timeFraction = (currentTime - posIndex * timeIncrement) / timeIncrement;
            resultVec.X = (float)(v0.X + timeFraction * (v1.X - v0.X));
            resultVec.Y = (float)(v0.Y + timeFraction * (v1.Y - v0.Y));
            resultVec.X -= firstPos.X;
            resultVec.Y -= firstPos.Y;
            return resultVec;
        }

        public void restart(GameTime gameTime) {
            currentCycleStartTime = gameTime.TotalGameTime.TotalSeconds;
        }
    }
}
