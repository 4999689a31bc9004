/*
 * A Windows Forms strip control that draws tick marks for a range of sketch units and, when
 * VisibleMeasurement is on, shades the span between Start and End with its length as text.
 * Positions map between ruler pixels and sketch units through Offset, Magnification and
 * UOM.PixelsPerUnit. Most setters call Invalidate so OnPaint redraws. For vertical orientation the
 * graphics are rotated 90 degrees so the same horizontal drawing code runs, and the size limits
 * pin the thickness to 16 pixels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace PriveNex
{
	class Ruler : Control
	{
		float majorGridSpacing = 10.0f;
		int BorderSize = 2;
		float end = 0;
		float start = 0;
		float offset = 0;
		bool visibleMeasurement = false;
		/// <summary>
		/// Right-clicking shows this menu at the cursor; its three items are added in the
		/// constructor.
		/// </summary>
		ContextMenu rightClickMenu = new ContextMenu();
		PriveNex.UOMs.ILinearUOM uom = new PriveNex.UOMs.Standard();
		float magnification = 1.0f;
		float minorGridSpacing = 1.0f;
		Orientation orientation = Orientation.Horizontal;
		public Ruler()
		{
			
			rightClickMenu.MenuItems.Add(new MenuItem("Feet"));
			rightClickMenu.MenuItems.Add(new MenuItem("Meters"));
			rightClickMenu.MenuItems.Add(new MenuItem("Pixels"));

			// ResizeRedraw repaints the whole strip on every resize, and OptimizedDoubleBuffer
			// draws off-screen first.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
			true);
		}
		public bool VisibleMeasurement
		{
			get
			{
				return visibleMeasurement;
			}
			set
			{
				visibleMeasurement = value;
				Invalidate();
			}

		}
		public float Offset
		{
			get
			{
				return offset;
			}
			set
			{
				offset = value;
				Invalidate();
			}

		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				rightClickMenu.Show(this, e.Location);
			}
			base.OnMouseClick(e);
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float Start
		{
			get
			{
				return start;
			}
			set
			{
				// Only a changed value repaints. The 8 by 4 areas around the old and new positions
				// are invalidated, followed by the whole control.
				if (value != start)
				{
					lock (this)
					{

						Invalidate(new Rectangle(Convert.ToInt32(start - 4), 0, 8, 4));
						start = value;
						Invalidate(new Rectangle(Convert.ToInt32(start - 4), 0, 8, 4));
						Invalidate();
					}
				}
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float End
		{
			get
			{
				return end;
			}
			set
			{
				if (value != end)
				{
					lock (this)
					{
						Invalidate(new Rectangle(Convert.ToInt32(end - 4), 0, 8, 4));
						end = value;
						Invalidate(new Rectangle(Convert.ToInt32(end - 4), 0, 8, 4));
						Invalidate();
					}
				}
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UOMs.ILinearUOM UOM
		{
			get
			{
				return uom;
			}
			set
			{
				uom = value;
				Invalidate();
			}
		}

		public float Magnification
		{
			get
			{
				return magnification;
			}
			set
			{
				magnification = value;
				Invalidate();
			}
		}

		public float MinorGridSpacing
		{
			get
			{
				return minorGridSpacing;
			}
			set
			{
				minorGridSpacing = value;
				Invalidate();
			}
		}

		public float MajorGridSpacing
		{
			get
			{
				return majorGridSpacing;
			}
			set
			{
				majorGridSpacing = value;
				Invalidate();
			}
		}

		public Orientation Orientation
		{
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}
		/// <summary>
		/// Thickness is fixed at 16 pixels across the orientation and unlimited along it; assigned
		/// values are ignored.
		/// </summary>
		public override Size MaximumSize
		{
			get
			{
				if (this.Orientation == Orientation.Horizontal)
				{
					return new Size(int.MaxValue, 16);
				}
				else
				{
					return new Size(16, int.MaxValue);
				}
			}
			set
			{
				// ignore the new value;
			}	
		}
		public override Size MinimumSize
		{
			get
			{
				if (this.Orientation == Orientation.Horizontal)
				{
					return new Size(0, 16);
				}
				else
				{
					return new Size(16, 0);
				}
			}
			set
			{
				// ignore the new value;
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{

			int width;
			int height;
			// After moving the origin to the right edge and rotating 90 degrees, X runs down the
			// control. So "height" is always the length along the ruler and "width" the thickness
			// across it, as in the horizontal branch where they are swapped.
			if (this.Orientation == Orientation.Vertical)
			{
				width = this.Width;
				height = this.Height;
				e.Graphics.TranslateTransform(width, 0);
				e.Graphics.RotateTransform(90f);

			}
			else
			{
				width = this.Height;
				height = this.Width;
			}
			e.Graphics.FillRectangle(new SolidBrush(Color.White), BorderSize, BorderSize,
				height - 2 * BorderSize, width - 2 * BorderSize);

			// Sketch-unit range visible from ruler pixel 0 to the far end, each rounded up.
			int start = Convert.ToInt32(System.Math.Ceiling(ConvertRulerLocationToSketchLocation(0)));
			int end = Convert.ToInt32(System.Math.Ceiling(ConvertRulerLocationToSketchLocation(height)));

			float j = start;
			int i = 1;
			
				// Above 2000 units only the white background is drawn. Above 200 a tick is drawn
				// every 50 units, above 150 every 10, and otherwise every unit.
				if (end - start > 2000) return;

				if (end - start > 200) i = 50;
				else if (end - start > 150) i = 10;
			

			while (j <= end)
			{
				// Same mapping as ConvertSketchLocationToRulerLocation; ticks off the strip are
				// skipped, and multiples of 10 draw as longer, darker major ticks.
				float x = j * this.Magnification * this.UOM.PixelsPerUnit;
				x -= Offset * Magnification;
				if (x >= 0 && x <= height)
				{
					if ((j % 10) == 0)
					{
						e.Graphics.DrawLine(new Pen(Color.LightSlateGray),
							x, BorderSize + 2, x, (width - BorderSize * 2) - 2); //major divisions
					}
					else
					{
						e.Graphics.DrawLine(new Pen(Color.LightGray), x, BorderSize + 4, x, 
							(width - BorderSize * 2) - 4); //minor divisions
					}
				}
				j += i;
			}
			
				
				if (!this.VisibleMeasurement)
				{
					return;
				}
				if (this.Start == this.End)
				{
					return;
				}

				// Start and End are scaled by Magnification only, not by PixelsPerUnit, and are
				// swapped if needed so the span runs forward.
				float start2 = (this.Start - Offset)* this.Magnification;
				float end2 = (this.End - Offset) * this.Magnification;
				if ((end2) < (start2))
				{
					float t = end2;
					end2 = start2;
					start2 = t;
				}
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.LightGray)), start2, BorderSize, end2 - start2, width - BorderSize * 2);

				Font font = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold);
				SizeF size = e.Graphics.MeasureString(this.UOM.LengthMeasure((end2 - start2) / this.Magnification), font);
				// The label is centred on the span, then clamped inside the strip: length 300,
				// label 40 wide and centre 290 give 270, which moves to 260.
				float x_2 = (end2 + start2) / 2 - size.Width / 2;

				if (x_2 + size.Width > height)
				{
					x_2 = height - size.Width;
				}

				if (x_2 < 0)
				{
					x_2 = 0;
				}
				e.Graphics.DrawString(this.UOM.LengthMeasure((end2 - start2) / this.Magnification),
				   font, new SolidBrush(Color.LightSlateGray), x_2, BorderSize + 1);
				base.OnPaint(e);
			
		}

		/// <summary>
		/// Converts a ruler pixel to sketch units, the inverse of the formula below. Example:
		/// Offset 10, Magnification 2 and PixelsPerUnit 5 map pixel 0 to (0 + 20) / 2 / 5 = 2, and
		/// 2 maps back to 2·2·5 − 20 = 0.
		/// </summary>
		private float ConvertRulerLocationToSketchLocation(float rulerLocation)
		{
			return (rulerLocation + this.Offset * Magnification) / this.Magnification / this.UOM.PixelsPerUnit;
		}
		private float ConvertSketchLocationToRulerLocation(float sketchLocation)
		{
			return sketchLocation * Magnification * UOM.PixelsPerUnit - this.Offset * Magnification;
		}
	}
}
