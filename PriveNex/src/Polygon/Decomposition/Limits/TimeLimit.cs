using System.Diagnostics;

namespace Polygon.Decomposition.Limits
{
    /// <summary>
    /// Stops the search once it has run for <see cref="TimeToRun"/> milliseconds.
    /// </summary>
    public class TimeLimit : ILimit
    {
        private int timeToRun;
        private Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Gets or sets the time the search may run, in milliseconds.
        /// </summary>
        public int TimeToRun
        {
            get { return timeToRun; }
            set { timeToRun = value; }
        }

        /// <summary>
        /// Starts the clock.
        /// </summary>
        public void Start()
        {
            stopwatch.Restart();
        }

        /// <summary>
        /// Tells the decomposer to stop once the time is up.
        /// </summary>
        public LimitType Check(Decomposer decomposer)
        {
            return stopwatch.ElapsedMilliseconds >= timeToRun ? LimitType.StopProcessing : LimitType.None;
        }
    }
}
