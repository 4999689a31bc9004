/*
 * Draw tool that supports inking, returns a FreeFormInkHandler for collected ink, and delays
 * handling with a timer that restarts on every new stroke.
 */
using System;
using Microsoft.Ink;
using PriveNex;
using System.Windows.Forms;

namespace PriveNex.Tools
{
    public class InkTool : KeyboardTool
    {
        /// <summary>
        /// Timer intervals for the draw and wall tools; both are static and not read-only, so other
        /// code can change them.
        /// </summary>
        internal static int DelayAfterStrokeForDrawTool = 1500;
        internal static int DelayAfterStrokeForWallTool = 250;
        
        public InkTool(SketchPad sketchPad) : base(sketchPad)
        {
        }
        protected override InkHandler DetermineInkHandler() 
        {
            return new FreeFormInkHandler();
        }

        public override bool InkingSupported
        {
            get
            {
                return true;
            }
        }

        public override string HelpText
        {
            get
            {
                return "Draw Tool: Draws freeform objects and shapes.";
            }
        }

        internal override void HandleStroke(InkCollector collector, Stroke stroke)
        {
            // A stroke that arrives while the timer runs restarts its countdown, so the timer
            // fires only after a full interval passes with no new stroke.
            if (inkingTimer.Enabled)
            {
                inkingTimer.Stop();
                inkingTimer.Start();
            }
            else
            {
                inkCollector = collector;
                // Removing the handler before adding it keeps exactly one Tick subscription,
                // however often this branch runs.
                inkingTimer.Tick -= new EventHandler(inkingTimer_Tick);
                inkingTimer.Tick += new EventHandler(inkingTimer_Tick);
                inkingTimer.Interval = InkTool.DelayAfterStrokeForDrawTool;
                inkingTimer.Enabled = true;
            }
        }
    }
}
