/*
 * Sketch is the root drawing surface. It holds the areas, grid settings, unit of measure and an
 * optional background photo, and paints the grid and photo before base drawing renders its child
 * objects. When a point is dragged, Snap builds several candidate locations (an existing point, a
 * step on a nearby line, alignment with other points, grid, angle and distance) and picks one by
 * fixed priority. The host reaches the sketch pad through SketchPadEvent, and the Control and
 * Shift keys held there temporarily change snap precision and angle. Snap precision and snap angle
 * are stored only in ApplicationSettings, so all sketches share them. Sketches are saved and
 * loaded as native streams, base64 text, JSON, custom formats, PDF and bitmap images.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Collections.Generic;
using PriveNex.Custom;
using PriveNex.UOMs;
using sImage = System.Drawing.Image;
using PriveNex.Conversion;
using System.IO;
using PriveNex.FileFormats;
using System.Web.Services.Protocols;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using PriveNex.Misc.Utilities;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Web.Script.Serialization;

namespace PriveNex
{
	[
	ComDefaultInterface(typeof(ISketch)),
	ClassInterface(ClassInterfaceType.None),
    Guid("25E1FE11-5A27-4d5f-A709-1042BCDDE30C"),
    ComVisible(true),
    Serializable,
    ProgId("PriveNex.Sketch")]
	public class Sketch
		: SketchObject, IGraphic, ISerializable, ICloneable, ISketch
	{
        #region Member Variables

        /// <summary>
        /// Asked whenever the sketch needs its pad. GetSketchPad and GetSketchPadMagnification fall
        /// back to null and 1 when no handler is attached.
        /// </summary>
        internal delegate SketchPad GetSketchPadEvent();
        internal event GetSketchPadEvent SketchPadEvent;



		/// <summary>
		/// Turns on the Debug.WriteLineIf traces in Snap that report which candidate won.
		/// </summary>
		bool snappingDebug = false;

        
                

        /// <summary>
        /// A value of 255 means DrawBackgroundImage lays no white haze over the photo. The
        /// ImageTransparency setter keeps the value within 0..255.
        /// </summary>
        private int _photoMetricsImageTransparency = 255;
        /// <summary>
        /// This is the size the photo is drawn at in sketch coordinates, not a ratio. Assigning
        /// PhotoMetricsImage resets it to the image's pixel size, so an 800x600 photo starts at
        /// 800x600 and becomes 400x300 after PhotoMetricsScaleFactor = 0.5.
        /// </summary>
        private SizeF _photoMetricsImageScale = new SizeF(1, 1);
        private PointF _photoMetricsImageLocation = new PointF(0, 0);

        /// <summary>
        /// The line the two split rulers are attached to. DisplayRiseAndRunRulersOnSketch compares
        /// against it so the rulers are rebuilt only when the hovered line changes.
        /// </summary>
        Line lineForRiseAndRun = null;
        RiseAndRunLine connectedLineRuler1 = null;
        RiseAndRunLine connectedLineRuler2 = null;
        Image _photoMetricsImage = null;
        Selection selection;
        /// <summary>
        /// Recorded by every HitTest and used as the anchor corner when a click on empty canvas
        /// starts a rectangular selection.
        /// </summary>
        PointF lastHitTestLocation;
        /// <summary>
        /// Stays null until first read. The private uom property then fills it from
        /// ApplicationSettings.UOM.
        /// </summary>
        UOM _uom = null;
        SketchInformation sketchInformation;

        /// <summary>
        /// The minor pen's color is what GridLineColor exposes. The major pen's color is derived
        /// from it whenever GridLineColor is set.
        /// </summary>
        Pen minorGridLine = new Pen(Color.FromArgb(206, 207, 247), 0.1f);
        Pen majorGridLine = new Pen(Color.FromArgb(189, 195, 189), 0.1f);
		SolidBrush gridBackground = new SolidBrush(Color.White);

		/// <summary>
		/// Alternates between Gray and LightGray on each debug paint, so consecutive invalidated
		/// regions can be told apart.
		/// </summary>
		Color invalidateMonitorColor = Color.Gray;

		/// <summary>
		/// Null means no per-sketch choice has been made yet. The gridLines property loads
		/// ApplicationSettings.GridLines on first read and keeps that value from then on.
		/// </summary>
		private bool? _gridLines = null;
		/// <summary>
		/// Written by Serialize and read back when present. A nonzero value also makes IsRegistered
		/// return true.
		/// </summary>
		internal int SketchID = 0;
		/// <summary>
		/// Returns a value only when exactly one item is selected and it is a Point or a
		/// RiseAndRunRulerPoint. An empty selection, several items or any other item type gives
		/// null.
		/// </summary>
		internal SnappingHandle SelectedPoint
		{
			get
			{
				if (this.Selection != null)
				{
					if (this.Selection.Items.Count == 1)
					{
						if (this.Selection.Items[0] is Point)
							return (Point)this.Selection.Items[0];
						else if (this.Selection.Items[0] is RiseAndRunRulerPoint)
							return (RiseAndRunRulerPoint)this.Selection.Items[0];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Calls Pulse on both ends of every line in every area and on both ends of each
		/// RiseAndRunRuler among the direct controls.
		/// </summary>
		internal void PulsePoints()
		{
			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					line.Start.Pulse();
					line.End.Pulse();
				}
			}

			foreach (SketchObject obj in this.Controls)
			{
				if (obj is RiseAndRunRuler)
				{
					RiseAndRunRuler ruler = obj as RiseAndRunRuler;
					ruler.Start.Pulse();
					ruler.End.Pulse();
				}
			}
		}

		/// <summary>
		/// Every repaint request on the sketch also pulses all line and ruler end points.
		/// </summary>
		public override void Invalidate()
		{
			base.Invalidate();
			this.PulsePoints();
		}

        /// <summary>
        /// Starts at 1 because AssignAreaID treats AreaID 0 as "not yet assigned". Serialize and
        /// Deserialize carry it as NextAreaID.
        /// </summary>
        int nextAreaID = 1;
        /// <summary>
        /// Kept in step with Controls by ControlAdded and ControlRemoved, so areas join and leave
        /// this list automatically as they are added or removed as controls.
        /// </summary>
        public AreaList areas = new AreaList();

        bool highQuality = true;

        float minorGridSpacing = 1;
        float majorGridSpacing = 10;

        /// <summary>
        /// The copy constructor builds a new VerticalList from the source's list instead of sharing
        /// it.
        /// </summary>
        VerticalList verticalList = new VerticalList();

        #endregion

        #region Construction

        /// <summary>
        /// This constructor is merely required by CLR for Deserialization, but does not need to be public. Do not use.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public Sketch(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The selection is not part of the serialized data, so it is rebuilt empty here.
			selection = new Selection(this);
		}

		/// <summary>
		/// Only areas still carrying AreaID 0 receive a new ID. Areas that already have one keep
		/// it.
		/// </summary>
		internal void AssignUniqueIDsToAreas()
		{
			foreach (Area area in this.Areas)
				this.AssignAreaID(area);
		}


        /// <summary>
        /// SketchID, NextAreaID, SketchInformation and the photo are read only when their keys are
        /// present. Areas, grid spacings and UOM are read unconditionally. The order inside the
        /// photo block matters: assigning PhotoMetricsImage resets scale and location, so those two
        /// must be restored after it. The location is written to the backing field, which skips the
        /// invalidation in the ImageLocation setter.
        /// </summary>
        internal override void Deserialize(SerializationInfo info, StreamingContext context)
		{
			if (SerializationHasValue(info, "SketchID"))
			{
				this.SketchID = info.GetInt32("SketchID");
			}

			if (SerializationHasValue(info, "NextAreaID"))
			{
				this.nextAreaID = info.GetInt32("NextAreaID");
			}

			this.Areas = (AreaList)info.GetValue("Areas", typeof(AreaList));
			this.majorGridSpacing = info.GetSingle("MajorGridSpacing");
			this.minorGridSpacing = info.GetSingle("MinorGridSpacing");

			// Going through SetUOMWithoutChangingDefaults stores the unit without writing
			// ApplicationSettings.UOM, repainting, or recomputing area statistics while loading.
			this.SetUOMWithoutChangingDefaults((UOM)info.GetValue("UOM", typeof(UOM)));

			if (SerializationHasValue(info, "SketchInformation"))
			{
				// If the SketchInformation value is present but cannot be read, a trace message is
				// written and a fresh SketchInformation is used, so the rest of the sketch still
				// loads.
				try
				{
                    this.sketchInformation = (SketchInformation)info.GetValue("SketchInformation", typeof(SketchInformation));
				}
				catch (Exception e)
				{
					Trace.WriteLine("Sketch information could not be read: " + e.Message);
                    this.sketchInformation = new SketchInformation();
				}
			}
			else
			{
                this.sketchInformation = new SketchInformation();
			}

			if (SerializationHasValue(info, "PhotoMetricsImage"))
			{
				this.PhotoMetricsImage = (Image)info.GetValue("PhotoMetricsImage", typeof(Image));
				this.PhotoMetricsImageScale = (SizeF)info.GetValue("PhotoMetricsImageScale", typeof(SizeF));
				this._photoMetricsImageLocation = (PointF)info.GetValue("PhotoMetricsImageLocation", typeof(PointF));
                this._photoMetricsImageTransparency = info.GetInt16("PhotoMetricsImageTransparency");
			}

		}

		/// <summary>
		/// Every key is written on each save, including the photo entries when no photo is set.
		/// Deserialize reads these same names.
		/// </summary>
		internal override void Serialize(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("SketchID", this.SketchID);
			info.AddValue("NextAreaID", this.nextAreaID);
			info.AddValue("Areas", this.Areas, typeof(AreaList));
			info.AddValue("MajorGridSpacing", this.MajorGridSpacing);
			info.AddValue("MinorGridSpacing", this.MinorGridSpacing);
			info.AddValue("UOM", this.UOM, typeof(UOM));
            info.AddValue("SketchInformation", this.sketchInformation, typeof(SketchInformation));

			info.AddValue("PhotoMetricsImage", this.PhotoMetricsImage, typeof(Image));
			info.AddValue("PhotoMetricsImageScale", this.PhotoMetricsImageScale);
			info.AddValue("PhotoMetricsImageLocation", this._photoMetricsImageLocation);
			info.AddValue("PhotoMetricsImageTransparency", this._photoMetricsImageTransparency);

		}

		#endregion

		#region Construction

		/// <summary>
		/// Gets an instance of an object which represents the sketchs it's current selection. This object cannot be modified, only read the information.
		/// </summary>
		public Selection Selection
		{
			get { return this.selection; }
		}

		/// <summary>
		/// Gets the AreasList object which contains a list of all Areas within the Context.
		/// </summary>
		public AreaList Areas
		{
			get { return this.areas; }
			internal set { this.areas = value; }
		}

		/// <summary>
		/// Determines if the image paint quality should be "high" or "low".
		/// </summary>
		public bool HighQuality
		{
			get { return this.highQuality; }
			set
			{
				this.highQuality = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the snap precision used when snapping to grid lines.
		/// </summary>
		public float SnapPrecision
		{
			// Holding Control on the pad switches to UOM.MostPreciseSetting.Precision for as long
			// as it is held. Without a pad, or without Control, the stored application-wide
			// precision is returned.
			get
			{
				float val = 0;
				SketchPad pad = GetSketchPad();

				if (pad == null)
					val = this.snapPrecision;
				else if ((pad.modifiers & Keys.Control) == Keys.Control)
				{
					val = UOM.MostPreciseSetting.Precision;
				}
				else
				{
					val = this.snapPrecision;
				}
				return val;
			}
			// The stored value lives in ApplicationSettings, so a change here applies to every
			// sketch. SnapPrecisionChanged fires before ApplicationSettings.SnapPrecision is
			// assigned again.
			set
			{
				this.snapPrecision = value;
				if (SnapPrecisionChanged != null)
				{
					this.SnapPrecisionChanged(value);
				}
				ApplicationSettings.SnapPrecision = value;
			}
		}
		/// <summary>
		/// Fires when the snap precision changes.
		/// </summary>
		public event Action<float> SnapPrecisionChanged;

		public int LastSnapToAngleDegrees
		{
			get { return this.lastSnapToAngleDegrees; }
		}

		/// <summary>
		/// Gets or sets the degree to which point movements should "snap" to.
		/// </summary>
		public int SnapToAngleDegrees
		{
			// Holding Shift on the pad returns 0. Snap treats 0 as "no angle snapping", so this
			// temporarily frees movement to any angle.
			get
			{
				int val = 0;
				SketchPad pad = GetSketchPad();
				if (pad == null)
					val = this.snapToAngleDegrees;
				else if ((pad.modifiers & Keys.Shift) == Keys.Shift)
				{
					val = 0; // snap to angle is temporarily disabled according to the shift key.
				}
				else
				{
					val = this.snapToAngleDegrees;
				}
				return val;
			}
			// Nothing happens when the value is unchanged. Otherwise the new value is written to
			// ApplicationSettings and SnapToAngleChanged is raised.
			set
			{
				if (value != this.snapToAngleDegrees)
				{
					this.lastSnapToAngleDegrees = this.snapToAngleDegrees;
					this.snapToAngleDegrees = value;
					ApplicationSettings.SnapToAngleDegrees = value;
					OnSnapToAngleDegreesChanged();
				}
			}
		}

		protected virtual void OnSnapToAngleDegreesChanged()
		{
			if (SnapToAngleChanged != null)
			{
				this.SnapToAngleChanged(this.snapToAngleDegrees);
			}
		}

		/// <summary>
		/// Fires when the snap to angle changes in the sketch
		/// </summary>
		public event Action<int> SnapToAngleChanged;

		/// <summary>
		/// Gets or sets whether or not grid lines are visible.
		/// </summary>
		public virtual bool GridLines
		{
			// Reads the per-sketch flag, which is seeded from ApplicationSettings the first time
			// it is read.
			get { return gridLines; }
			set
			{
				gridLines = value;
				OnGridLinesChanged();
                // The invalidated rectangle spans -90000..90000 on both axes, so the whole canvas
                // repaints to show or hide the grid.
                this.Invalidate(new RectangleF(-90000, -90000, 180000, 180000));
			}
		}

		internal override RectangleF Bounds
		{
			get
			{
				// When a photo is set, its rectangle is merged into the bounds. ToBitmap, Draw and
				// Size then frame the photo as well as the drawing.
				return this.PhotoMetricsImage != null ? RectangleF.Union(base.Bounds,this.ImageBounds) : base.Bounds;
			}
		}

		internal void SetUOMWithoutChangingDefaults(UOM value)
		{
            _uom = value;
		}

		private void OnGridLinesChanged()
		{
			if (this.GridLinesChanged != null)
			{
				this.GridLinesChanged(this.gridLines);
			}
		}

		/// <summary>
		/// Fires when the Grid changes in the sketch
		/// </summary>
		public event Action<bool> GridLinesChanged;
		/// <summary>
		/// Gets or sets the numerical color value of the grid lines.
		/// </summary>
		public Color GridLineColor
		{
			get { return this.minorGridLine.Color; }
			set
			{
				this.minorGridLine.Color = value;
                // The major pen is the chosen color with each channel divided by 1.2 and rounded,
                // and any alpha is dropped. For example, 206,207,247 becomes 172,172,206.
                this.majorGridLine.Color = Color.FromArgb(Convert.ToInt32((float) value.R / (float) 1.2), Convert.ToInt32((float)value.G / (float)1.2), Convert.ToInt32((float)value.B / (float)1.2));
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the numerical color value of the grid lines.
		/// </summary>
		public Color GridBGColor
		{
			get { return this.gridBackground.Color; }
			set
			{
				this.gridBackground.Color = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the Unit of measure used by the Sketch.
		/// </summary>
		public UOM UOM
		{
			// Goes through the private uom property, which falls back to ApplicationSettings.UOM
			// when no unit has been set.
			get
			{
                return uom;
			}
			set
			{
				// Nothing happens when the same unit is assigned. Otherwise the unit becomes the
				// application default, and every area's statistics and every line's properties are
				// recomputed in the new unit.
				if (uom != value)
				{
					uom = value; // must be set before "Invalidate", as grid drawing is based on UOM
					this.Invalidate();
					ApplicationSettings.UOM = value;
					foreach (Area area in this.areas)
					{
						area.UpdateStatistics();
						foreach (Line line in area.Lines)
							line.UpdateProperties();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the painted number of pixels between each minor grid line.
		/// </summary>
		public float MinorGridSpacing
		{
			get
			{
				return this.minorGridSpacing;
			}
			set
			{
				this.minorGridSpacing = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the painted number of pixels between each Major grid line.
		/// </summary>
		public float MajorGridSpacing
		{
			get { return this.majorGridSpacing; }
			set
			{
				this.majorGridSpacing = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// In debug mode the clip is filled with an alternating color instead of the background.
		/// Otherwise the background is filled unless the sketch is in a shape. The photo is always
		/// drawn before any grid lines. Grid lines are skipped entirely below scale 0.1.
		/// </summary>
		private void DrawGrid(SketchDrawEventArgs e)
		{
			if (e.Debug.InvalidatedRegion)
			{
				// draws alternating colors of the previous region
				// and the current clip to indicate the last area that was
				// invalidated
				if (this.invalidateMonitorColor == Color.Gray)
				{
					this.invalidateMonitorColor = Color.LightGray;
				}
				else
				{
					this.invalidateMonitorColor = Color.Gray;
				}
				e.Graphics.FillRectangle(new SolidBrush(invalidateMonitorColor), e.Graphics.ClipBounds);
			}
			else
			{
				// white background.
				if (!this.InShape)
				{
					e.Graphics.FillRectangle(this.gridBackground, e.Graphics.ClipBounds);
				}
			}

			this.DrawBackgroundImage(e);

			if (this.GridLines)
			{
				if (e.Scale < .1) return;

				int minorGridAlpha;
				Color majorGridColor;

				// At scale 1 or more both pens draw at full strength. Below 0.5 the minor lines
				// vanish and the major lines take the minor color. Between those values the minor
				// alpha ramps linearly, so scale 0.75 gives 255*0.25*2 = 127.
				if (e.Scale <= 0 || e.Scale >= 1)
				{
					minorGridAlpha = 255;
					majorGridColor = majorGridLine.Color;
				}
				else if (e.Scale < .5)
				{
					minorGridAlpha = (int)0;
					majorGridColor = minorGridLine.Color;
				}
				else
				{
					minorGridAlpha = (int)(255 * (e.Scale - .5) * 2);
					// Each major channel is interpolated from the lighter of the two pen channels
					// toward the darker one as the scale rises. With the default red channels 189
					// and 206 at scale 0.75, this gives 206 - (int)(0.75*17) = 194.
					majorGridColor = Color.FromArgb(
						 System.Math.Max(majorGridLine.Color.R, minorGridLine.Color.R) - (int)(e.Scale * System.Math.Abs(majorGridLine.Color.R - minorGridLine.Color.R)),
						 System.Math.Max(majorGridLine.Color.G, minorGridLine.Color.G) - (int)(e.Scale * System.Math.Abs(majorGridLine.Color.G - minorGridLine.Color.G)),
						 System.Math.Max(majorGridLine.Color.B, minorGridLine.Color.B) - (int)(e.Scale * System.Math.Abs(majorGridLine.Color.B - minorGridLine.Color.B))
					 );
				}

				// Both pens are created on each paint from the scale-adjusted colors, and the
				// stored pens are left unchanged.
				Pen minor = new Pen(Color.FromArgb(minorGridAlpha, minorGridLine.Color), minorGridLine.Width);
				Pen center = new Pen(majorGridColor, majorGridLine.Width);

				if (minorGridAlpha != 0)
				{
					// Thin Vertical gridLines
					for (float x = e.Graphics.ClipBounds.Left - (2 * UOM.PixelsPerUnit * MinorGridSpacing) - (e.Graphics.ClipBounds.Left % (UOM.PixelsPerUnit * MinorGridSpacing)); x <= e.Graphics.ClipBounds.Right + (2 * (UOM.PixelsPerUnit * MinorGridSpacing)); x += UOM.PixelsPerUnit * MinorGridSpacing)
					{
						// A position counts as a major line when (x/10) mod PixelsPerUnit lies
						// within 0.001 of 0 or of PixelsPerUnit. The second check catches float
						// remainders just under the modulus. With PixelsPerUnit 12, x = 0, 120 and
						// 240 qualify. Such positions are left to the thick-line loop.
						if (Math.WithinOneThousanth(System.Math.Abs((x / 10) % UOM.PixelsPerUnit), 0) || Math.WithinOneThousanth(System.Math.Abs((x / 10) % UOM.PixelsPerUnit), UOM.PixelsPerUnit))
						{
						}
						else
							if (x != 0)
							{
								// don't any gridline twice
								if (x % (UOM.PixelsPerUnit * MinorGridSpacing * MajorGridSpacing) != 0)
								{
									e.Graphics.DrawLine(minor, x, e.Graphics.ClipBounds.Top, x, e.Graphics.ClipBounds.Bottom);
								}
							}
					}

					// horizontal
					for (float y = e.Graphics.ClipBounds.Top - (3 * (UOM.PixelsPerUnit * MinorGridSpacing)) - (e.Graphics.ClipBounds.Top % (UOM.PixelsPerUnit * MinorGridSpacing)); y <= e.Graphics.ClipBounds.Bottom + (3 * (UOM.PixelsPerUnit * MinorGridSpacing)); y += UOM.PixelsPerUnit * MinorGridSpacing)
					{
						if (Math.WithinOneThousanth(System.Math.Abs((y / 10) % UOM.PixelsPerUnit), 0) || Math.WithinOneThousanth(System.Math.Abs((y / 10) % UOM.PixelsPerUnit), UOM.PixelsPerUnit))
						{
						}
						else
							if (y != 0)
							{
								// don't any gridline twice
								if (y % (UOM.PixelsPerUnit * MinorGridSpacing * MajorGridSpacing) != 0)
								{
									e.Graphics.DrawLine(minor, e.Graphics.ClipBounds.Left, y, e.Graphics.ClipBounds.Right, y);
								}
							}
					}
				}

				// thick vertical gridLines
				for (float x = e.Graphics.ClipBounds.Left - (2 * UOM.PixelsPerUnit * MinorGridSpacing) - (e.Graphics.ClipBounds.Left % (UOM.PixelsPerUnit * MinorGridSpacing)); x <= e.Graphics.ClipBounds.Right + (2 * (UOM.PixelsPerUnit * MinorGridSpacing)); x += UOM.PixelsPerUnit * MinorGridSpacing)
				{
					if (Math.WithinOneThousanth(System.Math.Abs((x / 10) % UOM.PixelsPerUnit), 0) || Math.WithinOneThousanth(System.Math.Abs((x / 10) % UOM.PixelsPerUnit), UOM.PixelsPerUnit))
					{
						e.Graphics.DrawLine(center, x, e.Graphics.ClipBounds.Top, x, e.Graphics.ClipBounds.Bottom);
					}
				}

				// thick horizontal gridLines
				for (float y = e.Graphics.ClipBounds.Top - (3 * (UOM.PixelsPerUnit * MinorGridSpacing)) - (e.Graphics.ClipBounds.Top % (UOM.PixelsPerUnit * MinorGridSpacing)); y <= e.Graphics.ClipBounds.Bottom + (3 * (UOM.PixelsPerUnit * MinorGridSpacing)); y += UOM.PixelsPerUnit * MinorGridSpacing)
				{
					if (Math.WithinOneThousanth(System.Math.Abs((y / 10) % UOM.PixelsPerUnit), 0) || Math.WithinOneThousanth(System.Math.Abs((y / 10) % UOM.PixelsPerUnit), UOM.PixelsPerUnit))
					{
						e.Graphics.DrawLine(center, e.Graphics.ClipBounds.Left, y, e.Graphics.ClipBounds.Right, y);
					}
				}



			}
		}

		/// <summary>
		/// Only the part of the photo inside the current clip is drawn. That part is mapped back to
		/// image pixels by the ratio of pixel size to drawn size. For example, an 800-pixel-wide
		/// photo drawn 400 wide at x = 100 gives a ratio of 2, so a clip slice at x = 150, 50 wide,
		/// reads source pixels 100..200.
		/// </summary>
		private void DrawBackgroundImage(SketchDrawEventArgs e)
		{
			if (this.PhotoMetricsImage == null)
				return;

			// make sure we are in the background image's frame
			if (!e.Graphics.ClipBounds.IntersectsWith(this.ImageBounds))
				return;

			RectangleF intersectRect =
				e.Graphics.ClipBounds;

			intersectRect.Intersect(this.ImageBounds);

			// source is the source rect within the full size of the Image.
			RectangleF sourceRect =
				intersectRect;

			sourceRect.Width = sourceRect.Width * (Convert.ToSingle(this.PhotoMetricsImage.Width) / Convert.ToSingle(this.PhotoMetricsImageScale.Width));
			sourceRect.Height = sourceRect.Height * (Convert.ToSingle(this.PhotoMetricsImage.Height) / Convert.ToSingle(this.PhotoMetricsImageScale.Height));
			sourceRect.Location = Math.SubtractPoints(sourceRect.Location, this.ImageLocation);
			sourceRect.Location = new PointF(
				Convert.ToSingle(sourceRect.Location.X * (Convert.ToSingle(this.PhotoMetricsImage.Width) / Convert.ToSingle(this.PhotoMetricsImageScale.Width))),
				Convert.ToSingle(sourceRect.Location.Y * (Convert.ToSingle(this.PhotoMetricsImage.Height) / Convert.ToSingle(this.PhotoMetricsImageScale.Height)))
			);
			sourceRect.Location = new PointF(
				sourceRect.Location.X,
				sourceRect.Location.Y
			);
			sourceRect.Width = sourceRect.Width;
			sourceRect.Height = sourceRect.Height;

			e.Graphics.DrawImage(this.PhotoMetricsImage, intersectRect, sourceRect, GraphicsUnit.Pixel);

			// next overlay with transparency.
			if (this.ImageTransparency != 255)
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255 - this.ImageTransparency, Color.White)), intersectRect);
		}

		/// <summary>
		/// True when the magnitude is below 1, whether positive or negative.
		/// </summary>
		private bool CloseToZero(float x)
		{
			return System.Math.Abs(x) < 1;
		}

		public virtual SizeF Size
		{
			get
			{
				return this.Bounds.Size;
			}
		}


		/// <summary>
		/// The graphics origin is moved so that the center of Bounds lands where the caller's
		/// origin was. The caller therefore positions the origin at the desired center. The
		/// transform is reversed afterwards. Printing is set on the arguments, which selects the
		/// print branch of the quality settings in OnDraw.
		/// </summary>
		public void Draw(Graphics g, float scale, bool printing)
		{
			RectangleF area = this.Bounds;
			g.TranslateTransform(-area.X - area.Width / 2, -area.Y - area.Height / 2);
			SketchDrawEventArgs args = new SketchDrawEventArgs(this,g, scale);
			args.Printing = true;
			this.OnDraw(args);
			g.TranslateTransform(area.X + area.Width / 2, area.Y + area.Height / 2);
		}

		/// <summary>
		/// The sketch claims every hit and remembers where it happened, so clicks on empty canvas
		/// fall through to it and can start a selection box.
		/// </summary>
		internal override sealed bool HitTest(PointF p)
		{
			this.lastHitTestLocation = p;
			return true;
		}

		/// <summary>
		/// Only multi-item selections add a menu item. It is labelled with the item count and opens
		/// the Options dialog when clicked. Flip commands appear only when at least one selected
		/// item is IRotatable. Each flip first saves an undo point when a pad is available, so the
		/// flip can be undone.
		/// </summary>
		internal override sealed void OnContextMenu(SketchMenuEventArgs e)
		{


			if (this.selection.Items.Count > 1)
			{
				int rotateableObjectCount = 0;
				foreach (object obj in this.selection.Items)
				{
					if (obj is IRotatable) rotateableObjectCount++;
				}
				ToolStripMenuItem selectionMenu =
					(ToolStripMenuItem)e.ContextMenu.Items.Add(this.selection.Items.Count.ToString() + " Object Selected", null, delegate(object sender, System.EventArgs e2)
					 {
						 Options popup = new Options();
						 popup.ShowDialog();
					 });

				if (rotateableObjectCount > 0)
				{
					selectionMenu.DropDownItems.Add(new ToolStripMenuItem("Flip Vertically", Properties.Resources.FlipVert, delegate(object a, System.EventArgs b)
					{
						if (e.SketchPad != null)
						{
							e.SketchPad.SaveUndoPoint("Flipped Vertically", Properties.Resources.FlipVert);
						}
						this.selection.FlipVertically();

					}));
					selectionMenu.DropDownItems.Add(new ToolStripMenuItem("Flip Horizontally", Properties.Resources.FlipHoriz, delegate(object a, System.EventArgs b)
					{
						if (e.SketchPad != null)
						{
							e.SketchPad.SaveUndoPoint("Flipped Horizontally", Properties.Resources.FlipHoriz);
						}
						this.selection.FlipHorizontally();
					}));
				}
			}
			base.OnContextMenu(e);
		}

		/// <summary>
		/// The sketch is its own parent sketch, which ends any upward walk through parents.
		/// </summary>
		public sealed override Sketch ParentSketch
		{
			get { return this; }
		}

		/// <summary>
		/// Every control added as an Area gets an ID, if it has none, and joins Areas. Other
		/// control types only go through the base handling.
		/// </summary>
		internal override void ControlAdded(SketchObject sender)
		{
			base.ControlAdded(sender);
			if (sender is Area)
			{
				Area area = (Area)sender;
				this.AssignAreaID(area);
				this.Areas.Add(area);
			}
		}

		/// <summary>
		/// Before assigning, nextAreaID is raised above the highest ID already in use, so loaded
		/// areas cannot collide with new ones. For example, with existing IDs 3 and 7 and
		/// nextAreaID 1, the new area gets 8 and nextAreaID becomes 9.
		/// </summary>
		private void AssignAreaID(Area area)
		{
			if (area.AreaID == 0)
			{
				foreach (Area localArea in Areas)
				{
					if (localArea.AreaID >= this.nextAreaID)
						this.nextAreaID = localArea.AreaID + 1;
				}
				area.AreaID = this.nextAreaID;
				this.nextAreaID++;
			}
		}

		/// <summary>
		/// Removed areas leave Areas and the sketch is marked modified with the description "Area
		/// Deleted".
		/// </summary>
		internal sealed override void ControlRemoved(SketchObject sender)
		{
			base.ControlRemoved(sender);
			if (sender is Area)
			{
				this.Areas.Remove((Area)sender);
				this.Modify("Area Deleted");
			}
		}

		#endregion
		#region Draw Implementation

		/// <summary>
		/// The grid and photo are painted first so that areas drawn by the base class appear on
		/// top. Printing gets the highest quality modes. On-screen high quality, or drawing inside
		/// a shape, gets anti-aliasing and bicubic interpolation.
		/// </summary>
		internal override void OnDraw(SketchDrawEventArgs e)
		{
			this.DrawGrid(e);

			if ((this.HighQuality) || (e.Printing) || (this.InShape))
			{
				// if we are in a shape, we better draw real well.
				if (e.Printing)
				{

					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
					e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
					e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
					e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				}
				else
				{
					e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
					e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
					e.Graphics.CompositingQuality = CompositingQuality.AssumeLinear;
					e.Graphics.InterpolationMode = InterpolationMode.Bicubic;
					e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
				}
            }
			e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit; // always use clear type.

			base.OnDraw(e);
		}

		#endregion


		#region virtual implementation
		/// <summary>
		/// Called whenever the selection changes, to a new object or to no object.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="selected"></param>
		internal override sealed void OnSelectionChange(SketchObject sender, bool selected)
		{
			this.RemoveRiseAndRunLines();
			if (sender is Sketch)
			{
				this.DeselectAll();
				// rectangular selection.
				SelectionBox box = new SelectionBox(this.lastHitTestLocation, this);
			}
			else
			{
				if (selected)
				{
					this.Selection.Add(sender);
				}
				else
				{
					this.Selection.Remove(sender);
				}
			}
			base.OnSelectionChange(sender, selected);
		}

		/// <summary>
		/// Rulers are removed before base deselection runs.
		/// </summary>
		public override void DeselectAll()
		{
			this.RemoveRiseAndRunLines();
			base.DeselectAll();
		}
		#endregion

		/// <summary>
		/// Builds a deep copy for Clone and SaveMonochromeBitmap. The photo is cloned so the copies
		/// do not share one Image. Its location and scale are set after the photo because assigning
		/// the photo resets them. The selection starts empty rather than being copied.
		/// </summary>
		public Sketch(Sketch sketch)
		{
			this.SketchID = sketch.SketchID;
			this.verticalList = new VerticalList(sketch.VerticalList);
			this.CopyInternals(sketch);
			if (sketch.PhotoMetricsImage != null)
			{
				this.PhotoMetricsImage = (Image)sketch.PhotoMetricsImage.Clone();
				this.ImageLocation = sketch.ImageLocation;
				this.PhotoMetricsImageScale = sketch.PhotoMetricsImageScale;
				this.ImageTransparency = sketch.ImageTransparency;
			}

			// Assigned through the private property, so no application default is written and no
			// area statistics are recomputed.
			uom = sketch.UOM;

			// remaining property options that are assigned:
			this.MajorGridSpacing = sketch.MajorGridSpacing;
			this.MinorGridSpacing = sketch.MinorGridSpacing;
			this.GridLineColor = sketch.GridLineColor;
			this.HighQuality = sketch.HighQuality;
			this._gridLines = sketch.GridLines;
			// Both values are backed by ApplicationSettings, so these assignments write back the
			// same global settings they read.
			this.snapPrecision = sketch.snapPrecision;
			this.snapToAngleDegrees = sketch.snapToAngleDegrees;
			this.selection = new Selection(this);
			this.sketchInformation = (SketchInformation)sketch.sketchInformation.Clone();
		}

		#region Rectangular Select

		/// <summary>
		/// Clears the line the rulers track, deletes the two tracked rulers, and removes any other
		/// RiseAndRunLine still among the controls. The removal loop runs between SuspendDeletes
		/// and ResumeDeletes while Controls is being enumerated.
		/// </summary>
		internal void RemoveRiseAndRunLines()
		{
			this.lineForRiseAndRun = null;
			if (this.connectedLineRuler1 != null)
			{
				this.connectedLineRuler1.Delete();
				this.connectedLineRuler1 = null;
			}
			if (this.connectedLineRuler2 != null)
			{
				this.connectedLineRuler2.Delete();
				this.connectedLineRuler2 = null;
			}
			this.Controls.SuspendDeletes();
			foreach (var obj in this.Controls)
			{
				if (obj is RiseAndRunLine) this.Controls.Remove(obj as RiseAndRunLine);
			}
			this.Controls.ResumeDeletes();
		}

		/// <summary>
		/// Returns the larger of one screen pixel in sketch units (1 / magnification) and one snap
		/// step (SnapPrecision * PixelsPerUnit). At magnification 2, precision 0.25 and 12 pixels
		/// per unit, the values are 0.5 and 3, so the result is 3.
		/// </summary>
		private float OnePixelDistanceInPriveNexUnitsOrOneSnap()
		{
			var tempVal = 1 / GetSketchPadMagnification(); // default to one pixel
			var val2 = (this.SnapPrecision * UOM.PixelsPerUnit); // should be at least one snap.
			return (float)System.Math.Max(tempVal, val2);
		}

		/// <summary>
		/// X and Y are rounded independently, each to the nearest snap step.
		/// </summary>
		internal PointF SnapPointToGrid(PointF p)
		{
			return new PointF(this.SnapDistance(p.X), this.SnapDistance(p.Y)); // values snapped to grid precision
		}

		/// <summary>
		/// The step is PixelsPerUnit divided by UOM.GetPrecisionDividend(SnapPrecision), and the
		/// value is rounded to the nearest whole number of steps. With 12 pixels per unit and a
		/// dividend of 4, the step is 3, so 7.4 becomes 2 steps, or 6. Math.Round sends an exact
		/// half to the even step.
		/// </summary>
		internal float SnapDistance(float val)
		{
			double gridSpacing = PriveNex.UOMs.UOM.GetPrecisionDividend(this.SnapPrecision);
			double correctedValue = val / (UOM.PixelsPerUnit / gridSpacing);
			correctedValue = System.Math.Round(correctedValue);
			correctedValue = correctedValue * (UOM.PixelsPerUnit / gridSpacing);
			return Convert.ToSingle(correctedValue);
		}

		/// <summary>
		/// The direction is rounded to the nearest multiple of SnapToAngleDegrees. With 45 degrees
		/// the step is PI/4, so a 50-degree drag becomes 45. When snapDistance is true the length
		/// is also snapped. Otherwise the full length is kept and the resulting offset is
		/// grid-snapped per coordinate. Callers use this only when SnapToAngleDegrees is nonzero.
		/// </summary>
		private PointF GetSnapToAnglePoint(PointF origin, PointF pointToSnap, bool snapDistance)
		{
			float distance;
			if (snapDistance)
			{
				distance = this.SnapDistance(Math.Distance(origin, pointToSnap));
			}
			else
			{
				distance = Math.Distance(origin, pointToSnap);
			}
			var anglePerDegree = (float)180 / SnapToAngleDegrees;
			double radians = Convert.ToDouble(Convert.ToInt32(Math.RadiansToPoint(origin, pointToSnap) / ((System.Math.PI / anglePerDegree))) * (System.Math.PI / anglePerDegree));
			var translationPoint = new PointF(Convert.ToSingle(distance * System.Math.Cos(radians)), Convert.ToSingle(distance * System.Math.Sin(radians)));

            if (snapDistance)
            {
                return Math.AddPoints(origin, translationPoint);
            }
            else
            {
                return Math.AddPoints(origin, SnapPointToGrid(translationPoint)); // only the angle should be changed.
            }
		}

		/// <summary>
		/// The dragged point, its connected point and the other end of its own line are excluded,
		/// so a point cannot snap onto itself or its own line. Constants.NullPoint means nothing
		/// was close enough at the current magnification.
		/// </summary>
		private PointF GetClosestPoint(PointF locationToSnap, Point pointToIgnore)
		{
			var magnification = GetSketchPadMagnification();
			List<SketchObject> ignoreObjects = new List<SketchObject>();
			if (pointToIgnore != null)
			{
				ignoreObjects.Add(pointToIgnore);
				if (pointToIgnore.ConnectedPoint != null)
				{
					ignoreObjects.Add(pointToIgnore.ConnectedPoint);
				}
				if (pointToIgnore.OtherPoint() != null)
				{
					ignoreObjects.Add(pointToIgnore.OtherPoint());
				}
			}
			Point closestPoint = (Point)PointScreen.GetObjectAtPoint(this, locationToSnap, true, ignoreObjects.ToArray(), magnification);
			if (closestPoint != null)
			{
				return closestPoint.Location;
			}
			else
			{
				return Constants.NullPoint;
			}
		}

		/// <summary>
		/// Finds the line nearest the location, skipping up to two lines, and projects the location
		/// perpendicularly onto it. It then walks in snap steps from Start and separately from End,
		/// while the step stays within the line's bounds, keeping the step point nearest the
		/// projection. The result is therefore a whole number of snap steps from an end point. When
		/// no line is close, the result is Constants.NullPoint and closestLine is null.
		/// </summary>
		private PointF GetSnapPointOnClosestLine(PointF locationToSnap, Line lineToIgnore, Line secondaryLineToIgnore, out Line closestLine)
		{
			closestLine = PointScreen.GetLineAtPoint(this, locationToSnap, lineToIgnore, secondaryLineToIgnore, GetSketchPadMagnification(), false);
			if (closestLine == null) return Constants.NullPoint;
			// snap the point to the closest line.
			// this returns the grid increment closest to the selected point
			PointF snappedLineLocation = Math.GetPerpendicularPointOnLine(closestLine, locationToSnap);
			PointF closestLineLocation = closestLine.Start.Location;

			PointF moveDownLineLocation = closestLine.Start.Location;
			// Each walk ends only when a step leaves the line's bounds, so it relies on
			// SnapPrecision * PixelsPerUnit being a positive step.
			while (closestLine.IsPointWithinBoundsOfStartAndEnd(moveDownLineLocation))
			{
				if (Math.Distance(moveDownLineLocation, snappedLineLocation) < Math.Distance(closestLineLocation, snappedLineLocation))
				{
					closestLineLocation = moveDownLineLocation;
				}
				moveDownLineLocation = this.GetNextSnapPointOnLine(closestLine, moveDownLineLocation, true);
			}

            moveDownLineLocation = closestLine.End.Location;
			while (closestLine.IsPointWithinBoundsOfStartAndEnd(moveDownLineLocation))
			{
				if (Math.Distance(moveDownLineLocation, snappedLineLocation) < Math.Distance(closestLineLocation, snappedLineLocation))
				{
					closestLineLocation = moveDownLineLocation;
				}
				moveDownLineLocation = this.GetNextSnapPointOnLine(closestLine, moveDownLineLocation, false);
			}

			return closestLineLocation;
		}

		/// <summary>
		/// This goes to the next possible snap point
		/// </summary>
		/// <param name="line"></param>
		/// <param name="pointOnLine"></param>
		/// <returns></returns>
		private PointF GetNextSnapPointOnLine(Line line, PointF pointOnLine, bool fromStart)
		{
			PointF modifiedPoint = pointOnLine;
			// get the next snap point on the line
			if (line.IsVertical())
			{
				if (line.IsUp())
				{
					modifiedPoint.X = pointOnLine.X;
					modifiedPoint.Y += (this.SnapPrecision * UOM.PixelsPerUnit);
				}
				else // assume down
				{
					modifiedPoint.X = pointOnLine.X;
					modifiedPoint.Y -= (this.SnapPrecision * UOM.PixelsPerUnit);
				}
			}
			else if (line.IsHorizontal())
			{
				if (line.IsRight())
				{
					modifiedPoint.X += (this.SnapPrecision * UOM.PixelsPerUnit);
					modifiedPoint.Y = pointOnLine.Y;
				}
				else // assume left
				{
					modifiedPoint.X -= (this.SnapPrecision * UOM.PixelsPerUnit);
					modifiedPoint.Y = pointOnLine.Y;
				}
			}
			else // a regular line
			{
				// move up
				if (line.IsUp())
				{
					float ysin = (float)System.Math.Sin(line.AngleAsRadians) * (this.SnapPrecision * UOM.PixelsPerUnit);
                    if (fromStart)
                        modifiedPoint.Y -= ysin;
                    else
                        modifiedPoint.Y += ysin;
				}
				else // assume down
				{
					float ysin = (float)System.Math.Sin(line.AngleAsRadians) * (this.SnapPrecision * UOM.PixelsPerUnit);
                    if (fromStart)
                        modifiedPoint.Y -= ysin;
                    else
                        modifiedPoint.Y += ysin;
				}

				// move right
				if (line.IsRight())
				{
					float xcos = (float)System.Math.Cos(line.AngleAsRadians) * (this.SnapPrecision * UOM.PixelsPerUnit);
                    if (fromStart)
                        modifiedPoint.X += xcos;
                    else
                        modifiedPoint.X -= xcos;
				}
				else // assume left
				{
					float xcos = (float)System.Math.Cos(line.AngleAsRadians) * (this.SnapPrecision * UOM.PixelsPerUnit);
                    if (fromStart)
                        modifiedPoint.X += xcos;
                    else
                        modifiedPoint.X -= xcos;
				}

			}

			return modifiedPoint;
		}

		/// <summary>
		/// Bundles the arguments of the long Snap overload. All flags default to true. An empty
		/// basePoint disables distance snapping, because Snap requires a real base point for it.
		/// </summary>
		internal class SnappingOptions
		{
			internal PointF basePoint = PointF.Empty;
			internal PointF locationToSnap = PointF.Empty;
			internal Point pointToSnap = null;
			internal SketchObject ignoreObject = null;
			internal bool snapAngleIfApplicable = true;
			internal bool smartSnapToOtherPointsInSketch = true;
			internal bool doDistanceSnap = true;
			internal bool doRiseAndRunSnap = true;
		}

		internal PointF Snap(SnappingOptions options)
		{
            return this.Snap(options.basePoint, options.locationToSnap, options.pointToSnap, options.ignoreObject, options.snapAngleIfApplicable, options.smartSnapToOtherPointsInSketch, options.doDistanceSnap, options.doRiseAndRunSnap);
		}

        /// <summary>
        /// Keeps both distance snapping and grid or angle snapping on.
        /// </summary>
        internal PointF Snap(PointF basePoint, PointF locationToSnap, Point pointToSnap, SketchObject ignoreObject, bool snapAngleIfApplicable, bool smartSnapToOtherPointsInSketch)
		{
            return this.Snap(basePoint, locationToSnap, pointToSnap, ignoreObject, snapAngleIfApplicable, smartSnapToOtherPointsInSketch, true, true);
        }

        /// <summary>
        /// Builds every candidate and then applies a fixed priority: an existing point, then a step
        /// on a nearby line, then alignment with other points, then whichever of the grid and
        /// distance snaps lies closer. When the grid and distance candidates are equally close, the
        /// distance snap wins. Each unused candidate stays at Constants.NullPoint.
        /// </summary>
        internal PointF Snap(PointF basePoint, PointF locationToSnap, Point pointToSnap, SketchObject ignoreObject, bool snapAngleIfApplicable, bool smartSnapToOtherPointsInSketch, bool doDistanceSnap, bool doRiseAndRunSnap)
		{
			// no snap is a "Null point"
			PointF noSnap = Constants.NullPoint;

			// 1st snap to nearby points (highest priority)
			PointF otherPointSnapLocation = Constants.NullPoint;
			otherPointSnapLocation = this.GetClosestPoint(locationToSnap, pointToSnap);

			// snap to the line I am moving off origin at (secondary priority)
			PointF snapToSameLocationLineSnapPoint = noSnap;
			Line lineToSnapTo = null;
			if (pointToSnap != null && pointToSnap.ConnectedPoint != null)
			{
				snapToSameLocationLineSnapPoint = this.GetSnapPointOnClosestLine(locationToSnap, pointToSnap.ParentLine, pointToSnap.ConnectedPoint.ParentLine, out lineToSnapTo);
			}
			else if (pointToSnap != null)
			{
				snapToSameLocationLineSnapPoint = this.GetSnapPointOnClosestLine(locationToSnap, pointToSnap.ParentLine, null, out lineToSnapTo);
			}
			else
            {
                snapToSameLocationLineSnapPoint = this.GetSnapPointOnClosestLine(locationToSnap, null, null, out lineToSnapTo);
            }

			// getting the standard "grid snap" next (lower priority)
			PointF gridSnappedLocation = noSnap;
			// The grid snap is measured from basePoint, so the grid is aligned to where the drag
			// began. With base (5,5), location (12.4,9) and step 3, the offset (7.4,4) snaps to
			// (6,3), giving (11,8). Angle snapping replaces it when an angle is set and allowed,
			// unless the dragged point is connected to another point.
			if (doRiseAndRunSnap)
			{
				if (!(this.SnapToAngleDegrees != 0 && snapAngleIfApplicable != false) || (pointToSnap != null && pointToSnap.ConnectedPoint != null))
				{
					PointF subtractedPoint = Math.SubtractPoints(locationToSnap, basePoint);
					subtractedPoint = SnapPointToGrid(subtractedPoint);
					gridSnappedLocation = Math.AddPoints(subtractedPoint, basePoint);
				}
				else
				{
					gridSnappedLocation = GetSnapToAnglePoint(basePoint, locationToSnap, false);
				}
			}
			// now getting the distance snapped location
			PointF distanceSnapLocation = Constants.NullPoint;
			// Distance snapping needs both a real base point and a dragged point. It keeps the
			// drag direction and rounds only the length, or also rounds the angle when angle
			// snapping applies.
			if (doDistanceSnap)
			{
				if (basePoint != PointF.Empty && basePoint != Constants.NullPoint)
				{
					if (pointToSnap != null)
					{
						if (!(this.SnapToAngleDegrees != 0 && snapAngleIfApplicable != false) || pointToSnap.ConnectedPoint != null)
						{
							float angle = (float)Math.RadiansToPoint(basePoint, locationToSnap);
							float distance = Math.Distance(basePoint, locationToSnap);
							distance = SnapDistance(distance);
							distanceSnapLocation = Math.PointAngleDistance(basePoint, angle, distance);
						}
						else
						{
							distanceSnapLocation = GetSnapToAnglePoint(basePoint, locationToSnap, true);
						}
					}
				}
			}

			// Next we should get possible snap from smart snapping to points on sketch
			PointF smartSnappedLocationFromPoints = noSnap;
			if (smartSnapToOtherPointsInSketch)
			{
				Point ignorePoint1 = pointToSnap;
				Point ignorePoint2 = pointToSnap == null ? null : pointToSnap.ConnectedPoint;

				// The alignment search falls back to the closer of the grid and distance
				// candidates. When the distance candidate wins, single-axis snapping is not
				// allowed, so the snapped length cannot be broken on one axis.
				var defaultSnap = gridSnappedLocation;
                bool canBeParitalSnap = true;
				if (distanceSnapLocation != Constants.NullPoint)
				{
					var tempDistance = Math.Distance(locationToSnap, gridSnappedLocation);
					var tempDistance2 = Math.Distance(locationToSnap, distanceSnapLocation);
					if (tempDistance2 < tempDistance)
					{
						defaultSnap = distanceSnapLocation;
						canBeParitalSnap = false; // partial snap is not allowed because the distance it is greater than the normal snap
					}
				}
				smartSnappedLocationFromPoints = this.GetSnapPointFromOtherPointsOnSketch(locationToSnap, ignorePoint1, ignorePoint2, defaultSnap, canBeParitalSnap);
			}

			// Now calculate which snap has the highest priority:
			PointF snapLocation = locationToSnap;
			if (otherPointSnapLocation != noSnap)
			{
				snapLocation = otherPointSnapLocation;
				Debug.WriteLineIf(this.snappingDebug, "SNAP: to another point");
			}
			else if (snapToSameLocationLineSnapPoint != noSnap)
			{
				snapLocation = snapToSameLocationLineSnapPoint;
				Debug.WriteLineIf(this.snappingDebug, "SNAP: to a point on another line");
			}
			else if (smartSnappedLocationFromPoints != noSnap)
			{
				snapLocation = smartSnappedLocationFromPoints;
				Debug.WriteLineIf(this.snappingDebug, "SNAP: to another point in the sketch");
			}
			else if (distanceSnapLocation == Constants.NullPoint)
			{
				snapLocation = gridSnappedLocation;
				Debug.WriteLineIf(this.snappingDebug, "SNAP: Normal");
			}
			else
			{
				var tempDistance = Math.Distance(locationToSnap, gridSnappedLocation);
				var tempDistance2 = Math.Distance(locationToSnap, distanceSnapLocation);
				if (tempDistance < tempDistance2)
				{
					snapLocation = gridSnappedLocation;
					Debug.WriteLineIf(this.snappingDebug, "SNAP: Normal");
				}
				else
				{
					snapLocation = distanceSnapLocation;
					Debug.WriteLineIf(this.snappingDebug, "SNAP: Normal (distance)");
				}
			}

			Debug.WriteLineIf(this.snappingDebug, "Base Point: " + locationToSnap.ToString() + " snapped to " + snapLocation.ToString() + " snapAngleIfApplicable: " + snapAngleIfApplicable.ToString());

			return snapLocation;
		}

		/// <summary>
		/// Scans every line's start point, and its end point when that end has no connected point,
		/// skipping the two ignored points. X and Y matches are tracked separately, each threshold
		/// starting at one pixel or one snap step and shrinking to the closest match. Because the
		/// comparison is &lt;=, a later equally close point wins.
		/// </summary>
		private PointF GetSnapPointFromOtherPointsOnSketch(PointF locationToSnap, Point ignorePoint1, Point ignorePoint2, PointF defaultSnap, bool allowPartialSnap)
		{
			var foundXSnap = false;
			var foundYSnap = false;
			var val = defaultSnap; // start with the current grid location
			// the minimum value we will snap to is either if once grid or one pixel
			var minDistanceToSnap = this.OnePixelDistanceInPriveNexUnitsOrOneSnap();
			var minYDistanceFound = OnePixelDistanceInPriveNexUnitsOrOneSnap();

			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if ((ignorePoint1 == null || line.Start != ignorePoint1) && (ignorePoint2 == null || line.Start != ignorePoint2))
					{
						var xdistance = System.Math.Abs(line.Start.Location.X - locationToSnap.X);
						var ydistance = System.Math.Abs(line.Start.Location.Y - locationToSnap.Y);
						if (xdistance <= minDistanceToSnap)
						{
							minDistanceToSnap = xdistance;
							val.X = line.Start.Location.X;
							foundXSnap = true;
						}
						if (ydistance <= minYDistanceFound)
						{
							minYDistanceFound = ydistance;
							val.Y = line.Start.Location.Y;
							foundYSnap = true;
						}
					}
					if (line.End.ConnectedPoint == null && (ignorePoint1 == null || line.End != ignorePoint1) && (ignorePoint2 == null || line.End != ignorePoint2))
					{
						var xdistance = System.Math.Abs(line.End.Location.X - locationToSnap.X);
						var ydistance = System.Math.Abs(line.End.Location.Y - locationToSnap.Y);
						if (xdistance <= minDistanceToSnap)
						{
							minDistanceToSnap = xdistance;
							val.X = line.End.Location.X;
							foundXSnap = true;
						}
						if (ydistance <= minYDistanceFound)
						{
							minYDistanceFound = ydistance;
							val.Y = line.End.Location.Y;
							foundYSnap = true;
						}
					}
				}
			}

			// let's return a not null value for what was found:
			if (foundXSnap && foundYSnap)
			{
				return val; // there was an x and y found to snap.
			}
			else if (foundXSnap && allowPartialSnap)
			{
				return new PointF(val.X, defaultSnap.Y);
			}
			else if (foundYSnap && allowPartialSnap)
			{
				return new PointF(defaultSnap.X, val.Y);
			}
			else
			{
				return Constants.NullPoint;
			}
		}

		/// <summary>
		/// Shows two rulers that split the nearest line at its snap point: the first runs from
		/// Start to the snap point and the second from the snap point to End. New rulers are
		/// created only when the line changes and the wall tool's ShowSplitLines option is on. Both
		/// rulers hide when the snap point sits on an end, which would make one segment empty.
		/// </summary>
		internal void DisplayRiseAndRunRulersOnSketch(PointF pointOnSketch, Line lineToIgnore, Line secondaryLineToIgnore)
		{
			var snapPoint = Constants.NullPoint;
			Line closestLine = null;
			// first lets get the closest line on the Sketch
			snapPoint = this.GetSnapPointOnClosestLine(pointOnSketch, lineToIgnore, secondaryLineToIgnore, out closestLine);

			// if no close line was found remove the RiseAndRunLines and return
			if (closestLine == null)
			{
				this.RemoveRiseAndRunLines();
				return;
			}

			// the line to use to drag the ruler on is found, so the at least the end points are known.
			// ruler 1 = the rise, ruler two is the run.
			if (!(this.lineForRiseAndRun == closestLine))
			{
				this.RemoveRiseAndRunLines();
				this.lineForRiseAndRun = closestLine;
				if (this.connectedLineRuler1 == null && PriveNex.ApplicationSettings.WallToolOptions.ShowSplitLines)
				{
					this.connectedLineRuler1 = new RiseAndRunLine(this);
					this.connectedLineRuler1.Direction = RiseAndRunDirection.Parallel;
				}
				if (this.connectedLineRuler2 == null && PriveNex.ApplicationSettings.WallToolOptions.ShowSplitLines)
				{
					this.connectedLineRuler2 = new RiseAndRunLine(this);
					this.connectedLineRuler2.Direction = RiseAndRunDirection.Parallel;
				}
			}
			if (this.connectedLineRuler1 != null && this.connectedLineRuler2 != null)
			{
				// The orientation is taken from the parent area, so the rulers follow the area's
				// winding direction.
				this.connectedLineRuler1.Visible = (closestLine.Start.Location != snapPoint && closestLine.End.Location != snapPoint);
				this.connectedLineRuler2.Visible = (closestLine.Start.Location != snapPoint && closestLine.End.Location != snapPoint);
				this.connectedLineRuler1.StartingPoint = closestLine.Start.Location;
				this.connectedLineRuler1.EndingPoint = snapPoint;
				this.connectedLineRuler1.IsLineClockwise = closestLine.ParentArea.IsClockWise;
				this.connectedLineRuler2.StartingPoint = snapPoint;
				this.connectedLineRuler2.EndingPoint = closestLine.End.Location;
				this.connectedLineRuler2.IsLineClockwise = closestLine.ParentArea.IsClockWise;
				this.connectedLineRuler1.Invalidate();
				this.connectedLineRuler2.Invalidate();
			}
		}

		#endregion

		internal void SelectRectangle(RectangleF rect)
		{
			this.OnRectangularSelection(rect);
		}

		/// <summary>
		/// This is primarly used for RapidKey(s)
		/// </summary>
		/// <param name="currentLocation"></param>
		/// <returns></returns>
		internal float GetNextLeft(PointF currentLocation)
		{
			float nextLocation = currentLocation.X;
			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (line.Start.X < currentLocation.X)
					{
						if (nextLocation == currentLocation.X || line.Start.X > nextLocation)
						{
							nextLocation = line.Start.X;
						}
					}
					if (line.End.X < currentLocation.X)
					{
						if (nextLocation == currentLocation.X || line.End.X > nextLocation)
						{
							nextLocation = line.End.X;
						}
					}
				}
			}
			return nextLocation;
		}

		/// <summary>
		/// This is primarly used for RapidKey(s)
		/// </summary>
		/// <param name="currentLocation"></param>
		/// <returns></returns>
		internal float GetNextRight(PointF currentLocation)
		{
			float nextLocation = currentLocation.X;
			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (line.Start.X > currentLocation.X)
					{
						if (nextLocation == currentLocation.X || line.Start.X < nextLocation)
						{
							nextLocation = line.Start.X;
						}
					}
					if (line.End.X > currentLocation.X)
					{
						if (nextLocation == currentLocation.X || line.End.X < nextLocation)
						{
							nextLocation = line.End.X;
						}
					}
				}
			}
			return nextLocation;
		}

		/// <summary>
		/// This is primarly used for RapidKey(s)
		/// </summary>
		/// <param name="currentLocation"></param>
		/// <returns></returns>
		internal float GetNextUp(PointF currentLocation)
		{
			float nextLocation = currentLocation.Y;
			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (line.Start.Y < currentLocation.Y)
					{
						if (nextLocation == currentLocation.Y || line.Start.Y > nextLocation)
						{
							nextLocation = line.Start.Y;
						}
					}
					if (line.End.Y < currentLocation.Y)
					{
						if (nextLocation == currentLocation.Y || line.End.Y > nextLocation)
						{
							nextLocation = line.End.Y;
						}
					}
				}
			}
			return nextLocation;
		}

		/// <summary>
		/// This is primarly used for RapidKey(s)
		/// </summary>
		/// <param name="currentLocation"></param>
		/// <returns></returns>
		internal float GetNextDown(PointF currentLocation)
		{
			float nextLocation = currentLocation.Y;
			foreach (Area area in this.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (line.Start.Y > currentLocation.Y)
					{
						if (nextLocation == currentLocation.Y || line.Start.Y < nextLocation)
						{
							nextLocation = line.Start.Y;
						}
					}
					if (line.End.Y > currentLocation.Y)
					{
						if (nextLocation == currentLocation.Y || line.End.Y < nextLocation)
						{
							nextLocation = line.End.Y;
						}
					}
				}
			}
			return nextLocation;
		}

		#region Serialization

		/// <summary>
		/// This constructor is public for when you want to create a new instance, not to be called by CLR.
		/// </summary>
		public Sketch()
		{
			// New sketches start with an empty selection and empty sketch information. Everything
			// else falls back to application defaults as it is read.
			selection = new Selection(this);
            sketchInformation = new SketchInformation();
        }

		/// <summary>
		/// Saves the sketch as a PDF
		/// </summary>
		/// <param name="pdfFileName"></param>
		internal void SaveAsPDF_Internal(string pdfFileName)
		{
            // Create a new PDF document
            this.DeselectAll();
            // Selection and rulers are cleared before rendering. The frame is inset 50 from the
            // page edges and the white image area 51, leaving a one-unit slate border. The sketch
            // is rendered at three times the image area's size and scaled down into it, which
            // gives the PDF a finer raster. The bitmap passes through a PNG stream because XImage
            // loads from a stream.
            using (PdfDocument document = new PdfDocument())
            {
                document.Info.Title = "Created with PriveNex";

                // Create an empty page
                PdfPage page = document.AddPage();

                // Get an XGraphics object for drawing
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                {


                    var pageHeight = Convert.ToInt32(page.Height.Value);
                    var pageWidth = Convert.ToInt32(page.Width.Value);
                    Rectangle pageRect = new Rectangle(0, 0, pageWidth, pageHeight);
                    Rectangle frameRect = new Rectangle(0, 0, pageWidth, pageHeight);
                    Rectangle imageRect = new Rectangle(0, 0, pageWidth, pageHeight);

                    frameRect.Inflate(-50, -50);
                    imageRect.Inflate(-51, -51);

                    // draw page background and frame:
                    gfx.DrawRectangle(XBrushes.SlateGray, new XRect(frameRect.X, frameRect.Y, frameRect.Width, frameRect.Height));
                    gfx.DrawRectangle(XBrushes.White, new XRect(imageRect.X, imageRect.Y, imageRect.Width, imageRect.Height));
                    float scaleUsed = (float)0;
                    var scaleModifier = 3;
                    // convert the sketch into a bitmap:
                    using (Bitmap bmp = this.ToBitmap(imageRect.Width * scaleModifier, imageRect.Height * scaleModifier,out scaleUsed))
                    {
                        using (MemoryStream png = new MemoryStream())
                        {
                            bmp.Save(png, ImageFormat.Png);
                            png.Position = 0;
                            using (XImage img = XImage.FromStream(png))
                            {
                                gfx.DrawImage(img, imageRect.Left, imageRect.Top, imageRect.Width, imageRect.Height);
                            }
                        }
                    }

                    document.Save(pdfFileName);
                }
            }
        }

        public void Save(string filename)
        {
			this.DeselectAll();
            // Files the custom code recognises are saved through it. All others are written with
            // Native.Export, with the flag false.
            if (CustomCode.GetCustomCode().IsCustomFormat(filename)){
                CustomCode.GetCustomCode().SaveAs(filename, this);
            }
            else
            {
                using (FileStream s = new FileStream(filename, FileMode.Create))
                {
                    Native.Export(this, s, false);
                }
            }
        }
		
		/// <summary>
		/// Works on a copy, so the original sketch keeps its colors. Area fills and strokes are
		/// made transparent before rendering, and the result is passed through RSMonochrome.Convert
		/// before saving.
		/// </summary>
		public void SaveMonochromeBitmap(string filename, int width, int height) {
			var sketch = new Sketch(this);
			
			foreach(Area area in sketch.Areas) {
				area.ForeColor = Color.Transparent;
				area.BackColor = Color.Transparent;
			}
			using (Bitmap bmp = sketch.ToBitmap(width, height, null)) {
				using (Bitmap mono = RSMonochrome.Convert(bmp)) {
					mono.Save(filename);
				}
			}
		}

		public void SaveImage(string filename, int width, int height)
		{
			this.DeselectAll();
			ImageFormat format = ImageFormat.Jpeg;

			// The extension is compared in lower case. Unlisted extensions fall through to the
			// JPEG default, while .mbmp hands off to SaveMonochromeBitmap and returns.
			switch (Path.GetExtension(filename).ToLower())
			{
				case ".bmp":
					format = ImageFormat.Bmp;
					break;
				case ".mbmp":
					SaveMonochromeBitmap(filename, width, height);
					return;
				case ".gif":
					format = ImageFormat.Gif;
					break;
				case ".jpg":
					format = ImageFormat.Jpeg;
					break;
				case ".jpeg":
					format = ImageFormat.Jpeg;
					break;
				case ".png":
					format = ImageFormat.Png;
					break;
				// "new" formats specified:
				case ".emf":
					format = ImageFormat.Emf;
					break;
				case ".exif":
					format = ImageFormat.Exif;
					break;
				case ".tiff":
					format = ImageFormat.Tiff;
					break;
				case ".wmf":
					format = ImageFormat.Wmf;
					break;
			}

			using (Bitmap bmp = this.ToBitmap(width, height, null))
			{
				bmp.Save(filename, format);
			}
		}

		public string ToBase64String()
		{
			// Uses the same Native.Export as file saving, but with the flag true.
			byte[] data = this.GetBytes();
			return Convert.ToBase64String(data, 0, data.Length);
		}

        public static Sketch OpenFromFile(string filename)
		{
            // Throws unless the desktop is registered or in its free trial. The format is chosen
            // from the content first: a leading '{' means JSON, and a fixed base64 prefix means
            // encoded native data. Only then is the custom-format check by file name applied, and
            // native import is the last fallback. A custom conversion that yields null makes this
            // method return null.
            if (!ApplicationSettings.IsDesktopRegistered && !ApplicationSettings.IsInFreeTrial)
                throw new PriveNexNotRegisteredException("PriveNex is not registered.");
			Sketch s;
            string data = System.IO.File.ReadAllText(filename);

			// get the file contents to see if the file is a base 64 encoded string
			// inside the EPR file
			if (data[0] == '{')
				s = FromBaseJSONString(data);
			else if (data.StartsWith("AAEAAAD"))
            {
				s = FromBase64String(data);
            }
            // for decypting any custom formats:
            else if (CustomCode.GetCustomCode().IsCustomFormat(filename))
            {
                s = CustomCode.GetCustomCode().ConvertDataToSketch(data, true);
                if (s == null)
					return null;
            }
            else
                s = Native.Import(new FileStream(filename, FileMode.Open), false);

			// setting up lines from .EPR file
			foreach (Area area in s.Areas)
			{
				foreach (Line line in area.Lines)
				{
					line.UpdateProperties();
				}
			}

			return s;
		}
        
        /// <summary>
        /// Returns a new sketch and leaves this instance unchanged.
        /// </summary>
        public Sketch LoadBase64String(string sketchData)
		{
			return FromBase64String(sketchData);
		}

        public ArrayList AllAreas
        {
            get
            {
                // A new ArrayList is built on each call, so adding to or removing from it does not
                // change Areas. The area objects themselves are shared.
                return new ArrayList(this.Areas.GetInnerList());
            }
        }

		public static Sketch FromBase64String(string sketchData)
        {
            // Spaces are removed before decoding, and the bytes are then imported as native data.
            var base64string = sketchData.Replace(" ", "");
			return Native.Import(new System.IO.MemoryStream(Convert.FromBase64String(base64string)), false);
		}

		public static Sketch FromBaseJSONString(string sketchData)
		{
			Sketch s = WebImport.Convert(sketchData);
			return s;
		}

		/// <summary>
		/// All ToBitmap overloads end in the five-argument version, using Bounds as the frame
		/// unless a frame is given.
		/// </summary>
		internal Bitmap ToBitmap(int width, int height, out float scaleUsed)
		{
			return ToBitmap(width, height, out scaleUsed, null);
		}

		public Bitmap ToBitmap(int width, int height)
		{
			return ToBitmap(width, height, null);
		}

		internal Bitmap ToBitmap(int width, int height, Graphics g)
		{
			float scaleUsed;
			return ToBitmap(width, height, out scaleUsed, g);
		}

		internal Bitmap ToBitmap(int width, int height, out float scaleUsed, Graphics g)
		{
            return ToBitmap(width, height, out scaleUsed, g, this.Bounds);
		}

        internal Bitmap ToBitmap(int width, int height, out float scaleUsed, Graphics g, RectangleF frame)
        {
            // Each dimension is capped at 10000, and a log entry records the requested size.
            if (width > 10000)
            {
                RSLogging.Log("Attempt to create a bitmap of width " + width.ToString() + " the maximum allowed is 10,000.");
                width = 10000;
            }
            if (height > 10000)
            {
                RSLogging.Log("Attempt to create a bitmap of height " + height.ToString() + " the maximum allowed is 10,000.");
                height = 10000;
            }

            Bitmap bmp;

            if (g == null)
            {
                bmp = new Bitmap(width, height);
            }
            else
            {
                // When a Graphics is supplied, the bitmap takes its resolution from it.
                bmp = new Bitmap(width, height, g);
            }

            Graphics graphics =
                Graphics.FromImage(bmp);

            // The smaller of the two ratios is used, so the whole frame fits. A 200x100 frame in a
            // 1000x800 bitmap gives 5 and 8, so the scale is 5.
            if (height / frame.Height < width / frame.Width)
            {
                scaleUsed = height / frame.Height;
            }
            else
            {
                scaleUsed = width / frame.Width;
            }

            // A frame with zero width or height produces an infinite ratio. A blank bitmap is then
            // returned without drawing.
            if (Single.IsInfinity(scaleUsed))
            {
                return bmp;
            }
            else
            {

                Rectangle area = new Rectangle(0, 0, width, height);

                Frame.DrawSketch(area, graphics, this, scaleUsed, true);

                return bmp;
            }
		}

		private byte[] GetBytes()
		{
			// Serialises with Native.Export, flag true, into memory and returns the raw bytes.
			MemoryStream output = new MemoryStream();
			Native.Export(this, output, true);
			return output.ToArray();
		}


		#endregion

		#region ISketch Members
		/// <summary>
		/// Performs a deep copy of the sketch returning an object.
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			// A deep copy made through the copy constructor.
			return new Sketch(this);
		}
		#endregion

        public bool VisualEffects
        {
            get
            {
                // Backed by ApplicationSettings, so the value is shared across sketches. The
                // change event fires only when the value actually changes.
                return ApplicationSettings.VisualEffects;
            }

            set
            {
                if (value != ApplicationSettings.VisualEffects)
                {
                    ApplicationSettings.VisualEffects = value;
                    this.OnVisualEffectsChanged();
                }
            }
        }

        public event Action<bool> VisualEffectsChanged;
        protected virtual void OnVisualEffectsChanged()
        {
            if (VisualEffectsChanged != null)
            {
                this.VisualEffectsChanged(VisualEffects);
            }
        }

        /// <summary>
        /// The host supplies its container through this. Container is null when no handler is
        /// attached.
        /// </summary>
        public event Func<ContainerControl> GetContainer;
        internal ContainerControl Container
        {
            get
            {
                ContainerControl con = null;
                if (this.GetContainer != null)
                {
                    con = GetContainer();
                }
                return con;
            }
        }

		/// <summary>
		/// Gets the SketchPad magnification which is how zoomed the context is. 1 is 100% no zoom. 1.1 is 110% which would be slightly zoomed.
		/// </summary>
		/// <returns></returns>
		internal float GetSketchPadMagnification()
		{
			// Returns 1, meaning no zoom, when no pad handler is attached or the handler returns
			// null.
			float magnification = 1;
			if (this.SketchPadEvent != null)
			{
				SketchPad pad = this.SketchPadEvent();
				if (pad != null)
				{
					magnification = pad.Magnification;
				}
			}

			return magnification;
		}

		internal SketchPad GetSketchPad()
		{
			if (this.SketchPadEvent == null)
			{
				return null;
			}
			else
			{
				return this.SketchPadEvent();
			}
		}

        private int lastSnapToAngleDegrees
        {
            get
            {
                return ApplicationSettings.SnapToAngleDegrees;
            }
            set
            {
                ApplicationSettings.SnapToAngleDegrees = value;
            }
        }

        /// <summary>
        /// Lazily falls back to the application default unit, caching it on first read.
        /// </summary>
        private PriveNex.UOMs.UOM uom
        {
            get
            {
                if (_uom == null)
                {
                    _uom = ApplicationSettings.UOM;
                }
                return _uom;
            }
            set
            {
                _uom = value;
            }
        }

        /// <summary>
        /// Has no per-sketch storage. Reads and writes go straight to ApplicationSettings.
        /// </summary>
        private float snapPrecision
        {
            get
            {
                return ApplicationSettings.SnapPrecision;
            }
            set
            {
                ApplicationSettings.SnapPrecision = value;
            }
        }

        /// <summary>
        /// Unlike the snap settings, this is per sketch once it has been read. The application
        /// default only seeds it.
        /// </summary>
        private bool gridLines
        {
            get
            {
                if (!this._gridLines.HasValue)
                {
                    this._gridLines = ApplicationSettings.GridLines;
                }
                return this._gridLines == true ? true : false;
            }
            set
            {
                this._gridLines = value;
            }
        }

        /// <summary>
        /// Has no per-sketch storage. Reads and writes go straight to ApplicationSettings.
        /// </summary>
        private int snapToAngleDegrees
        {
            get
            {
                return ApplicationSettings.SnapToAngleDegrees;
            }

            set
            {
                ApplicationSettings.SnapToAngleDegrees = value;
            }
        }

        public Image PhotoMetricsImage
        {
            get { return _photoMetricsImage; }
            // Repaints both the old and the new photo area, except while deserializing. A non-null
            // image resets the drawn size to its pixel size and moves it to the origin, while
            // assigning null leaves the old size and location. Changes are made under a lock on
            // the sketch, as in the scale and location setters.
            set
            {
                lock (this)
                {
                    if (!this.Deserializing) this.Invalidate();
                    if (value != null)
                    {
                        _photoMetricsImageScale = new SizeF(Convert.ToSingle(value.Size.Width), Convert.ToSingle(value.Size.Height));
                        _photoMetricsImageLocation = new PointF(0, 0);
                    }
                    _photoMetricsImage = value;
                    if (!this.Deserializing) this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the image background transparency to be applied (haze). 
        /// </summary>
        public int ImageTransparency
        {
            get { return _photoMetricsImageTransparency; }
            set
            {
                // Values outside 0..255 are rejected before anything changes.
                if (value < 0 || value > 255) throw new Exception("Transparency must be an integer between 0 and 255.");
                _photoMetricsImageTransparency = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the scale of the Photo Metrics Image at full size 1 is full size. This controls the scale of the Image.
        /// </summary>
        public SizeF PhotoMetricsImageScale
        {
            get
            {
                return _photoMetricsImageScale;
            }
            // Invalidates before and after the change, so both the old and the new extent repaint.
            // Both invalidations are skipped while deserializing.
            set
            {
                lock (this)
                {
                    if (!this.Deserializing)
					{
						this.Invalidate();
					}
					_photoMetricsImageScale = value;
					if (!this.Deserializing)
					{
						this.Invalidate();
					}
                }
            }
        }

        /// <summary>
        /// Gets the Image background bounds of the image as a rectangle.
        /// </summary>
        public RectangleF ImageBounds
        {
            get
            {
                // The rectangle starts at ImageLocation and uses the drawn scale as its size, in
                // sketch coordinates.
                return new RectangleF(this.ImageLocation, this.PhotoMetricsImageScale);
            }
        }

        /// <summary>
        /// Gets or sets the Image location.
        /// </summary>
        public PointF ImageLocation
        {
            get
            {
                return _photoMetricsImageLocation;
            }
            set
            {
                // Invalidates unconditionally. Deserialize writes the backing field directly
                // instead of going through this setter.
                lock (this)
                {
                    this.Invalidate();
                    _photoMetricsImageLocation = value;
                    this.Invalidate();
                }
            }
        }

		/// <summary>
		/// Sets the scale of the image in one float. A setting of 1 is full size.
		/// </summary>
		public float PhotoMetricsScaleFactor
		{
			set
			{
                // Multiplies the photo's pixel size by one factor, so 800x600 at 0.5 becomes
                // 400x300. A photo must be set before this is used.
                this.PhotoMetricsImageScale = new SizeF(PhotoMetricsImage.Width * value, PhotoMetricsImage.Height * value);
			}
		}

		#region ISketch Members


		/// <summary>
		/// Sets the current Desktop serial number
		/// </summary>
		public string SerialNumber
		{
			set
			{
                // Only writes the application setting. Nothing on the sketch changes.
                ApplicationSettings.DesktopSerialNumber = value;
			}
		}

		/// <summary>
		/// Sets the username based on the serial number.
		/// </summary>
		public string UserName
		{
			set
			{
                // Only writes the application setting. Nothing on the sketch changes.
                ApplicationSettings.DesktopUserName = value;
			}
		}

		public bool IsRegistered
		{
			get
			{
                // A sketch with a nonzero SketchID counts as registered even when the desktop is
                // not.
                return this.SketchID != 0 || ApplicationSettings.IsDesktopRegistered;
			}
		}

        public SketchInformation SketchInformation
        {
            get
            {
                // Never null after construction, loading or copying, because each of those paths
                // fills it.
                return this.sketchInformation;
            }
        }

        public void UpdateAllAreas()
        {
            // Recomputes area statistics only. Unlike the UOM setter, line properties are not
            // recomputed here.
            foreach (Area area in this.Areas)
            {
                area.UpdateStatistics();
            }
        }

		public Sketch FromAreaSketch(string AreaSketchXML)
		{
			// A static import that returns a new sketch and leaves this instance unchanged.
			return AreaSketch.Import (AreaSketchXML);
		}
        #endregion


		/// <summary>
		/// This is for custom stuff.
		/// </summary>
        internal bool UserCancelledOpeningCustomSketch { get;set; }

		/// <summary>
		/// The setter stores the reference as given. Only the copy constructor makes an independent
		/// list.
		/// </summary>
		public VerticalList VerticalList
		{
			get
			{
				return this.verticalList;
			}
			set
			{
				this.verticalList = value;
			}
		}

		/// <summary>
		/// These are not written by Serialize and not copied by the copy constructor.
		/// </summary>
		public string WebName { get; set; }
		public string WebSketchID { get; set; }


	}
}
