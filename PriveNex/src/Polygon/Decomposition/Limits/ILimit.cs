namespace Polygon.Decomposition.Limits
{
    /// <summary>
    /// A limit on the decomposer's search, checked before each step.
    /// </summary>
    public interface ILimit
    {
        /// <summary>
        /// Called once when the search starts.
        /// </summary>
        void Start();

        /// <summary>
        /// Tells whether the search of <paramref name="decomposer"/> may go on.
        /// </summary>
        LimitType Check(Decomposer decomposer);
    }
}
