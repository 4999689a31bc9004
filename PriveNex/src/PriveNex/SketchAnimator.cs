using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PriveNex
{
    /// <summary>
    /// Fades the Area's text colour in or out in gold over 350 ms by scaling only the alpha channel
    /// with the progress fraction.
    /// </summary>
    class PulseAnimation : SketchAnimator.Animation
    {
        private Area area;
        private bool fadeIn = true;
        public PulseAnimation(SketchAnimator animator, Area area, bool fadeIn)
            : base(animator, 350)
        {
            this.area = area;
            this.fadeIn = fadeIn;
        }
        public override void ProcessEffect(float percentage)
        {
            // Fading in, alpha climbs from 0 to 255; fading out, it falls from 255 to 0. At 0.5,
            // 127.5 rounds to 128. The fraction must stay in 0..1 or FromArgb rejects the alpha
            // value.
            if (fadeIn)
                area.ForeColor = Color.FromArgb(Convert.ToInt32((percentage / 1) * 255), Color.Gold);
            else
                area.ForeColor = Color.FromArgb(Convert.ToInt32(((1 - percentage) / 1) * 255), Color.Gold);
        }
    }

    class SketchAnimator : PictureBox
    {
        #region Animation
        /// <summary>
        /// A time-driven effect. Constructing one registers it with the animator, so creating an
        /// animation is what starts it.
        /// </summary>
        internal abstract class Animation
        {
            private SketchAnimator animator;

            public abstract void ProcessEffect(float percentage);
            private int duration = 1500;

            /// <summary>
            /// Duration is set before the Add so the animator never holds an animation without its
            /// length.
            /// </summary>
            public Animation (SketchAnimator animator, int duration)
            {
                Duration = duration;
                this.animator = animator;
                this.animator.Animations.Add(this);
            }

            protected SketchAnimator Animator { get { return animator; } }
            public int Duration { get { return duration; } set { duration = value; } }
        }
        #endregion

        private Sketch sketch;
        private RectangleF frame;
        private System.Windows.Forms.Timer timer;
        private System.ComponentModel.IContainer components;

        private AutomatedList<Animation> animations = new AutomatedList<Animation>();
        /// <summary>
        /// Holds one entry per running animation. Dictionary.Add throws if the same animation is
        /// registered twice while still running.
        /// </summary>
        private Dictionary<Animation, DateTime> startTimes = new Dictionary<Animation, DateTime>();

        public SketchAnimator()
        {
            InitializeComponent();

            animations.ControlAdded += new Action<Animation>(animations_ControlAdded);
            animations.ControlRemoved += new Action<Animation>(animations_ControlRemoved);
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public Sketch Sketch
        {
            get { return sketch; }
            set 
            { 
                sketch = value;
                // The value must be non-null because its Bounds is read at once. Assigning a
                // sketch also resets the visible frame to the whole sketch.
                this.Frame = sketch.Bounds;
            }
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public RectangleF Frame
        {
            get { return frame; }
            set { frame = value;}
        }

        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public AutomatedList<Animation> Animations
        {
            get { return animations; }
        }

        /// <summary>
        /// Stopping the timer once nothing is left to animate ends the periodic redraws.
        /// </summary>
        private void animations_ControlRemoved(Animation obj)
        {
            startTimes.Remove(obj);
            if (animations.Count == 0)
                timer.Enabled = false;
        }

        private void animations_ControlAdded(Animation obj)
        {
            // The start time is taken when the animation joins the list, and Render measures
            // elapsed time from it. Starting the timer here begins the 50 ms redraw ticks.
            startTimes.Add(obj, DateTime.Now);
            timer.Enabled = true;
        }

        /// <summary>
        /// Advances every animation to its elapsed fraction and then redraws the sketch through the
        /// current frame at the control's size.
        /// </summary>
        public void Render()
        {
            if (sketch == null)
                return;

            // A zero width or height leaves nothing to draw, so no bitmap is requested.
            if (Width == 0 || Height == 0)
                return;

            Animation current = null;
            bool restart;

            // A finished animation cannot be removed inside the foreach, because that would break
            // the enumeration. The loop remembers it, leaves, removes it on the next pass, and
            // rescans. Effects depend only on elapsed time, so reprocessing earlier ones is
            // harmless.
            do
            {
                restart = false;

                if (current != null)
                {
                    Animations.Remove(current);
                    current = null;
                }

                foreach (Animation anim in Animations)
                {
                    float amt = (float)DateTime.Now.Subtract(startTimes[anim]).TotalMilliseconds;

                    if (amt >= anim.Duration)
                    {
                        current = anim;
                        // Passing exactly 1 lands the effect on its end state even when the tick
                        // overshoots the duration.
                        anim.ProcessEffect(1);
                        restart = true;
                        break;
                    }
                    else
                        anim.ProcessEffect(amt / anim.Duration);
                }
            }
            while (restart);

            float scale;
            // The frame, possibly just changed by a zoom, chooses the region of the sketch scaled
            // into the control.
            Image = sketch.ToBitmap(this.Width, this.Height, out scale, null, frame);

        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Interval = 50;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        private void timer_Tick(object sender, EventArgs e)
        {
            Render();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Redrawing on resize keeps the image matched to the new control dimensions.
            Render();
        }
    }

    /// <summary>
    /// Moves the animator's frame from where it was at construction to a target rectangle over 500
    /// ms.
    /// </summary>
    class ZoomInAnimation : SketchAnimator.Animation
    {
        private RectangleF targetBounds;
        private RectangleF origionalBounds;

        public ZoomInAnimation(SketchAnimator animator, RectangleF target) 
            : base(animator, 500)
        {
            // The start rectangle is captured once, so later frame changes do not shift the
            // interpolation's origin.
            origionalBounds = animator.Frame;
            targetBounds = target;
        }

        public override void ProcessEffect(float percentage)
        {
            RectangleF newRect = new RectangleF();
            // Each edge is interpolated linearly. For example, X going from 0 to 100 at 0.25 gives
            // 25.
            newRect.X = origionalBounds.X + (targetBounds.X - origionalBounds.X) * percentage;
            newRect.Y = origionalBounds.Y + (targetBounds.Y - origionalBounds.Y) * percentage;
            newRect.Width = origionalBounds.Width + (targetBounds.Width - origionalBounds.Width) * percentage;
            newRect.Height = origionalBounds.Height + (targetBounds.Height - origionalBounds.Height) * percentage;
            
            Animator.Frame = newRect;
        }
    }
}
