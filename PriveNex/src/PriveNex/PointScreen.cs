using System;
using System.Collections.Generic;
using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// Finds the sketch objects under a location, walking the sketch with SketchObject.ListItems:
    /// children answer before their parents, so points come before their walls and walls before
    /// their areas.
    /// </summary>
    public class PointScreen
    {
        /// <summary>
        /// Called for every object under the location; it may set ClosestObject and Stop the walk.
        /// </summary>
        public delegate void PointScreenFilter(PointScreen ps, SketchObject obj, PointF p);

        private const float LinePixels = 6f;

        private SketchObject closestObject;
        private bool stopped = false;
        private PointScreenFilter filter;

        private PointScreen(PointScreenFilter filter)
        {
            this.filter = filter;
        }

        public SketchObject ClosestObject
        {
            get { return closestObject; }
            set { closestObject = value; }
        }

        /// <summary>
        /// Ends the walk after the current object.
        /// </summary>
        public void Stop()
        {
            stopped = true;
        }

        private void Response(SketchObject sender, PointF p, ref bool proceed)
        {
            if (stopped) return;
            filter(this, sender, p);
            if (stopped)
            {
                proceed = false;
            }
        }

        private SketchObject Run(Sketch sketch, PointF p)
        {
            if (sketch == null) return null;
            sketch.ListItems(p, new SketchObject.OverItemResponse(Response));
            return closestObject;
        }

        /// <summary>
        /// Runs filter over every object under p and returns the ClosestObject it chose.
        /// </summary>
        public static SketchObject GetObjectAtPoint(Sketch sketch, PointF p, PointScreenFilter filter)
        {
            return new PointScreen(filter).Run(sketch, p);
        }

        /// <summary>
        /// The object under p a click picks: a handle before a label, a label before a wall or
        /// other object, and those before an area; among points the nearest. With pointsOnly only
        /// wall points count. Objects in ignore (which may be null) are passed over.
        /// </summary>
        public static SketchObject GetObjectAtPoint(Sketch sketch, PointF p, bool pointsOnly, SketchObject[] ignore, float magnification)
        {
            List<SketchObject> ignored = ignore == null ? new List<SketchObject>() : new List<SketchObject>(ignore);
            SketchObject best = null;
            int bestRank = int.MaxValue;
            float bestDistance = float.MaxValue;
            GetObjectAtPoint(sketch, p, delegate(PointScreen ps, SketchObject obj, PointF location)
            {
                if (obj == null || ignored.Contains(obj)) return;
                if (pointsOnly && !(obj is Point)) return;
                int rank = Rank(obj);
                float distance = obj is Handle ? Math.Distance(location, ((Handle)obj).Location) : 0;
                if (rank < bestRank || (rank == bestRank && distance < bestDistance))
                {
                    best = obj;
                    bestRank = rank;
                    bestDistance = distance;
                }
            });
            return best;
        }

        private static int Rank(SketchObject obj)
        {
            if (obj is Handle) return 0;
            if (obj is Label) return 1;
            if (obj is Area) return 3;
            if (obj is Sketch) return 4;
            return 2;
        }

        /// <summary>
        /// The wall nearest to p within a few screen pixels, other than the two given (which may be
        /// null). Walls with an arc count only when includeArcs is set.
        /// </summary>
        public static Line GetLineAtPoint(Sketch sketch, PointF p, Line ignore1, Line ignore2, float magnification, bool includeArcs)
        {
            if (sketch == null) return null;
            float tolerance = LinePixels / magnification;
            Line best = null;
            float bestDistance = float.MaxValue;
            foreach (Area area in sketch.Areas)
            {
                foreach (Line line in area.Lines)
                {
                    if (line == ignore1 || line == ignore2) continue;
                    if (!includeArcs && line.ArcHeight != 0) continue;
                    float distance = line.DistanceToCurve(p);
                    if (distance <= tolerance && distance < bestDistance)
                    {
                        best = line;
                        bestDistance = distance;
                    }
                }
            }
            return best;
        }
    }
}
