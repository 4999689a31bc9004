using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel ;
using System.Security.Permissions;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

namespace Chanalyzer
{
	/// <summary>
	/// Track bar showing the capture file span together with the play head and play tail.
	/// </summary>
	
	[ToolboxBitmap(typeof(PlayTrackBar), "Editors.MACTrackBar.MACTrackBar.bmp")]
	[DefaultEvent("ValueChanged")]
	[Description("ExportTrackBar represents an advanced track bar that is very better than the standard trackbar.")]
	[Designer(typeof(PlayTrackBarDesigner))]
	[DefaultProperty("Maximum")]

	// PlayTrackBar : Control
	// This class is basically a control for a scrollbar-like PlayTrackBar, but it is extended to display 
	// the capture start and end time (the Filetimes), and the play head and play tail (Playback times).
	// Its 'Time' property is filled with the current Time structure.
	// In OnPaint, this control draws the track line, then the file track line, then the Play bar and the Play head.
	// When the Filetimes change, UpdatePositions is called to set the positions of the play bar and play head 
	// relative to these Filetimes. 
	// UpdatePositions places this._headTrackerPos along the track line according to the ratio
	// of (play head time minus File Start Time) to (BarEndTime minus File Start Time). In playback BarEndTime is
	// the File End Time; in real time it is the File Start Time plus the PlayBarTimeSpan, which grows as the file grows.
	// The Filetimes are retained as member variables of this control.


	public class PlayTrackBar : Control
	{
	
		private const int MOUSE_WIDTH_PIX = 10;
		private const int MIN_TIME_SPAN_SEC = 30;
		bool _realTime = false;
		TrackBarBorderStyle _borderStyle = TrackBarBorderStyle.None;
		int _indentHeight = 0;
		float _headTrackerPos = 0F;
		float _tailTrackerPos = 0F;
		float _trackBarWidth = 0F;
		bool _movingHeadTrackerPos = false;
		bool _movingTailTrackerPos = false;
		bool _positionsCalculated = false;
		TimeControl _time = null;

		/// <summary>
		/// Event fires when the tail time changes.
		/// </summary>
		public event PlayTimeChangedHandler PlayTailChanged;
		/// <summary>
		/// Event fires when the head time changes.
		/// </summary>
		public event PlayTimeChangedHandler PlayHeadChanged;		

		#region Variables Declaration

		DateTime _fileStartTime = DateTime.MinValue;
		DateTime _fileEndTime = DateTime.MinValue;
		DateTime _playBarEndTime = DateTime.MinValue;
		TimeSpan _playBarTimeSpan = TimeSpan.FromSeconds(15);
		DateTime _playHeadTime = DateTime.MinValue;
		DateTime _playTailTime = DateTime.MinValue;
		DateTime _prevHeadTime = DateTime.MinValue;
		int _largeChange = 2;
		int _smallChange = 1 ;
		Color _borderColor = SystemColors.ActiveBorder;
		Size _trackerSize = new Size(MOUSE_WIDTH_PIX, 20);
		int _indentWidth = 4 ;
		int _tickHeight = 2 ;
		int _tickFrequency = 1 ;
		Color _tickColor = Color.Black;
		int _trackLineHeight = 3;
		Color _trackLineColor = SystemColors.Control;
		Color _trackLineAccentColor = Color.White;
		Color _fileTrackLineColor = SystemColors.Control;
		Color _fileTrackLineAccentColor = Color.White;
		Color _trackerColor = SystemColors.Control;
		RectangleF _highlightRect = RectangleF.Empty;
		Boolean _autoSize = true ;
		float _mouseStartPos = -1F ;
		Color _highlightColor = Color.Red;
		Color _highlightAccentColor = Color.Pink;

		
		
		RectangleF _workingRect = RectangleF.Empty;
		Size _fitSize = Size.Empty;
		
		#endregion

		public PlayTrackBar()
		{
			// Wire-up events
			MouseDown += new MouseEventHandler(OnMouseDownSlider);
			MouseUp += new MouseEventHandler(OnMouseUpSlider);
			MouseMove += new MouseEventHandler(OnMouseMoveSlider);

			// Set Control Style
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);

			//Set Default Font, Colors, Tick style and Tracker Color
			Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = Color.FromArgb(123, 125, 123);
			this.BackColor = Color.Transparent;
			this._tickColor = Color.FromArgb(148, 146, 148);
			this._tickHeight = 4;
			this._trackerColor = Color.FromArgb(24, 130, 198);
			this._trackerSize = new Size(MOUSE_WIDTH_PIX, 16);
			// The indent equals the tracker width, so a tracker centred at either end of the track
			// still lies inside the control.
			this._indentWidth = _trackerSize.Width;
			this._indentHeight = 0;
			this._trackLineColor = Color.FromArgb(90, 93, 90);
			this._trackLineHeight = 3;
			this._borderStyle = TrackBarBorderStyle.None;
			this._borderColor = SystemColors.ActiveBorder;
			this._autoSize = true;
			this.AdjustFitSize();


			// Set height of control equal to maximum height.
			this.Height = _fitSize.Height;


		}
		#region Main Properties

		/// <summary>
		/// Gets or sets the Time structure, containing the Playbartime values, properties and events 
		/// used by this control
		/// </summary>
		public TimeControl Time
		{
			get
			{
				return this._time;
			}
			set
			{
				this._time = value;
				Initialize();
			}
		}

		/// <summary>
		/// Sets whether this playbar is in realtime mode 
		/// or not (in playback)
		/// </summary>
		public bool RealTime
		{
			get
			{
				return this._realTime;
			}
			set
			{
				this._realTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the color to highlight current selection.
		/// </summary>
		public Color HighlightColor
		{
			get
			{
				return _highlightColor;
			}
			set
			{
				_highlightColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the accent color to highlight current selection.
		/// </summary>
		public Color HighlightAccentColor
		{
			get
			{
				return _highlightAccentColor;
			}
			set
			{
				_highlightAccentColor = value ;
			}
		}

		/// <summary>
		/// Gets or sets autosize property.
		/// </summary>
		[Category("Behavior"),DefaultValue(true)]
		[Description("Gets or sets the height of track line.")]
		public bool AutoSize
		{
			get
			{
				return _autoSize;
			}
			set
			{
				if(_autoSize != value)
				{				
					_autoSize = value;
					if(_autoSize)
					{
						AdjustFitSize();
						Size = _fitSize ;						
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a large distance.
		/// </summary>
		[Category("Behavior"), DefaultValue(2)]
		[Description("Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a large distance.")]
		public int LargeChange
		{
			get
			{
				return _largeChange;
			}
			set
			{
				_largeChange = value ;
				if( _largeChange <1 )
				{
					_largeChange = 1 ;
				}					
			}	
		}

		/// <summary>
		/// Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a small distance.
		/// </summary>
		[Category("Behavior"), DefaultValue(1)]
		[Description("Gets or sets a value to be added to or subtracted from the Value property when the slider is moved a small distance.")]		
		public int SmallChange
		{
			get
			{
				return _smallChange ;
			}
			set
			{
				_smallChange = value ;
				if( _smallChange <1 )
				{
					_smallChange = 1 ;
				}
			}	
		}

		

		/// <summary>
		/// Gets or sets the height of track line.
		/// </summary>
		[Category("Appearance"), DefaultValue(4)]
		[Description("Gets or sets the height of track line.")]
		public int TrackLineHeight
		{
			get
			{
				return _trackLineHeight ;
			}
			set
			{
				if(_trackLineHeight != value)
				{				
					_trackLineHeight = value ;
					// The track line height is kept within 1..tracker height.
					if( _trackLineHeight <1 )
					{
						_trackLineHeight = 1 ;
					}
					if( _trackLineHeight > _trackerSize.Height )
					{
						_trackLineHeight = _trackerSize.Height ;
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the tick's color of the control.
		/// </summary>
		[Category("Appearance")]	
		[Description("Gets or sets the tick's color of the control.")]
		public Color TickColor
		{
			get
			{
				return _tickColor ;
			}
			set
			{
				if(_tickColor != value)
				{
					this._tickColor = value ;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that specifies the delta between ticks drawn on the control.
		/// </summary>
		[Category("Appearance"), DefaultValue(1)]
		[Description("Gets or sets a value that specifies the delta between ticks drawn on the control.")]
		public int TickFrequency
		{
			get
			{
				return _tickFrequency ;
			}
			set
			{
				if(_tickFrequency != value)
				{				
					_tickFrequency = value ;
					if( _tickFrequency <1 )
					{
						_tickFrequency = 1 ;
					}
					Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the height of tick.
		/// </summary>
		[Category("Appearance"), DefaultValue(6)]
		[Description("Gets or sets the height of tick.")]
		public int TickHeight
		{
			get
			{
				return _tickHeight ;
			}
			set
			{
				if(_tickHeight != value)
				{				
					_tickHeight = value ;
					if( _tickHeight <1 )
					{
						_tickHeight = 1 ;
					}
					if(_autoSize)
					{
						AdjustFitSize();
						Size = _fitSize ;						
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of indent.
		/// </summary>
		[Category("Appearance"), DefaultValue(2)]
		[Description("Gets or sets the height of indent.")]

		public int IndentHeight
		{
			get
			{
				return _indentHeight ;
			}
			set
			{
				if(_indentHeight != value)
				{				
					_indentHeight = value ;
					if( _indentHeight < 0 )
					{
						_indentHeight = 0 ;
					}
					if(_autoSize)
					{
						AdjustFitSize();
						Size = _fitSize ;						
					}
					// The working rectangle is rebuilt here, but _trackBarWidth is not, so the
					// track width keeps its last value until AdjustFitSize, IndentWidth or a
					// resize runs.
					_workingRect = Rectangle.Inflate(ClientRectangle, -_indentWidth , -_indentHeight );
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of indent.
		/// </summary>
		[Category("Appearance"), DefaultValue(6)]
		[Description("Gets or sets the width of indent.")]
		public int IndentWidth
		{
			get
			{
				return _indentWidth ;
			}
			set
			{
				if(_indentWidth != value)
				{				
					_indentWidth = value ;
					if( _indentWidth < 0 )
					{
						_indentWidth = 0 ;
					}
					if(_autoSize)
					{
						AdjustFitSize();
						Size = _fitSize ;						
					}
					_workingRect = Rectangle.Inflate(ClientRectangle, -_indentWidth , -_indentHeight );
					_trackBarWidth = _workingRect.Width ;					
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the tracker's size.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the tracker's size.")]
		public Size TrackerSize
		{
			get
			{
				return _trackerSize ;
			}
			set
			{
				if(_trackerSize != value)
				{				
					_trackerSize = value ;
					// A new tracker size resets the indent width to the tracker width, overriding
					// any IndentWidth set before.
					_indentWidth = _trackerSize.Width ;
					if(_autoSize)
					{
						AdjustFitSize();
						Size = _fitSize ;						
					}					
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or set tracker's color.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or set tracker's color.")]
		public Color TrackerColor
		{
			get
			{
				return _trackerColor ;
			}
			set
			{
				if(_trackerColor != value)
				{
					_trackerColor = value ;
					Invalidate();
				}
			}
		}

		#endregion

		#region Time Properties

		///<summary>
		/// Access the play head time; setting it keeps the previous head time.
		///</summary>
		public DateTime PlayHeadTime
		{
			get
			{
				return _playHeadTime;
			}
			set
			{
				// The head it replaces is kept in _prevHeadTime.
				_prevHeadTime = _playHeadTime ;
				_playHeadTime = value;						
			}
		}

		///<summary>
		/// Access the play tail time; set the play tail time to the specified value.
		///</summary>
		public DateTime PlayTailTime
		{
			get
			{
				return _playTailTime;
			}
			set
			{
				_playTailTime = value; 	
					
			}
		}

		/// <summary>
		/// Access the start time of the capture file; Set the start time to the specified value; 
		/// Keep Head Time and the ending time from falling before it.
		/// </summary>
		public DateTime FileStartTime
		{
			get
			{
				return _fileStartTime;
			}
			set
			{
				// Keeps the head and the file end from lying before the new start. Going through
				// the FileEndTime property can also extend the bar.
				_fileStartTime = value;				
				if(_playHeadTime < _fileStartTime)
				{
					_playHeadTime = _fileStartTime ;
				}				
				if(FileEndTime <= _fileStartTime)
				{
					FileEndTime = _fileStartTime;
				}
			}
		}

		/// <summary>
		/// Access the ending time of the capturing; Set the ending time to the specified value
		/// </summary>
		public DateTime FileEndTime
		{
			get
			{
				return _fileEndTime;
			}
			set
			{
				// Setting the same end time again does nothing, so the span cannot grow twice for
				// one value.
				if(_fileEndTime != value)
				{
					_fileEndTime = value;
					
					// The bar end only moves forward here. A file end that moves back leaves the
					// bar end and span as they were.
					if(_fileEndTime > _playBarEndTime)
					{
						// Only one growth step is taken per change of the file end. A large jump
						// can leave the bar end short of the file end until the next change, and
						// the file track line is clamped to the bar width meanwhile.
						if(_realTime)
						{
							// Gradually increase time span
							if(this._playBarTimeSpan < TimeSpan.FromMinutes(MIN_TIME_SPAN_SEC))
							{
								this._playBarTimeSpan = this._playBarTimeSpan + this._playBarTimeSpan;
							}
							else if(_playBarTimeSpan < TimeSpan.FromMinutes(120))
							{
								_playBarTimeSpan = TimeSpan.FromMinutes(this._playBarTimeSpan.TotalMinutes * 1.5);
							}
							else
							{					
								this._playBarTimeSpan = this._playBarTimeSpan + TimeSpan.FromHours(1) ;
							}
							//set min value for time span
							if(_playBarTimeSpan < TimeSpan.FromSeconds(MIN_TIME_SPAN_SEC))
							{
								_playBarTimeSpan = TimeSpan.FromSeconds(MIN_TIME_SPAN_SEC);
							}
							//calculate end time
							_playBarEndTime = _fileStartTime + _playBarTimeSpan;
						}
						else
						{
							_playBarEndTime = _fileEndTime;
							_playBarTimeSpan = _fileEndTime-_fileStartTime;
						}
					}
					// The head is clamped so it never lies past the file end.
					if(_playHeadTime > _fileEndTime)
					{
						_playHeadTime = _fileEndTime ;
					}					
				}
			}
		}

		/// <summary>
		/// Access the end time of the playbar
		/// </summary>
		public DateTime PlayBarEndTime
		{
			get
			{
				// In playback the bar always ends at the file end; only real time uses the grown
				// bar end.
				if(RealTime == true)
				{
					return _playBarEndTime;
				}
				else
				{
					return FileEndTime;
				}
			}
		}

		/// <summary>
		/// Returns the timespan measured between FileStartTime and PlayBarEndTime
		/// </summary>
		public TimeSpan Span
		{
			get
			{
				return PlayBarEndTime - FileStartTime;
			}
		}

		#endregion
		#region OverWritten Properties

		/// <summary>
		/// Gets or sets border style of track bar
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue( typeof(TrackBarBorderStyle), "None" )]
		[Category("Appearance")]
		[Description("Gets or sets the border type of the trackbar control.")]
		public TrackBarBorderStyle BorderStyle
		{
			get
			{
				return _borderStyle ;
			}
			set
			{
				if(_borderStyle != value)
				{
					_borderStyle = value ;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the border color of the control.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the border color of the control.")]
		public Color BorderColor
		{
			get
			{
				return _borderColor;
			}
			set
			{
				if( value != _borderColor )
				{
					_borderColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the track line.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the color of the track line.")]
		public Color TrackLineColor
		{
			get
			{
				return _trackLineColor;
			}
			set
			{
				if( value != _trackLineColor )
				{
					_trackLineColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the accent color of the track line.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the color of the track line.")]
		public Color TrackLineAccentColor
		{
			get
			{
				return _trackLineAccentColor;
			}
			set
			{
				if( value != _trackLineAccentColor )
				{
					_trackLineAccentColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the file track line.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the color of the file track line.")]
		public Color FileTrackLineColor
		{
			get
			{
				return _fileTrackLineColor;
			}
			set
			{
				if( value != _fileTrackLineColor )
				{
					_fileTrackLineColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the accent color of the file track line.
		/// </summary>
		[Category("Appearance")]
		[Description("Gets or sets the color of the file track line.")]
		public Color FileTrackLineAccentColor
		{
			get
			{
				return _fileTrackLineAccentColor;
			}
			set
			{
				if( value != _fileTrackLineAccentColor )
				{
					_fileTrackLineAccentColor = value;
					Invalidate();
				}
			}
		}



		/// <summary>
		/// Update the position for both HeadTracker and TailTracker , so that they can indicate 
		/// the changes of the Head Time and Tail time right after the operation
		/// </summary>
		public void UpdatePositions()
		{
			// Does nothing while any time is unset (DateTime.MinValue) or the head lies outside
			// the file. The old positions stay, and OnPaint draws nothing until the first
			// successful call.
			if( IsValidTimes() )
			{
				//Set track positions
				float numerator = (float)( _playHeadTime.Ticks - _fileStartTime.Ticks );
				float denominator = (float)( PlayBarEndTime.Ticks - _fileStartTime.Ticks );
				// A head at or before the start, or a bar with no length, puts the head at the
				// left edge. This also keeps the division away from zero.
				if( numerator <= 0 || denominator <= 0 )
				{
					this._headTrackerPos = this._workingRect.Left ;
				}
				else
				{
					// Maps the head time linearly onto the track. With the head 30 s after the
					// file start, a 60 s bar, a 200 px track and a left edge of 10, the head sits
					// at 10 + 0.5 × 200 = 110.
					this._headTrackerPos = this._workingRect.Left + (numerator/denominator) * _trackBarWidth ;
				}

				if( this._headTrackerPos < this._workingRect.Left )
				{
					this._headTrackerPos = this._workingRect.Left ;
				}
				// Reset tail time to head if it's now past head
				if( _playHeadTime < _playTailTime )
				{
					_playTailTime = _playHeadTime;
				}
				if( _playTailTime > _fileStartTime )
				{
					this._tailTrackerPos = this._workingRect.Left + (float)( _playTailTime.Ticks - this._fileStartTime.Ticks ) / 
						(float)( PlayBarEndTime.Ticks - _fileStartTime.Ticks ) * _trackBarWidth ;
				}
				else
				{
					this._tailTrackerPos = this._workingRect.Left ;
				}
				// OnPaint checks this flag and draws nothing until positions exist.
				_positionsCalculated = true;
				Invalidate();
			}
		}
	
		#endregion
		#region Private Methods

		/// <summary>
		/// Reset control's appearance to their initial values
		/// </summary>
		internal void ResetAppearance()
		{			
			Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.ForeColor = Color.FromArgb(123, 125, 123);
			this.BackColor = Color.Transparent;
			this._tickColor = Color.FromArgb(148, 146, 148);
			this._tickHeight = 4;
			this._trackerColor = Color.FromArgb(24, 130, 198);
			this._trackerSize = new Size(16, 16);
			this._indentWidth = 6;
			this._indentHeight = 6;
			this._trackLineColor = Color.FromArgb(90, 93, 90);
			this._trackLineHeight = 3;
			this._borderStyle = TrackBarBorderStyle.None;
			this._borderColor = SystemColors.ActiveBorder;
			if(_autoSize)
			{
				AdjustFitSize();
				Size = _fitSize ;
			}
			Invalidate();
		}

		/// <summary>
		/// Occurs after the control is created.
		/// </summary>
		protected override void OnCreateControl()
		{
		}

		/// <summary>
		/// Repaint trackbar when the control loses focus.
		/// </summary>
		/// <param name="e">
		/// An EventArgs that contains the event data.
		/// </param>
		protected override void OnLostFocus(EventArgs e) 
		{
			Invalidate();
			base.OnLostFocus (e);
		}

		/// <summary>
		/// Repaint trackbar when the control gets focus.
		/// </summary>
		/// <param name="e">
		/// An EventArgs that contains the event data.
		/// </param>
		protected override void OnGotFocus(EventArgs e) 
		{
			Invalidate();
			base.OnGotFocus (e);
		}

		/// <summary>
		/// Repaint trackbar when the control's clicked.
		/// </summary>
		/// <param name="e">
		/// An EventArgs that contains the event data.
		/// </param>
		protected override void OnClick(EventArgs e) 
		{
			Focus();
			Invalidate();
			base.OnClick (e);
		}
	
		/// <summary>
		/// Releases unmanaged and optionally managed resources
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		[UIPermission(SecurityAction.Demand,Window=UIPermissionWindow.AllWindows)]
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fit the Playbar height when AutoSize is on and update the positions after a size change.
		/// </summary>
		/// <param name="e">
		/// An EventArgs that contains the event data.
		/// </param>
		protected override void OnSizeChanged(EventArgs e) 
		{
			base.OnSizeChanged (e);
			// Setting Height raises this method again, but that pass finds the height already
			// fitted and sets the same value.
			if(_autoSize)
			{
				AdjustFitSize();
				Height = _fitSize.Height ;
			}
			else
			{
				_workingRect = Rectangle.Inflate(ClientRectangle, -_indentWidth , -_indentHeight );
				_trackBarWidth = _workingRect.Width ;
			}
			// The track width may have changed, so pixel positions are recomputed from the times.
			UpdatePositions();
		}
		
		/// <summary>
		/// Paint the TrackBar.
		/// </summary>
		/// <param name="e">
		/// A PaintEventArgs that contains the event data.
		/// </param>
		protected override void OnPaint(PaintEventArgs e) 
		{
			float yCoord = 0;
			if(_positionsCalculated)
			{
				//Clear the background
				Brush backBrush = new SolidBrush(BackColor);
				RectangleF backRect = (RectangleF)ClientRectangle;
				e.Graphics.FillRectangle(backBrush, backRect);
				backBrush.Dispose();

				yCoord = _indentHeight;

				//Draw track line
				RectangleF drawRect = new RectangleF(_workingRect.Left, yCoord, _workingRect.Width, _trackLineHeight);
				DrawTrackLine(e.Graphics, drawRect);	
				
				//Draw file track line				
				float fileTrackLineWidth = (float)(this.FileEndTime.Ticks - this.FileStartTime.Ticks) / 
						(float)( PlayBarEndTime.Ticks - this.FileStartTime.Ticks ) * _trackBarWidth;
				if( fileTrackLineWidth < 0 )
				{
					fileTrackLineWidth = 0F;
				}
				else if( fileTrackLineWidth > this._trackBarWidth )
				{
					fileTrackLineWidth = _trackBarWidth;
				}
				drawRect = new RectangleF( _workingRect.Left, yCoord, fileTrackLineWidth, _trackLineHeight );
				DrawFileTrackLine(e.Graphics, drawRect);

				yCoord += _trackerSize.Height;

				// Draw current selection highlight					
				_highlightRect = new RectangleF(this._tailTrackerPos - 1, drawRect.Y, _headTrackerPos - _tailTrackerPos + 1, _trackLineHeight);				
				DrawViewSpanHighlight(e.Graphics, _highlightRect );


				//Draw the trackers
				DrawTailTracker(e.Graphics, _tailTrackerPos);
				DrawHeadTracker(e.Graphics, _headTrackerPos);			

			}
		
	}
	
		/// <summary>
		/// Draw off-white track line below the playbar
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		/// <param name="drawRect">
		/// Area of the track line.
		/// </param>
		private void DrawTrackLine(Graphics g, RectangleF drawRect)
		{
			Pen aPen = new Pen(_trackLineColor);
			float y1 = drawRect.Y + drawRect.Height ;
			float x = drawRect.X - 2 ;

			// Draw left vertical line
			g.DrawLine(aPen, x , drawRect.Y , x , y1 );
			aPen.Color = _trackLineAccentColor ;
			x = drawRect.X - 1 ;
			g.DrawLine(aPen, x , drawRect.Y , x , y1 );
			
			// Draw right vertical line
			aPen.Color = _trackLineColor ;
			x = drawRect.X + drawRect.Width ;
			g.DrawLine(aPen, x , drawRect.Y , x , y1 );
			aPen.Color = _trackLineAccentColor ;
			x = drawRect.X + drawRect.Width + 1 ;
			g.DrawLine(aPen, x , drawRect.Y , x , y1 );

			// Draw horizontal line
			aPen.Color = _trackLineColor ;
			y1 = drawRect.Y + drawRect.Height * 0.5F ;			
			g.DrawLine(aPen, drawRect.X , y1 , drawRect.X + drawRect.Width , y1 );
			aPen.Color = _trackLineAccentColor ;
			y1 = y1 + 1 ;
			g.DrawLine(aPen, drawRect.X , y1 , drawRect.X + drawRect.Width , y1 );
			aPen.Dispose();
		}
		
		/// <summary>
		/// Draw file track line overlapping the playbar
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		/// <param name="drawRect">
		/// Area of the file track line.
		/// </param>
		private void DrawFileTrackLine(Graphics g, RectangleF drawRect)
		{
			Pen aPen = new Pen(_fileTrackLineColor);	
			float y1 = drawRect.Y + drawRect.Height ;
						
			// Draw horizontal line
			aPen.Color = _fileTrackLineColor ;
			y1 = drawRect.Y + drawRect.Height * 0.5F ;			
			g.DrawLine(aPen, drawRect.X , y1 , drawRect.X + drawRect.Width , y1 );
			aPen.Color = _fileTrackLineAccentColor ;
			y1 = y1 + 1 ;
			g.DrawLine(aPen, drawRect.X , y1 , drawRect.X + drawRect.Width , y1 );
			aPen.Dispose();
		}

		/// <summary>
		/// Draw solid line indicating current selection against before and after
		/// selection highlighted by accent color.
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		/// <param name="highlightRect">
		/// Area of the current selection.
		/// </param>
		private void DrawViewSpanHighlight(Graphics g, RectangleF highlightRect)
		{
			Pen aPen = new Pen(_highlightColor, 1.0F );
			float y1 = highlightRect.Y + highlightRect.Height * 0.5F ;			
			g.DrawLine(aPen, highlightRect.X , y1 , highlightRect.X + highlightRect.Width , y1 );
			aPen.Color = _highlightAccentColor ;
			y1 = y1 + 1 ;
			g.DrawLine(aPen, highlightRect.X , y1 , highlightRect.X + highlightRect.Width , y1 );
			aPen.Dispose();
		}
		
		/// <summary>
		/// Draw left tracker.
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		/// <param name="trackerX">
		/// Left tracker x position.
		/// </param>
		private void DrawTailTracker(Graphics g, float trackerX)
		{
			Pen aPen = new Pen(this._highlightColor);
			float y1 = _indentHeight + _trackLineHeight ;
			float x = trackerX - 2 ;

			// Draw left vertical line
			g.DrawLine(aPen, x , _indentHeight , x , y1 );
			aPen.Color = this._highlightAccentColor ;
			x = x + 1 ;
			g.DrawLine(aPen, x , _indentHeight , x , y1 );			
			aPen.Dispose();
		}
		
		/// <summary>
		/// Draw right tracker.
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		/// <param name="trackerX">
		/// Right tracker x position.
		/// </param>
		private void DrawHeadTracker(Graphics g, float trackerX)
		{
			// A NaN position is skipped so the tracker's vertices are not built from it.
			if( float.IsNaN(trackerX) )
			{
				return;
			}
			SolidBrush aBrush = new SolidBrush(_trackerColor);
			Pen darkPen = new Pen(Color.FromArgb(100, Color.White));
			Point[] vertices = new Point[5] ;
			// Type 1 marks every vertex as a line point, so the path is a closed pentagon whose
			// point faces down.
			byte [] types = new byte[5];
			for( int i = 0 ; i < 5 ; i++ )
			{
				types[i] = 1 ;
			}			
			// Centres the tracker on its position. With a 10 px tracker at 110 it spans 105 to
			// 115, tip at 110.
			int x1 = (int) (trackerX - _trackerSize.Width / 2.0F );
			int x2 = x1 + this._trackerSize.Width ;
			int x3 = (int)(x1 + x2)/2 ;
			int y1 = 0 ;
			int y2 = this._trackerSize.Height ;
			int y3 = this._trackerSize.Height - 4 ;
			vertices[0] = new Point(x1, y1);
			vertices[1] = new Point(x2, y1);
			vertices[2] = new Point(x2, y3);
			vertices[3] = new Point(x3, y2);
			vertices[4] = new Point(x1, y3);
			try
			{
				GraphicsPath path = new GraphicsPath(vertices, types);
				g.FillPath(aBrush, path);
				// Draw face around righttracker
				
				g.DrawLine(darkPen, vertices[0].X , vertices[0].Y , vertices[1].X - 2 , vertices[0].Y );
				g.DrawLine(darkPen, vertices[0] , vertices[4] );

				darkPen.Color = Color.FromArgb(100, Color.Black);
				g.DrawLine(darkPen, vertices[1].X - 1, vertices[1].Y + 1, vertices[1].X - 1 , vertices[2].Y );
				g.DrawLine(darkPen, vertices[1].X - 1, vertices[2].Y + 1, vertices[3].X  , vertices[3].Y - 1 );			
			}
			catch(OverflowException)
			{
				
			}
			darkPen.Dispose();
			aBrush.Dispose();
		}
		
		/// <summary>
		/// Draw border.
		/// </summary>
		/// <param name="g">
		/// Gets Graphics.
		/// </param>
		private void DrawBorder(Graphics g)
		{
			switch(_borderStyle)
			{
				case TrackBarBorderStyle.Dashed:	ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, ButtonBorderStyle.Dashed);	break;
				case TrackBarBorderStyle.Dotted:	ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, ButtonBorderStyle.Dotted);	break;
				case TrackBarBorderStyle.Inset:		ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, ButtonBorderStyle.Inset);	break;
				case TrackBarBorderStyle.Outset:	ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, ButtonBorderStyle.Outset);	break;
				case TrackBarBorderStyle.Solid:		ControlPaint.DrawBorder(g, ClientRectangle, _borderColor, ButtonBorderStyle.Solid);	break;
	
				case TrackBarBorderStyle.Adjust:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Adjust);		break;	
				case TrackBarBorderStyle.Bump:		ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Bump);			break;
				case TrackBarBorderStyle.Etched:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Etched);		break;
				case TrackBarBorderStyle.Flat:		ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Flat);			break;
				case TrackBarBorderStyle.Raised:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Raised);		break;
				case TrackBarBorderStyle.RaisedInner:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.RaisedInner);		break;
				case TrackBarBorderStyle.RaisedOuter:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.RaisedOuter);		break;
				case TrackBarBorderStyle.Sunken:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);		break;
				case TrackBarBorderStyle.SunkenInner:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenInner);		break;
				case TrackBarBorderStyle.SunkenOuter:	ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.SunkenOuter);		break;
	
				default:break;
			}

		}

		/// <summary>
		/// AutoSize the PlayTrackBar for fit content.
		/// </summary>
		private void AdjustFitSize()
		{
			Graphics g = CreateGraphics();

			// The track is the client area shrunk by the indent on each side. A 220 px control
			// with a 10 px indent gives a 200 px track starting at x = 10.
			_workingRect = Rectangle.Inflate(ClientRectangle, -_indentWidth , -_indentHeight );
			_trackBarWidth = _workingRect.Width ;
			float height = 0F ;
	
			// Calculate height Track Line & Tick marks or Tracker & Tick marks both are same
			// because they are overlapping
			height = Math.Max(_indentHeight + _trackLineHeight, _trackerSize.Height ); 
			
			// Calculate fit autosize width			
			Size size = new Size(ClientRectangle.Width, (int)height);
					
			g.Dispose();
			_fitSize = size ;
		}
		/// <summary>
		/// Check if the current times are valid: all within start and end times
		/// </summary>
		/// <returns></returns>
		private bool IsValidTimes()
		{
			// DateTime.MinValue serves as "not yet set" for both file times.
			return (this._playHeadTime >= this._fileStartTime && 
				this._playHeadTime <= this._fileEndTime &&
				this._fileEndTime > DateTime.MinValue && 
				this._fileStartTime > DateTime.MinValue );

		}

		/// <summary>
		/// Initialize the PlayBar from the Time structure
		/// </summary>
		private void Initialize()
		{
			if( _time != null )
			{
				// The start is set before the end so the end setter's growth and clamp work
				// against the new start. The head is set last, and UpdatePositions then pulls the
				// tail back if it lies after the head.
				FileStartTime = this._time.fileTailTime ;
				FileEndTime = this._time.fileHeadTime ;
				PlayTailTime = this._time.viewTailTime ;
				PlayHeadTime = this._time.viewHeadTime ;
				UpdatePositions();
			}
		}
		
		/// <summary>
		/// Convert a position on the track line to a time
		/// </summary>
		private DateTime timeFromPosition(float x)
		{
			// Inverse of the mapping in UpdatePositions, with x measured from the left of the
			// track rather than from the control edge. With a 60 s bar and a 200 px track, x = 50
			// gives 15 s after the file start.
			TimeSpan ts = TimeSpan.FromTicks((long)((double)(PlayBarEndTime.Ticks - _fileStartTime.Ticks) * (double)x / _trackBarWidth));
			return _fileStartTime + ts;
		}

		/// <summary>
		/// Raise the PlayHeadChanged event
		/// </summary>
		private void OnPlayHeadChanged(DateTime value)
		{
			// Raises nothing when no handler is attached.
			if( PlayHeadChanged != null)
			{
				PlayHeadChanged(this, value );
			}			
		}
		/// <summary>
		/// Raise the PlayTailChanged event
		/// </summary>
		private void OnPlayTailChanged(DateTime value)
		{
			if( PlayTailChanged != null )
			{
				PlayTailChanged( this, value );
			}
		}
		#endregion
		
		#region Events Handler
		
		
		/// <summary>
		/// Start moving a position indicator when the mouse is pressed on one of them.
		/// </summary>
		private void OnMouseDownSlider(object sender, MouseEventArgs e) 
		{
			// Structure moving hit area 10 pixel wider than the trackers so hits will not be missed
			if( e.X >= _headTrackerPos - MOUSE_WIDTH_PIX && e.X <= _headTrackerPos + MOUSE_WIDTH_PIX )
			{
				// Set right tracker moving flag to true
				if(!_movingHeadTrackerPos)
				{
					_movingHeadTrackerPos = true;
					// Capturing the mouse keeps move and up events coming while the drag leaves
					// the control.
					Capture = true;	
					// Keeps the grab offset so the tracker does not jump to the mouse. Moves
					// subtract it to find where the tracker centre should go.
					_mouseStartPos = e.X - _headTrackerPos;
				}
			}				
			else if( e.X >= _tailTrackerPos - MOUSE_WIDTH_PIX && e.X <= _tailTrackerPos + MOUSE_WIDTH_PIX )
			{
				// Set left tracker moving flag to true
				if(!_movingTailTrackerPos)
				{
					_movingTailTrackerPos = true;
					Capture = true;	
					_mouseStartPos = e.X - _tailTrackerPos;
				}
			}		
			else
			{
				float newTrackerX = 0F;
				//calculate newTrackerX based on e.X
				if(e.X >= Width - _indentWidth)
				{
					newTrackerX = _trackBarWidth ;
				}
				else if(e.X <= _indentWidth)
				{
					newTrackerX = 0 ;
				}
				else
				{					
					newTrackerX = e.X - _indentWidth ;					
				}
				DateTime newTime = timeFromPosition( newTrackerX );
				if( newTime != _playHeadTime )
				{
					// _time is read only when the new time is not after the tail, so Time must be
					// set before such a press. In that case the head may only jump before the tail
					// when the span is locked.
					if( newTime > _playTailTime || _time.timeSpanLocked )
					{
						OnPlayHeadChanged(newTime);					
					}
				}
			}			
		}
		
		/// <summary>
		/// Stop moving the position indicators when the mouse is released.
		/// </summary>
		private void OnMouseUpSlider(object sender, MouseEventArgs e) 
		{
			// Ends either drag and releases the capture taken on mouse down.
			_movingHeadTrackerPos = false;
			_movingTailTrackerPos = false;					
			Cursor = Cursors.Default;
			Capture = false;			
		}

		/// <summary>
		/// Move the position of the left or right position indicator if one of them
		/// is being moved, otherwise shows resize cursor when the left or right position indicator 
		/// is under the mouse or hand cursor when the mouse is over place that can be pressed.
		/// </summary>
		private void OnMouseMoveSlider(object sender, MouseEventArgs e) 
		{
			float newTrackerX = 0F;
			if(_movingHeadTrackerPos)
			{
				// Set left to right tracker position
				if(e.X - _mouseStartPos >= Width - _indentWidth)
				{
					newTrackerX = _trackBarWidth ;
				}						
				else if(e.X - _mouseStartPos <= _indentWidth)
				{
					newTrackerX = 0 ;
				}
				else
				{
					newTrackerX = e.X - _mouseStartPos - _indentWidth ;
				}


				DateTime headTime = timeFromPosition( newTrackerX );
				// Set new passmark times according to moved track positions
				if(  _time.timeSpanLocked )
				{
					DateTime tailTime = headTime - this._time.viewTimeSpan;
					if(tailTime < _fileStartTime)
					{
						tailTime = _fileStartTime ;
						headTime = _fileStartTime + _time.viewTimeSpan;
					}
					this.PlayTailTime = tailTime;
				}
				else if( e.X - _mouseStartPos < _tailTrackerPos )
				{
					newTrackerX = _tailTrackerPos - _indentWidth ;
					headTime = timeFromPosition( newTrackerX );
					
				}				
				// Nothing is updated or raised when the drag lands on the same time.
				if( headTime != _playHeadTime )
				{
					PlayHeadTime = headTime;															
					UpdatePositions();				
					Invalidate();
					OnPlayHeadChanged(_playHeadTime);	
				}
				
			}
			else if(_movingTailTrackerPos)
			{
				// Set right to left (tail) tracker position
				if(e.X - _mouseStartPos > _headTrackerPos)
				{
					newTrackerX = _headTrackerPos ;
				}						
				else if(e.X - _mouseStartPos <= _indentWidth)
				{
					newTrackerX = 0 ;
				}
				else
				{					
					newTrackerX = e.X - _mouseStartPos - _indentWidth ;					
				}				
				DateTime newTime = timeFromPosition( newTrackerX );
				// Nothing is updated or raised when the drag lands on the same tail time.
				if( newTime != _playTailTime )
				{
					PlayTailTime = newTime;
					UpdatePositions();								
					Invalidate();
					OnPlayTailChanged( _playTailTime );	
				}
			}
			else
			{
				// These bounds are exclusive, while the press test is inclusive, so the exact edge
				// pixel starts a drag without showing the resize cursor.
				if(e.X > _headTrackerPos - MOUSE_WIDTH_PIX && e.X < _headTrackerPos + MOUSE_WIDTH_PIX)
				{
					Cursor = Cursors.SizeWE ;
				}
				else if(e.X > _tailTrackerPos - MOUSE_WIDTH_PIX && e.X < _tailTrackerPos + MOUSE_WIDTH_PIX)
				{
					Cursor = Cursors.SizeWE ;
				}
				else if(e.X >= _indentWidth && e.X < Width - _indentWidth)
				{
					Cursor = Cursors.Hand ;
				}
				else 
				{
					Cursor = Cursors.Default ;
				}
			}
		}
		#endregion
	}
}
