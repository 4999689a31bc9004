/*
 * Wraps GDI+ text and arc drawing so that a drawing failure at a given scale is logged and
 * remembered instead of thrown. Each wrapper keeps its own static threshold scale, set by its
 * first failure and raised by any later failure at a higher scale. Later calls at or below that
 * threshold return without drawing. The two thresholds are independent and are shared by every
 * caller for as long as the process runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace PriveNex
{
    /// <summary>
    /// Factored out code that proved useful to catch drawing errors in certain scaling circumstances.
    /// </summary>
    class SafeDrawing
    {
        /// <summary>
        /// Highest scale at which an arc draw failed; null until the first failure.
        /// </summary>
        private static Nullable<float> minArcScale = null;
        private static Nullable<float> minStringScale = null;

        internal static void SafeDrawString(SketchObject.SketchDrawEventArgs e, string text, Font fontOfText, SolidBrush colorOfText, float x, float y)
        {
            try  
            {
                // With no threshold, the HasValue check makes this false, so drawing goes ahead.
                // Example: threshold 0.5, scale 0.4 returns at once; scale 0.6 draws.
                if (e.Scale <= minStringScale.GetValueOrDefault() && minStringScale.HasValue)
                    return;

                e.Graphics.DrawString(text, fontOfText, colorOfText, x, y);
            }
            catch (ExternalException err)
            {
                // Only the GDI+ generic error is absorbed, matched by its exact message text; any
                // other ExternalException is rethrown to the caller.
                if (err.Message != "A generic error occurred in GDI+.") throw;

                RSLogging.Log("GDI Error drawing text '" + text + "' at a scale of " + e.Scale.ToString());
                if (!minStringScale.HasValue)
                    minStringScale = e.Scale;
                // Keeps the threshold at the largest failing scale: a failure at 0.8 after one at
                // 0.5 makes 0.8 the new limit, while a failure at 0.3 leaves 0.5.
                if (e.Scale > minStringScale.GetValueOrDefault() && minStringScale.HasValue)
                    minStringScale = e.Scale;
            }
        }

        internal static void DrawArcSafely(SketchObject.SketchDrawEventArgs e, Pen pen, float x, float y, float width, float height, float startAngle, float sweepAngle)
        {
            try
            {
                if (e.Scale <= minArcScale.GetValueOrDefault() && minArcScale.HasValue)
                    return;

                e.Graphics.DrawArc(
                    pen,
                    x,
                    y,
                    width,
                    height,
                    startAngle,
                    sweepAngle);
            }
            catch (OutOfMemoryException)
            {
                RSLogging.Log("Arc could not be drawn. OutOfMemoryError occured. x:" + x.ToString() + " y:" + y.ToString() + " width:" + width.ToString() + " height:" + height.ToString() + " startAngle:" + startAngle.ToString() + " sweepAngle:" + sweepAngle.ToString() + "' at a scale of " + e.Scale.ToString());
                // An arc that runs out of memory sets and raises the arc threshold by the same
                // rule as text.
                if (!minArcScale.HasValue)
                    minArcScale = e.Scale;
                if (e.Scale > minArcScale.GetValueOrDefault() && minArcScale.HasValue)
                    minArcScale = e.Scale;
            }
        }
    }
}
