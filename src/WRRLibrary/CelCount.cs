namespace WRRLibrary
{
    /// <summary>
    /// How many cels a sprite sheet holds across and down.
    /// </summary>
    public struct CelCount
    {
        public int NumberOfColumns;
        public int NumberOfRows;
    }
}
