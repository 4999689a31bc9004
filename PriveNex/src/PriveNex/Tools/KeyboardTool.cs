/*
 * Turns keyboard input into pointer actions on the sketch pad. Dialog keys (Escape, Tab,
 * Backspace, Enter, and the arrows with or without Shift) go through OnDialogKeyPressed, while
 * typed characters build up a text cache in OnKeyPressed. ParseCache reads that cache as a length
 * with an optional turn or rectangle side, and ProcessCache and the arrow-key movers use the
 * result as a distance or step size. Tab cycles through line endpoints with GetNextPoint while the
 * cache is empty, and currentPoint carries the last visited point between presses. Exceptions
 * thrown while handling a dialog key are caught, clear the cache and are shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using PriveNex.UOMs;

namespace PriveNex.Tools
{	
	public class KeyboardTool : Tool
	{
		/// <summary>
		/// Last point reached by Tab cycling, and GetNextPoint continues from it. Any other dialog
		/// key, or a drag, resets it to null so the next Tab restarts at the first area's first
		/// point.
		/// </summary>
		private Point currentPoint;

		public KeyboardTool(SketchPad sketchPad) : base (sketchPad)
		{

		}

		#region Properties
		public override string HelpText
		{
			get
			{
				return "Keyboard Tool: Pointer Tool for the keyboard." ;
			}
		}	
		#endregion

		/// <summary>
		/// True once anything is cached, which is when OnDialogKeyPressed stops using Tab to cycle
		/// points, since in the cache a tab separates the major and minor units.
		/// </summary>
		public bool AcceptTabCharacter()
		{
			return cache != string.Empty ;
		}
		/// <summary>
		/// Characters typed so far, limited by OnKeyPressed to digits, '.', r, l, x, quotes, tab,
		/// '/' and '@'. An empty cache means no distance has been entered.
		/// </summary>
		protected string cache = "" ;

		#region Overrides

		/// <summary>
		/// Acts only while the tool is down: a drag discards any typed distance, restores the help
		/// text and ends Tab cycling before the base move runs. Moves with the tool up do nothing
		/// and never reach the base class.
		/// </summary>
		protected override void OnMove(PointF p, bool snapping)
		{
            if (!IsDown)
            {
            }
            else
            {
                cache = string.Empty;
                Response(this.HelpText);
                currentPoint = null; //since we don't support down-dragging from this tool, disclude it
                base.OnMove(p, snapping);
            }
		}

		protected override void OnDialogKeyPressed(Keys key)
		{
			// An exception from any handler below, such as the range checks in GetMultiplier,
			// lands in the catch instead of escaping the key event.
			try
			{
				//The "GetNextPoint()" part of the Tab key processing will work 
				//only if the Point for which the keyboard cursor/pointer is looking is the 
				//same point that was locates in the previous round.
				//That is why, we set currentPoint to NULL for any other key.
				if (key != Keys.Tab)
				{
					currentPoint = null;
				}

				// Saved so the on-screen cursor is repositioned only when a key actually moved the
				// tool.
				PointF oldLocation = this.Location;

				switch(key)
				{
					// Escape releases the tool and clears the document's selection.
					case Keys.Escape: Up() ; this.SketchPad.Document.DeselectAll() ; break;
					case Keys.Tab:
						// Cycling happens only with an empty cache; otherwise Tab does nothing
						// here.
						if (cache == string.Empty)
						{
							this.currentPoint = this.GetNextPoint();
							if (currentPoint != null)
								this.Location = currentPoint.Location ;
						}
						break;
					case Keys.Back:
						// Backspace drops the last cached character and echoes what remains; on an
						// empty cache it is ignored.
						if (cache.Length > 0)
						{
							cache = cache.Substring(0, cache.Length - 1) ;
							this.Response(cache) ;
						}
						break ;
					case Keys.Enter:
						// Enter toggles the tool. When it is down, any typed distance is applied
						// through ProcessCache before the release. When it is up, it is pressed
						// without snapping, and a subclass whose ClickClick is true is released
						// again at once.
						if (this.IsDown)
						{
							if (cache == string.Empty)
								Up() ;
							else
							{
								this.ProcessCache();
								Up() ;
							}
						}
						else
						{
							Down(false) ;
							if (this.ClickClick)
								Up() ;
						}
						break ;
						
					case Keys.Left:
					case Keys.Up:
					case Keys.Right:
					case Keys.Down:
					// These combined values equal the arrow keys with Shift held (LButton 1,
					// MButton 4 and Space 32 add up to Keys.Left, 37). They reach HandleArrowKey
					// as well, where Shift forces the branch that moves the selection.
					case Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift :	// left   : quick pan : shift+left
					case Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift :	// up     : quick pan : shift+up
					case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift :	// right  : quick pan : shift+right
					case Keys.Back	  | Keys.Space | Keys.Shift :	// down   : quick pan : shift+down
						this.HandleArrowKey(key, true);
						break;
				}
				
				// The base handler runs for every key, including Escape and Enter.
				base.OnDialogKeyPressed(key) ;

				// Suspended is set only for the call that places the cursor over the new location,
				// and cleared right after.
				if (oldLocation != this.Location)
				{
					this.Suspended = true;
					this.SketchPad.PlaceCursorOverPoint(Location) ;
					this.Suspended = false;
				}
			}
			catch(Exception e)
			{
				// Clearing the cache also blanks the response text, so the input that caused the
				// error is gone.
				ClearKeyboardCache() ;

				System.Windows.Forms.MessageBox.Show(null, e.Message, "PriveNex" , System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
		}

		#endregion

		/// <summary>
		/// Reference angle, in radians, that typed turns are measured from. Here it is 0, meaning
		/// +X; derived tools may override it.
		/// </summary>
		protected virtual float DirectionOfLastLine()
		{
			return 0 ;
		}

		/// <summary>
		/// Moves the tool by the typed length along an angle: typed degrees are subtracted from
		/// DirectionOfLastLine for a right turn and added for a left one. Y is subtracted, matching
		/// GetNextUp where up means a smaller Y. With a length of 100, "l90" gives π/2 and moves
		/// the tool 100 up, while "r90" gives −π/2 and moves it 100 down. With no turn the angle
		/// stays at the reference. The cache is cleared only when parsing succeeded.
		/// </summary>
		protected virtual void ProcessCache()
		{
			bool wasParsed = false;
			bool? turnRight;
			float units1, units2, degrees;
			this.ParseCache(out wasParsed, out units1, out units2, out degrees, out turnRight);
			if (wasParsed)
			{
				double radians = Math.ConvertDegreesToRadians(degrees) ;
				if (turnRight == true)
					radians = this.DirectionOfLastLine() - radians ;
				else
					radians = this.DirectionOfLastLine() + radians ;
		
				PointF p = new PointF() ;
		
				p.X = Convert.ToSingle(Location.X + units1 * System.Math.Cos(radians)) ;
				p.Y = Convert.ToSingle(Location.Y - units1 * System.Math.Sin(radians)) ;
		
				Location = p ;

				SketchPad.Invalidate() ;

				ClearKeyboardCache() ;
			}
		}
	
		/// <summary>
		/// Three cases. With nothing selected and no Shift, the pointer steps to its next position.
		/// With a single Point or RiseAndRunRulerPoint selected and no Shift, that point steps and
		/// the pointer follows. Otherwise, including every Shift combination, the selection is
		/// shifted by a fixed offset. The cache is cleared at the end, so a typed distance applies
		/// to one step only.
		/// </summary>
		internal void HandleArrowKey(Keys key, bool moveCursor)
		{
			Selection selection = this.SketchPad.Document.Selection;
			if (selection.Items.Count == 0 && !((key & Keys.Shift) == Keys.Shift))
			{
				PointF ptCurrent = this.Location;
				PointF ptMovedTo;
				switch(key)
				{
					// Each step comes from GetNextRight, GetNextLeft, GetNextUp or GetNextDown,
					// which use the typed distance if there is one and ask the document for the
					// next position otherwise.
					case Keys.Right: ptMovedTo = new PointF(this.GetNextRight(ptCurrent), ptCurrent.Y) ; break ;
					case Keys.Left: ptMovedTo = new PointF(this.GetNextLeft(ptCurrent), ptCurrent.Y) ; break ;
					case Keys.Up: ptMovedTo = new PointF(ptCurrent.X, this.GetNextUp(ptCurrent)) ; break ;
					case Keys.Down: ptMovedTo = new PointF(ptCurrent.X, this.GetNextDown(ptCurrent)) ; break ;
					default: throw new Exception("Invalid arrow key") ;
				}
				this.Location = ptMovedTo;
			}
			else if (selection.Items.Count == 1 && (selection.Items[0] is Point || selection.Items[0] is RiseAndRunRulerPoint) && !((key & Keys.Shift) == Keys.Shift))
			{
				//we must move the point, since the user selected the point and clicked an Arrow key
				SnappingHandle point = (SnappingHandle)selection.Items[0];
				PointF ptCurrent = point.Location;
				PointF ptMovedTo;
				switch(key)
				{
					case Keys.Right: ptMovedTo = new PointF(this.GetNextRight(ptCurrent), ptCurrent.Y) ; break ;
					case Keys.Left: ptMovedTo = new PointF(this.GetNextLeft(ptCurrent), ptCurrent.Y) ; break ;
					case Keys.Up: ptMovedTo = new PointF(ptCurrent.X, this.GetNextUp(ptCurrent)) ; break ;
					case Keys.Down: ptMovedTo = new PointF(ptCurrent.X, this.GetNextDown(ptCurrent)) ; break ;
					default: throw new Exception("Invalid arrow key") ;
				}

				// The handle and the pointer both get the new location, so the pointer stays on
				// the moved point.
				point.Location = ptMovedTo;
				this.Location = ptMovedTo;

				this.SketchPad.Document.PulsePoints() ;
			}
			else
			{
				#region Find neighbors
				
				// Step in pixels: the typed distance in units times PixelsPerUnit, or
				// SnapPrecision units when nothing usable is typed. For example, SnapPrecision 0.5
				// at 20 pixels per unit gives a 10-pixel step.
				float offset;
				if (this.GetMultiplier() == 0)
					offset = this.SketchPad.Document.UOM.PixelsPerUnit * this.SketchPad.Document.SnapPrecision ;
				else
					offset = this.SketchPad.Document.UOM.PixelsPerUnit * this.GetMultiplier() ;

				// Up is negative Y and down is positive, as in GetNextUp and GetNextDown.
				PointF moveBy;
				switch(key)
				{
					case Keys.Right:
					case Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift :	// right  : quick pan : shift+right
						moveBy = new PointF(offset, 0);
						break;
					case Keys.Left:
					case Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift :	// left   : quick pan : shift+left
						moveBy = new PointF(-offset, 0);
						break;
					case Keys.Up:
					case Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift :	// up     : quick pan : shift+up
						moveBy = new PointF(0, -offset);
						break;
					case Keys.Down:
					case Keys.Back	  | Keys.Space | Keys.Shift :	// down   : quick pan : shift+down
						moveBy = new PointF(0, +offset);
						break;
					default: throw new Exception("Invalid arrow key") ;
				}

				lock(this)
				{
					if (selection.Items.Count == 1 && selection.Items[0] is SnappingHandle && selection.Items[0].Parent is FreeformLine)
					{
						//if the selection is the end handle of a a freeform line, only move the selection point
						this.Location = Math.AddPoints(this.Location, moveBy);
					}
					else
					{
						// Every selected item shifts by the same vector, and the pointer moves
						// with them so its offset is kept.
						selection.MoveEntireSelection(moveBy);
						this.Location = Math.AddPoints(this.Location, moveBy);

						this.SketchPad.Document.PulsePoints();
					}
				}
				
				#endregion
			}

			ClearKeyboardCache() ;
		}

		/// <summary>
		/// Empties the typed input and blanks the response text together, so the prompt never shows
		/// stale input.
		/// </summary>
		internal void ClearKeyboardCache()
		{
			cache = "" ;
			Response("") ;
		}

		/// <summary>
		/// Only characters that can appear in a distance are cached, but every key is still passed
		/// to the base handler. After each keystroke the cache is parsed again to pick the
		/// response. A lone r or R shows "Rotate Complete", a parsed entry shows the text from
		/// ParseCache, and anything else, such as a cache containing '@', echoes the raw cache.
		/// </summary>
		protected override void OnKeyPressed(char key)
		{
			if (char.IsDigit(key) || key == '.' || key == 'r' || key == 'l' || key == 'R' || key == 'L' ||
				key == '\'' || key == '"' || key == '\t' || key == '/' || key == 'x' || key == 'X' || key == '@')
				cache += key ;

			base.OnKeyPressed (key);

			bool parsed ;
			bool? turnRight ;
			float units1, units2, degrees ;
			string msg = this.ParseCache(out parsed, out units1, out units2, out degrees, out turnRight);
			if (cache.ToLower() == "r")
				Response("Rotate Complete") ;
			else if (parsed)
				Response(msg);
			else
				Response(cache);
		}

		#region GetNext NESW/XY
		/// <summary>
		/// Walks area by area. From a line's start it returns that line's end. From a line's end it
		/// follows ConnectedPoint to the far end of the connected line. If the end is unconnected,
		/// or the chain closes back on the area's first start, it jumps to the next area's first
		/// start instead. A point not found, or the end of the last area, wraps to the first area's
		/// first start. It expects the first area to hold at least one line.
		/// </summary>
		private Point GetNextPoint()
		{
			//if the currentPoint is NULL, Tab Key processing was not possible so we need to get the first
			//available point
			if (this.SketchPad.Document.Areas.Count == 0)
				return null;
			else if (currentPoint == null)
				return this.SketchPad.Document.Areas[0].Lines[0].Start ;
			else
			{
				bool next = false ;
				foreach(Area area in this.SketchPad.Document.Areas)
				{
					// First start of this area. It stays null for an area with no lines, and a
					// jump to such an area returns null, so Tab leaves the location unchanged.
					Point zero = null;
					if (area.Lines.Count > 0)
						zero = area.Lines[0].Start ;

					if (next)
					{
						return zero ;
					}
					else
					{
						foreach(Line line in area.Lines)
						{
							if (this.currentPoint == line.Start)
								return line.End ;
							else if (this.currentPoint == line.End)
							{
								if (line.End.ConnectedPoint == null)
								{
									next = true ;
									break ;
								}
								else if (line.End.ConnectedPoint == zero)
								{
									next = true ;
									break ;			
								}
								else if (area.Continuous && line.End.ConnectedPoint.ParentLine.End.ConnectedPoint == zero)
								{
									next = true ;
									break ;			
								}
								else
								{
									// Skips the connected start and lands on the far end of the
									// connected line.
									return line.End.ConnectedPoint.ParentLine.End ;
								}
							}
						}
					}
				}

				//this code is reached if the user is on the last key of a point and the tool "resets" to the beginning
				if (this.SketchPad.Document.Areas.Count == 0)
				{
					return null;
				}
				else
				{
					return this.SketchPad.Document.Areas[0].Lines[0].Start ;
				}
			}
		}

		/// <summary>
		/// With a typed distance, the step is that many units times PixelsPerUnit; for example,
		/// multiplier 5.5 at 20 pixels per unit moves 110 pixels left. With none, the document
		/// supplies the next left position. The Right, Up and Down variants follow the same rule,
		/// with Up subtracting from Y.
		/// </summary>
		private float GetNextLeft(PointF currentLocation)
		{
			float left = currentLocation.X ;
			if (this.GetMultiplier() == 0)
				left = this.SketchPad.Document.GetNextLeft(currentLocation) ;
			else
				left = currentLocation.X - this.SketchPad.Document.UOM.PixelsPerUnit * this.GetMultiplier() ;

			return left ;
		}

		private float GetNextRight(PointF currentLocation)
		{
			float right = currentLocation.X ;
			if (this.GetMultiplier() == 0)
				right = this.SketchPad.Document.GetNextRight(currentLocation) ;
			else
				right = currentLocation.X + this.SketchPad.Document.UOM.PixelsPerUnit * this.GetMultiplier() ;

			return right ;
		}

		private float GetNextUp(PointF currentLocation)
		{
			float up = currentLocation.Y ;
			if (this.GetMultiplier() == 0)
				up = this.SketchPad.Document.GetNextUp(currentLocation) ;
			else
				up = currentLocation.Y - this.SketchPad.Document.UOM.PixelsPerUnit * this.GetMultiplier() ;

			return up ;
		}

		private float GetNextDown(PointF currentLocation)
		{
			float down = currentLocation.Y ;
			if (this.GetMultiplier() == 0)
				down = this.SketchPad.Document.GetNextDown(currentLocation) ;
			else
				down = currentLocation.Y + this.SketchPad.Document.UOM.PixelsPerUnit * this.GetMultiplier() ;

			return down ;
		}
		#endregion

		/// <summary>
		/// Converts the typed length back to document units: ParseCache already multiplied by
		/// PixelsPerUnit, so dividing undoes it. In feet, 5 then ' then 6 gives 5 + 6 × 0.0833 =
		/// 5.5. Returns 0 when nothing parses or the value is 0. A size above 25000, or a nonzero
		/// size below 0.0001, throws with a message that OnDialogKeyPressed shows.
		/// </summary>
		private float GetMultiplier()
		{
			float multiplier = 0 ;
			bool wasParsed ;
			float units1, units2, degrees ;
			bool? turnRight = null ;
			this.ParseCache(out wasParsed, out units1, out units2, out degrees, out turnRight) ;
			if (wasParsed)
			{
				multiplier = units1 / this.SketchPad.Document.UOM.PixelsPerUnit ;
			}

			if (System.Math.Abs(multiplier) > 25000f)
			{
				throw new Exception("The value that you entered (" + System.Math.Abs(multiplier).ToString("##########0.######") + ") was too large. " +
					"Please enter a value of " + 25000f.ToString("##########0.######") + " or less." ) ;
			}
			if (System.Math.Abs(multiplier) < 0.0001f && System.Math.Abs(multiplier) != 0)
			{
				throw new Exception("The value that you entered (" + System.Math.Abs(multiplier).ToString("##########0.######") + ") was too small. " +
					"Please enter a value of " + 0.0001f.ToString("##########0.######") + " or more." ) ;
			}
			return multiplier ;
		}

		#region virtual properties/methods
		/// <summary>
		/// A derived tool returns true to make a single Enter press act as a full down-and-up
		/// click.
		/// </summary>
		protected virtual bool ClickClick
		{
			get
			{
				return false ;
			}
		}

		
		/// <summary>
		/// Matches the whole cache against one combined pattern of formats. These are a number
		/// alone; a number and x; a number, x and a side; or a number, a separator (tab or ') and a
		/// second number, optionally followed by another separator and a fraction n/d. The
		/// non-rectangle forms may end in r or l plus degrees. Named groups fill the out values,
		/// and the returned text describes the entry. wasParsed is true only when the cache matches
		/// and every number converts.
		/// </summary>
		protected virtual string ParseCache(out bool wasParsed, out float priveNexUnits1, 
			out float priveNexUnits2, out float degrees, out bool? turnRight)
		{
			UOM uom = this.SketchPad.Document.UOM ;
			UOMType uomType = this.SketchPad.UOMType ;

			wasParsed = false ;
			priveNexUnits1 = 0 ;
			priveNexUnits2 = 0 ;
			degrees = 0 ;
			turnRight = null ;

			// Empty input and a bare x have nothing to measure, so they return blank with all
			// outputs zero and wasParsed false.
			if (cache == string.Empty)
				return string.Empty ;

			if ( cache == "x" || cache == "X")
				return string.Empty ;

			string displayedMessage = string.Empty ;

			System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>() ;

			#region regex_all
			string regex_all ;

			#region Regular Expressions
			string regex_value = "^(?<first_digit>\\d*\\.?\\d*)(?<x>[x]|[X])$" ;

			string regex_rect_value = "^(?<first_digit>\\d*\\.?\\d*)(?<x>[x]|[X])(?<rectangle_side>\\d+\\.?\\d*)$" ;

			string regex_value_tab_value_tab_squote_fraction = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<tab2>[\\t]|['][']|[']|[\"])(?<numerator>\\d+)[/](?<denominator>\\d+)$" ;

			string regex_value_tab_value_tab__squote_fraction_right_or_left_ = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<tab2>[\\t]|['][']|[']|[\"])(?<numerator>\\d+)[/](?<denominator>\\d+)(?<right_or_left>[r]|[l]|[R]|[L])$" ;

			string regex_value_tab_value_tab__squote_fraction_right_or_left__degrees = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<tab2>[\\t]|['][']|[']|[\"])(?<numerator>\\d+)[/](?<denominator>\\d+)(?<right_or_left>[r]|[l]|[R]|[L])(?<degrees>\\d+\\.?\\d*)$" ;

			string regex_value_tab_value_tab = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<tab2>[\\t]|['][']|[']|[\"])$" ;

			string regex_value_tab_value = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)$" ;

			string regex_value_tab_value_right_or_left = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<right_or_left>[r]|[l]|[R]|[L])$" ;

			string regex_value_tab_value_right_or_left_degrees = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])(?<second_digit>\\d+\\.?\\d*)(?<right_or_left>[r]|[l]|[R]|[L])(?<degrees>\\d+\\.?\\d*)$" ;

			string regex_value_tab = "^(?<first_digit>\\d*\\.?\\d*)(?<tab1>[\\t]|['])$" ;

			string regex_value2 = "^(?<first_digit>\\d*\\.?\\d*)$" ;

			string regex_value_right_or_left = "^(?<first_digit>\\d*\\.?\\d*)(?<right_or_left>[r]|[l]|[R]|[L])$" ;

			string regex_value_right_or_left_degrees = "^(?<first_digit>\\d*\\.?\\d*)(?<right_or_left>[r]|[l]|[R]|[L])(?<degrees>\\d+\\.?\\d*)$" ;


			// Every alternative is anchored with ^ and $, so only a match of the entire cache
			// counts.
			regex_all = regex_value 
				+ "|" + regex_rect_value
				+ "|" + regex_value_tab_value_tab_squote_fraction 
				+ "|" +regex_value_tab_value_tab__squote_fraction_right_or_left_
				+ "|" +regex_value_tab_value_tab__squote_fraction_right_or_left__degrees 
				+ "|" + regex_value_tab_value_tab 
				+ "|" + regex_value_tab_value 
				+ "|" + regex_value_tab_value_right_or_left 
				+ "|" + regex_value_tab_value_right_or_left_degrees 
				+ "|" + regex_value_tab
				+ "|" + regex_value2
				+ "|" + regex_value_right_or_left
				+ "|" + regex_value_right_or_left_degrees;
			#endregion Regular Expressions

			#endregion regex_all

			float? first_digit = null ;
			float? second_digit = null ;
			float? numerator = null ;
			float? denominator = null ;
			turnRight = null ;
			bool? tab = null ;
			string right_or_left = null ;
			bool? x = null;
			float? rectLength = null ;

			Regex regex = new Regex(regex_all) ;
			Match match  ;
			if (regex.IsMatch(cache))
			{
				try
				{
					match  = regex.Match(cache) ;
					// The first number may be empty, as when the cache starts with the separator,
					// which leaves first_digit null; a lone '.' counts as 0.
					if (match.Groups["first_digit"].Captures.Count == 1 && match.Groups["first_digit"].Value != "")
						if (match.Groups["first_digit"].Value == ".")
							first_digit = 0;
						else
							first_digit = Convert.ToSingle(match.Groups["first_digit"].Value, System.Globalization.CultureInfo.InvariantCulture);
					
					if (match.Groups["tab1"].Captures.Count == 1)
						tab = true ;
					
					if (match.Groups["second_digit"].Captures.Count == 1)
						second_digit = Convert.ToSingle(match.Groups["second_digit"].Value, System.Globalization.CultureInfo.InvariantCulture);

					if (match.Groups["tab2"].Captures.Count == 1)
						tab = true ;
					
					if (match.Groups["numerator"].Captures.Count == 1)
						numerator = Convert.ToSingle(match.Groups["numerator"].Value);
					
					if (match.Groups["denominator"].Captures.Count == 1)
						denominator = Convert.ToSingle(match.Groups["denominator"].Value);
					
					if (match.Groups["right_or_left"].Captures.Count == 1)
					{
						right_or_left = match.Groups["right_or_left"].Value ;
						turnRight = (right_or_left == "r" || right_or_left == "R");
					}

					if (match.Groups["degrees"].Captures.Count == 1)
						degrees = Convert.ToSingle(match.Groups["degrees"].Value, System.Globalization.CultureInfo.InvariantCulture);

					if (match.Groups["x"].Captures.Count == 1)
						x = true ;

					if (match.Groups["rectangle_side"].Captures.Count == 1)
						rectLength = Convert.ToSingle(match.Groups["rectangle_side"].Value, System.Globalization.CultureInfo.InvariantCulture);
						
					// A conversion that throws lands in the empty catch, leaving wasParsed false
					// while values set before it are kept and still used below.
					wasParsed = true ;
				}
				catch
				{
				}
			}

			#region Messages
			if (first_digit.HasValue && tab.HasValue == false && uomType == UOMType.Meters)
			{
				messages.Add("Press tab to add centimeters.") ;
			}

			if (first_digit.HasValue && tab.HasValue == false 
				&& (uomType == UOMType.Feet || uomType == UOMType.FeetAndInches))
			{
				messages.Add("Press tab to add inches.") ;
			}

			if (first_digit.HasValue && tab.HasValue && second_digit.HasValue == false && 
				uomType == UOMType.Meters)
			{
				messages.Add("Enter the number of centimeters.") ;
			}

			if (first_digit.HasValue && tab.HasValue && second_digit.HasValue == false && 
				(uomType == UOMType.Feet || uomType == UOMType.FeetAndInches))
			{
				messages.Add("Enter the number of inches.") ;
			}

			if (right_or_left != null && degrees == 0)
				messages.Add("Enter the number of degrees.");

			if (x == true && !second_digit.HasValue)
				messages.Add("Enter the other rectangular dimension.");

			#endregion Messages

			#region Inches and Fractions of Inch
			// In both systems the first number is scaled by PixelsPerUnit. The second number and
			// the fraction are hundredths of a meter or twelfths of a foot (0.0833333360). In
			// feet, 5, then 6 and 1/2, gives (5 + 6.5/12) × PixelsPerUnit ≈ 5.542 × PixelsPerUnit.
			// The rectangle side goes to priveNexUnits2 in major units only. Any other UOM type
			// leaves both outputs at 0.
			if (uomType == UOMType.Meters)
			{
				if (first_digit.HasValue)
				{
					priveNexUnits1 += first_digit.Value * uom.PixelsPerUnit;
				}
				if (second_digit.HasValue)
				{
					//centimeters
					priveNexUnits1 += 0.01f * second_digit.Value * uom.PixelsPerUnit;
				}
				if (numerator.HasValue && denominator.HasValue && denominator != 0)
				{
					//centimeters
					priveNexUnits1 += 0.01f * (numerator.Value / denominator.Value) * uom.PixelsPerUnit;
				}
				if (rectLength.HasValue)
				{
					priveNexUnits2 += rectLength.Value * uom.PixelsPerUnit;
				}
			}
			else if (uomType == UOMType.Feet || uomType == UOMType.FeetAndInches)
			{
				if (first_digit.HasValue)
				{
					priveNexUnits1 += first_digit.Value * uom.PixelsPerUnit;
				}
				if (second_digit.HasValue)
				{
					//inches
					priveNexUnits1 += 0.0833333360f * second_digit.Value * uom.PixelsPerUnit;
				}
				if (numerator.HasValue && denominator.HasValue && denominator != 0)
				{
					//inches
					priveNexUnits1 += 0.0833333360f * (numerator.Value / denominator.Value) * uom.PixelsPerUnit;
				}
				if (rectLength.HasValue)
				{
					priveNexUnits2 += rectLength.Value * uom.PixelsPerUnit;
				}
			}
			#endregion

			messages.Add("Press any arrow key to move the pointer " + uom.LengthMeasureLong(priveNexUnits1));

			// Returned text is the formatted length, then " Right " or " Left " and the degree
			// count when a turn was typed, then " x " and the second length for a rectangle, and
			// finally a trailing space.
			displayedMessage += uom.LengthMeasureLong(priveNexUnits1);

			if (right_or_left != null)
			{
				if (right_or_left == "r" || right_or_left == "R")
				{
					displayedMessage += " Right " ;
				}
				else if (right_or_left == "l" || right_or_left == "L")
				{
					displayedMessage += " Left " ;
				}
				displayedMessage += degrees.ToString() + " Degrees";
			}

			if (x == true)
			{
				displayedMessage += " x " ;
				displayedMessage += uom.LengthMeasureLong(priveNexUnits2); ;
			}

			displayedMessage += " " ;
						
			return displayedMessage ;
		}
		#endregion virtual properties/methods
	}	
}
