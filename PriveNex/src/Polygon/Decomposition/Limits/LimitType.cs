namespace Polygon.Decomposition.Limits
{
    /// <summary>
    /// What a limit tells the decomposer to do next.
    /// </summary>
    public enum LimitType
    {
        /// <summary>
        /// Go on searching.
        /// </summary>
        None,

        /// <summary>
        /// Stop searching and finish with the fast decomposition.
        /// </summary>
        StopProcessing
    }
}
