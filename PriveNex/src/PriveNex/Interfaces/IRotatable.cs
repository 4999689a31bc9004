using System.Drawing;

namespace PriveNex
{
    /// <summary>
    /// A sketch object that can be turned about a point and mirrored; the Rotator grip and the
    /// selection's rotate and flip commands work through it.
    /// </summary>
    public interface IRotatable
    {
        /// <summary>
        /// Rotation in degrees; setting it turns the object about its Origin.
        /// </summary>
        float Rotation { get; set; }
        bool Rotating { get; set; }
        /// <summary>
        /// Distance from the Origin to the Rotator grip.
        /// </summary>
        float RotatorHeight { get; }
        PointF Origin { get; }
        void RotateBy(PointF origin, float degrees);
        void FlipHorizontally(PointF? centerPoint);
        void FlipVertically(PointF? centerPoint);
        /// <summary>
        /// Points whose span gives the centre used when several objects turn together.
        /// </summary>
        PointF[] GetPointsForCentering();
    }
}
