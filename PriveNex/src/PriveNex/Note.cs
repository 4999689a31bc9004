/*
 * Implements a sketch text label that draws a shaded note box while selected and deletes itself
 * when deselected with no visible text. Each constructor brackets its work with StartConstructor
 * and EndConstructor. The location constructor starts from empty text, so a note created that way
 * and left blank is removed on its first deselection. Its reported bounds and its selected look
 * are both built from the shadow and text paths it inherits, and Clone goes through the copy
 * constructor.
 */
namespace PriveNex
{
    using System;

    #region ObjCs

    using ObjClass = System.Runtime.InteropServices.ClassInterfaceAttribute;
    using ObjClassType = System.Runtime.InteropServices.ClassInterfaceType;
    using System.ComponentModel;
using System.Drawing;

    using ObjC = System.Runtime.InteropServices.ComVisibleAttribute;
    using ObjG = System.Runtime.InteropServices.GuidAttribute;
    using ObjP = System.Runtime.InteropServices.ProgIdAttribute;
    using System.Drawing.Drawing2D;
    using System.Security.Permissions;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
	#endregion
		
		#region Note
		/// <summary>
		/// Class representing a note
		/// </summary>
		[ObjC(true), ObjG("25E1FE11-5A27-4d5f-A709-1042BCDDE31C"), ObjClass(ObjClassType.AutoDual), Serializable, ObjP("Note")]
		public class Note : Label, ICloneable
		{
			#region Member Variables
			    private Color SHADDOW_COLOR = Color.Gray;
			#endregion
			/// <summary>
			/// Overloaded constructor
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="location"></param>
			/// <param name="text"></param>
			public Note(SketchObject parent, PointF location, string text) : this(parent, location) 
			{
				// Runs after the (parent, location) constructor, so the empty text set there is
				// replaced.
				Text = text;
			}
			
			/// <summary>
			/// Copy constructor
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="note"></param>
			public Note (SketchObject parent, Note note)
			: base ((Label)note)
			{
				StartConstructor();
				
				// With a null parent, as Clone passes, no parent is assigned here.
				if (parent != null)
				{
					this.Parent = parent;
				}
				
				EndConstructor();
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			public Note ()
			{
				StartConstructor();
				EndConstructor();
			}
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="location"></param>
			public Note (SketchObject parent, PointF location)
				: base(parent)
			{
				StartConstructor();
				
				AddText ("");
				Location = location;
				
				EndConstructor();
			}
			
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="info"></param>
			/// <param name="context"></param>
			public Note(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
				StartConstructor();
				EndConstructor();
			}
			
			#region selection

			internal override void OnSelectionChange(SketchObject sender, bool selected)
			{
				
				if (!selected && sender == this)
				{
					// Whitespace-only text counts as empty, so a note holding only spaces is
					// deleted too. base.OnSelectionChange still runs after Delete.
					if (this.Text.Trim().Length == 0)
					{
						Delete();
					}else
					{
						Invalidate();
					}
				}
				
				base.OnSelectionChange (sender, selected);
			}
			#endregion
			
			
			internal override RectangleF Bounds
			{
				get
				{
					RectangleF bounds = base.Bounds;
					// Covers both the shadow path and the text box path, so the shadow drawn in
					// OnDraw lies inside the reported area.
					return RectangleF.Union(this.shadowBounds.GetBounds(), this.textBounds.GetBounds());
				}
			}
			
			internal override void OnDraw(SketchDrawEventArgs e)
			{
				#region selected draw shaddow
				
                if (this.Selected && this.Visible)
                {
                    System.Drawing.Drawing2D.SmoothingMode sOld = e.Graphics.SmoothingMode;
                    // Smoothing is turned off for the shaded box and restored from sOld before
                    // base.OnDraw draws the rest.
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                    
                    // The gradient runs from black at the path's center to transparent at its
                    // edge, giving a soft shadow behind the box.
                    PathGradientBrush brush = new PathGradientBrush(this.shadowBounds);

                    brush.CenterColor = Color.Black;
                    brush.SurroundColors = new Color[]{ Color.Transparent };
                    e.Graphics.FillPath(brush, this.shadowBounds);
                    
                    
                    e.Graphics.FillPath(new SolidBrush(Constants.NoteColor), this.textBounds);

               
                    Pen pen = new Pen(Color.DarkGray);
                    // The same pen draws the solid outer border, then is switched to dashes for
                    // the inner border.
                    e.Graphics.DrawPath(pen, this.textBounds);
                    pen.DashStyle = DashStyle.Dash;
                    e.Graphics.DrawPath(pen,  this.innerTextBounds);
                    e.Graphics.SmoothingMode = sOld;
                }
				#endregion
				base.OnDraw(e);
			}

            public override object Clone()
            {
                // Passing null skips the parent assignment in the copy constructor.
                Note clone = new Note(null, this);
                return clone;
            }
            public override void MoveBy(PointF p)
            {
                Location = Math.AddPoints(Location, p);
            }
            [Browsable(false)]
						public override float RotatorHeight
			{
				get
				{
					// Half the height plus 25; a height of 40 gives 45.
					return Convert.ToSingle (this.height)/2 + 25;
				}
			}
		}
		#endregion
}
