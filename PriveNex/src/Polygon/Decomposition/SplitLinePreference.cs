namespace Polygon.Decomposition
{
    /// <summary>
    /// How much a split line is wanted; a higher value is tried first.
    /// </summary>
    public enum SplitLinePreference
    {
        /// <summary>
        /// A cut that yields no regular shape by itself, such as a diagonal.
        /// </summary>
        GeometricalRegularityLow,

        /// <summary>
        /// A cut at right angles to an edge, which can yield rectangles.
        /// </summary>
        GeometricalRegularityNormal
    }
}
