using System;

namespace Chanalyzer
{
    /// <summary>
    /// Provides arguments for inspector line selection events.
    /// </summary>
    public class InspectorEventArgs : EventArgs
    {
        /// <summary>
        /// Data members point and vert.  The plot in which the line was selected.
        /// </summary>
        private DataViewer.InspectorViews _view;
        /// <summary>
        /// The point index of the selection in the plot named by View.
        /// </summary>
        private int _point;
        /// <summary>
        /// Only the three-argument constructor sets this; otherwise it stays 0, which is also a
        /// valid index, so the view decides whether it means anything.
        /// </summary>
        private int _vertIndex;

        /// <summary>
        /// The plot in which this event occured.
        /// </summary>
        public DataViewer.InspectorViews View
        {
            get { return _view; }
        }

        /// <summary>
        /// The points selected.
        /// </summary>
        public int Point
        {
            get { return _point; }
        }

        /// <summary>
        /// The amplitude selected (TopoMap only).
        /// </summary>
        public int VerticalIndex
        {
            get { return _vertIndex; }
        }

        /// <summary>
        /// Initializes a new instance of the Chanalyzer.InspectorEventArgs class.
        /// </summary>
        public InspectorEventArgs()
        {
            // This marks an event with no selected plot, so Point and VerticalIndex keep their
            // default value of 0.
            _view = DataViewer.InspectorViews.None;
        }

        /// <summary>
        /// Initializes a new instance of the Chanalyzer.InspectorEventArgs class to the specified view and point.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        public InspectorEventArgs(DataViewer.InspectorViews view, int point)
        {
            _view = view;
            _point = point;
        }

        /// <summary>
        /// Initializes a new instance of the Chanalyzer.InspectorEventArgs class to the specified view, point and vertical index.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="point"></param>
        /// <param name="verticalIndex"></param>
        public InspectorEventArgs(DataViewer.InspectorViews view, int point, int verticalIndex)
        {
            _view = view;
            _point = point;
            _vertIndex = verticalIndex;
        }
    }
}
