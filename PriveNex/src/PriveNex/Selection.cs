using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using Constants = PriveNex.Constants;

namespace PriveNex
{
	/// <summary>
	/// Handles a bunch of selected objects on the SketchPad.
	/// </summary>
	public class Selection : IFontFormattable, IColorFormattable
	{
		

#region Fields
		/// <summary>
		/// Owning sketch. It is used for undo points, PulsePoints, rotator cleanup and the
		/// snap-angle setting. Snapping itself goes through the first item's ParentSketch.
		/// </summary>
		private Sketch sketch;
		/// <summary>
		/// Get the point where rulers should be drawn from for selections being moved
		/// </summary>
		/// <returns>A point in model coordinates</returns>
		internal PointF GetRulerStart()
		{
			if (isMoving)
				return this.moveStartingLocation;
			return PointF.Empty;
		}

		/// <summary>
		/// Get the current location of a selection being moved, used for ruler display
		/// </summary>
		/// <returns>A point in model coordinates</returns>
		internal PointF GetRulerEnd()
		{
			if (isMoving)
				return selectionCurrentPosition;
			return PointF.Empty;
		}

		private Boolean isMoving = false;

		private PointF moveStartingLocation = PointF.Empty;
		private PointF moveCurrentPosition = PointF.Empty;
		private PointF selectionCurrentPosition = PointF.Empty;

		private AutomatedList<SketchObject> items = new AutomatedList<SketchObject>();
#endregion

		#region Constructors
		public Selection(Sketch sketch)
		{
			this.sketch = sketch;
			// Every handler wired here must be unwired the same way in Items_ControlRemoved.
			// Otherwise a removed object would still receive Delete and move calls from this
			// selection.
			items.ControlAdded += new Action<SketchObject>(Items_ControlAdded);
			items.ControlRemoved += new Action<SketchObject>(Items_ControlRemoved);
		}
		#endregion

		#region Item Management (Add/Remove) Code

		/// <summary>
		/// Stop handling all element methods into the selection
		/// </summary>
		void Items_ControlRemoved(SketchObject obj)
		{
			//Remove all event handlers in a symetric, opposite way, of the handlers when the control was first added.

			DeleteItems -= obj.Delete;
			// Removal works with freshly created delegates because delegates compare equal by
			// target and method.
			StartMovingItems -= new Action<PointF>(obj.OnStartMove);
			MoveItems -= new Action<PointF>(obj.OnMovedBy);
			EndMovingItems -= new EndMoveEvent(obj.OnEndMove);

			obj.Deleted -= new Action<SketchObject>(obj_Deleted);
			obj.SelectionChange -= new SketchObject.SelectionChangeEventHandler(obj_SelectionChange);

			RecomputeFontFormattable();
			RecomputeColorFormattable();
			sketch.PulsePoints();
			UpdateRotators();
		}

		/// <summary>
		/// Start handling all element methods into the selection
		/// </summary>
		void Items_ControlAdded(SketchObject obj)
		{
			DeleteItems += obj.Delete;
			StartMovingItems += new Action<PointF>(obj.OnStartMove);
			MoveItems += new Action<PointF>(obj.OnMovedBy);
			EndMovingItems += new EndMoveEvent(obj.OnEndMove);

			obj.Deleted += new Action<SketchObject>(obj_Deleted);
			obj.SelectionChange += new SketchObject.SelectionChangeEventHandler(obj_SelectionChange);

			RecomputeFontFormattable();
			RecomputeColorFormattable();
			sketch.PulsePoints();
			UpdateRotators();
		}

		/// <summary>
		/// Rotators are only torn down once the selection holds more than one item. A single
		/// selected item keeps its rotator.
		/// </summary>
		private void UpdateRotators()
		{
			if (items.Count > 1)
			{
				List<Rotator> rotatorsToDelete = new List<Rotator>();
				foreach (SketchObject c in sketch.Controls)
				{
					if (c is Rotator)
						rotatorsToDelete.Add(c as Rotator);
				}
				foreach(Rotator r in rotatorsToDelete)
				{
					r.Delete();
				}
			}
		}

		/// <summary>
		/// The item leaves the selection whatever the selected flag says.
		/// </summary>
		void obj_SelectionChange(SketchObject sender, bool selected)
		{
			Items.Remove(sender);
		}

		void obj_Deleted(SketchObject sender)
		{
			Items.Remove(sender);
		}
		#endregion

		#region Move Code

		internal void StartMove(PointF p, bool snapping)
		{
			isMoving = true;
			this.moveStartingLocation = p;
			this.moveCurrentPosition = p;
			this.selectionCurrentPosition = p;

			if (StartMovingItems != null)
			{
				StartMovingItems(p);
			}
		}

		/// <summary>
		/// p is the raw mouse delta since the last call. newLocation is only used when the
		/// selection is a single Point.
		/// </summary>
		internal void MoveBy(PointF p, bool snapping, PointF newLocation)
		{
			PointF finalDelta = PointF.Empty;

			// A lone Rotator or SelectionBox always moves without snapping.
			if (Items.Count == 1 && Items[0] is Rotator)
			{
				snapping = false;
			}
			else if (Items.Count == 1 && Items[0] is SelectionBox)
			{
				snapping = false;
			}

			if (Items.Count == 1 && Items[0] is Point)
			{
				//"Basic Control" Point Editing: We want the point snapped to *something*, whether it be an angle, 
				//a smart guide, intersection, whatever. The old code would pick the "other" point, in a line for
				//instance, and then pick an angle using both connected points if applicable.

				//In this new code, we compute snapping as usual, including angle, smart guides, and intersection
				//Then we see if the returned point is very close (divergence < 0.01) to the other point, if it is, we use
				//it's exact location - but only one non-selected point should ever be this close... right?

				Point point = (Point)Items[0];
				Point other = point.OtherPoint();
				Point connectedPoint = point.ConnectedPoint;
				// Snapping is measured from the point's other end and ignores the point being
				// dragged. Angle snapping is offered only when no connected point exists.
				PointF snappedTo = Snap(other.Location, newLocation, snapping, point, connectedPoint == null, true);

				// Anything within 0.01 of the other point's coordinate takes that exact value.
				// Aligned edges then compare equal rather than differing by rounding.
				if (System.Math.Abs(other.Location.X - snappedTo.X) < 0.01)
					snappedTo.X = other.Location.X;

				if (System.Math.Abs(other.Location.Y - snappedTo.Y) < 0.01)
					snappedTo.Y = other.Location.Y;

				if (connectedPoint != null)
				{
					if (System.Math.Abs(connectedPoint.Location.X - snappedTo.X) < 0.01)
						snappedTo.X = connectedPoint.Location.X;

					if (System.Math.Abs(connectedPoint.Location.Y - snappedTo.Y) < 0.01)
						snappedTo.Y = connectedPoint.Location.Y;
				}
				// In this branch the position is set directly. p and moveCurrentPosition are not
				// used, and MoveItems is not raised.
				point.Location = snappedTo;
				selectionCurrentPosition = snappedTo;
			}
			else
			{
				// moveCurrentPosition accumulates the raw, unsnapped mouse path.
				// selectionCurrentPosition is where the items actually are.
				moveCurrentPosition = Math.AddPoints(moveCurrentPosition, p);
				finalDelta = Math.SubtractPoints(moveCurrentPosition, selectionCurrentPosition);
				// The delta is snapped from the origin, so snapping can never put the selection
				// more than one snap step behind the raw mouse path. For example, if (3,0) snapped
				// to (0,0), the next raw step of (4,0) is snapped as a delta of (7,0) and no
				// movement is lost.
				finalDelta = Snap(PointF.Empty, finalDelta, snapping, null, false, false);
				selectionCurrentPosition = Math.AddPoints(selectionCurrentPosition, finalDelta);

				//Do this last since the N-1 above code might change selections.
				if (MoveItems != null)
				{
					MoveItems(finalDelta);
				}
			}

			// Point indicators are refreshed only when a single Point or RiseAndRunRulerPoint is
			// being dragged.
			if (Items.Count == 1 && Items[0] is Point)
			{
				sketch.PulsePoints();
			}
			else if (Items.Count == 1 && Items[0] is RiseAndRunRulerPoint)
			{
				sketch.PulsePoints();
			}
		}

		public delegate void EndMoveEvent();

		/// <summary>
		/// Moves items by an exact delta, with no snapping, and leaves the isMoving and ruler state
		/// untouched.
		/// </summary>
		internal void MoveEntireSelection(PointF delta)
		{
			if (StartMovingItems != null)
			{
				StartMovingItems(PointF.Empty);
			}
			if (MoveItems != null)
			{
				MoveItems(delta);
			}
			if (EndMovingItems != null)
			{
				EndMovingItems();
			}
		}

		/// <summary>
		/// End handlers run before the move state is cleared. selectionCurrentPosition is not reset
		/// here.
		/// </summary>
		internal void EndMove(PointF p)
		{
			if (EndMovingItems != null)
			{
				EndMovingItems();
			}
			isMoving = false;
			moveStartingLocation = PointF.Empty;
			moveCurrentPosition = PointF.Empty;

			sketch.PulsePoints();
		}
		#endregion

		#region Misc Selection Handling Code

		/// <summary>
		/// Deletes all items in the selection, cleaning up event handlers and all
		/// </summary>
		public void Delete()
		{
			if (DeleteItems != null)
			{
				DeleteItems();
			}
		}
		private delegate void DeleteItemsEventHandler();
		private event DeleteItemsEventHandler DeleteItems;


		/// <summary>
		/// Add an object to the selection directly.
		/// </summary>
		/// <param name="obj">The object to add.</param>
		public void Add(SketchObject obj)
		{
			items.Add(obj);
		}

		/// <summary>
		/// Remove an object from the selection directly.
		/// </summary>
		/// <param name="obj">The object to remove.</param>
		public void Remove(SketchObject obj)
		{
			items.Remove(obj);
		}

		/// <summary>
		/// Transfers the formattable-changed event handlers from this selection
		/// to another one.
		/// </summary>
		internal void TransferEvents(Selection selection)
		{
			// Handlers move to the other selection and are cleared here. This selection stops
			// notifying listeners after the transfer.
			selection.ColorFormattableChanged = ColorFormattableChanged;
			this.ColorFormattableChanged = null;
			selection.FontFormattableChanged = FontFormattableChanged;
			this.FontFormattableChanged = null;
		}

		#endregion

		#region Move/Edit/Replace Code
		private event Action<PointF> MoveItems;
		private event Action<PointF> StartMovingItems;
		private event EndMoveEvent EndMovingItems;
#endregion

		#region Area Computation
		/// <summary>
		/// Get the Rectangle that contains the bounds of all objects in the selection.
		/// </summary>
		public RectangleF Bounds
		{
			// Hidden items and items with empty bounds are skipped. The result is RectangleF.Empty
			// when nothing contributes.
			get
			{
				RectangleF boundingBox = RectangleF.Empty;
				foreach (SketchObject obj in items)
				{
					if (obj.Visible)
					{
						if (obj.Bounds != RectangleF.Empty)
						{
							if (boundingBox == RectangleF.Empty)
							{
								boundingBox = obj.Bounds;
							}
							else
							{
								boundingBox = RectangleF.Union(boundingBox, obj.Bounds);
							}
						}
					}
				}

				return boundingBox;
			}
		}
		#endregion

		#region Snapping Code

		/// <summary>
		/// Returns end unchanged when snapping is off, the selection is empty or the first item has
		/// no parent sketch.
		/// </summary>
		private PointF Snap(PointF start, PointF end, bool snapping, Point pointToIgnore, Boolean snapToAngleIfApplicable, Boolean smartSnapToOtherPoints)
		{
			if (!snapping)
				return end;
			if (items.Count == 0)
				return end;
			if (items[0].ParentSketch == null)
				return end;

			Sketch sketch = items[0].ParentSketch;

			PointF endPoint = sketch.Snap(start, end, pointToIgnore, pointToIgnore, snapToAngleIfApplicable, smartSnapToOtherPoints);

			return endPoint;
		}
		#endregion

		#region Rotation/Vertical/Horizontal Code

		/// <summary>
		/// Rotate an item by a certain # of degrees.
		/// </summary>
		/// <param name="degrees">If not 0, the item is rotated by that angle. If it is 0, the item is rotated
		/// by the currently set Snap to Angle in the parent Sketch, or 45 degrees if that is unset as well.</param>
		internal void RotateBy(int degrees)
		{
			// The undo point is saved before any rotation, so a single undo reverts all items
			// together.
			sketch.GetSketchPad().SaveUndoPoint("Rotate " + Items.Count + " item" + (Items.Count != 1 ? "s" : ""));
			int rotateAmount;
			if (degrees != 0)
				rotateAmount = degrees;
			else if (sketch.SnapToAngleDegrees == 0)
				rotateAmount = 45;
			else
				rotateAmount = sketch.SnapToAngleDegrees;

			// All items rotate about one shared centre, computed once before any item changes.
			PointF bt = GetCenterOfAllRotatableObjects();

			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					// Only ContainerControl and the listed types are actually turned. Every
					// IRotatable item is still marked modified.
					if (obj is ContainerControl)
					{
						(obj as ContainerControl).RotateBy(bt, rotateAmount);
					}
					else if (obj is Label || obj is Area || obj is RiseAndRunRuler || obj is FreeformLine || obj is InkObject)
					{
						(obj as IRotatable).RotateBy(bt, rotateAmount);
					}
					obj.Modify("Rotated by " + rotateAmount.ToString() + " degrees");
				}
			}
		}

		internal PointF GetCenterOfAllRotatableObjects()
		{
			RectangleF bt = RectangleF.Empty;
			List<PointF> points = new List<PointF>();

			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					IRotatable rotatable = (IRotatable)obj;
					points.AddRange(rotatable.GetPointsForCentering());
				}
			}

			PointF px = Math.GetCenterOfPoints(points.ToArray());

			return px;
		}

		internal void Vertical()
		{
			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					IRotatable rotatable = (IRotatable)obj;
					if (obj is ContainerControl || obj is Label)
					{ 
						// Toggles between 90 and 270. Any other rotation becomes 90.
						if (rotatable.Rotation == 90)
						{
							rotatable.Rotation = 270;
						}
						else
						{
							rotatable.Rotation = 90;
						}
					}
					else if (obj is Area) // Handle areas which have vertical and horizontal lines only, specially
					{
						(obj as Area).MakeDimensionLabelsVertical(null, null);
					}
					obj.Modify("Rotated Vertically");
				}
			}
		}

		internal void Horizontal()
		{
			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					IRotatable rotatable = (IRotatable)obj;
					if (obj is ContainerControl || obj is Label)
					{
						// Toggles between 0 and 180. Any other rotation becomes 0.
						if (rotatable.Rotation == 0)
						{
							rotatable.Rotation = 180;
						}
						else
						{
							rotatable.Rotation = 0;
						}
					}
					else if (obj is Area) // Handle areas which have vertical and horizontal lines only, specially
					{
						(obj as Area).MakeDimensionLabelsHorizontal(null, null);
					}
					obj.Modify("Rotated Horizontally");
				}
			}
		}

		internal void Reset()
		{
			foreach (SketchObject obj in this.Items)
			{
				if (obj is Line)
				{
					((Line)obj).ResetDimensionLabel();
				}
				else if(obj is Label && obj.Parent is Line)
				{
					((Line)obj.Parent).ResetDimensionLabel();
					obj.Parent.Modify("Reset");
				}
				else if (obj is Area)
				{
					foreach (Line l in (obj as Area).Lines)
					{
						l.ResetDimensionLabel();
						l.Modify("Reset");
					}
				}
				else if (obj is IRotatable)
				{

					(obj as IRotatable).Rotation = 0;
				}
				obj.Modify("Reset");
			}
		}
		#endregion

		#region Bigger/Smaller
		internal void MakeBigger()
		{
			// Handle Containers
			// Handle Fonts (only fonts)
			foreach(SketchObject obj in this.Items)
			{
				// Font Handling
				if (obj is IFontFormattable)
				{
					IFontFormattable f = (IFontFormattable)obj;
					Font font = ((IFontFormattable)obj).Font;
					// Size grows by one point, capped at Constants.MaxFontSize. An item may be
					// both font-formattable and a container, and then both changes apply.
					float newSize = System.Math.Min(Constants.MaxFontSize, font.Size + 1f);
					((IFontFormattable)obj).Font = new Font(font.FontFamily, newSize, font.Style);
					obj.Invalidate();
				}

				// Size handling
				if (obj is ContainerControl)
				{
					ContainerControl c = (ContainerControl)obj;
					// Grows by 10%, e.g. 100x50 becomes 110x55. The change is skipped entirely if
					// either side would reach 5000.
					float newWidth = c.Size.Width * 1.1f;
					float newHeight = c.Size.Height * 1.1f;
					if (newWidth < 5000 && newHeight < 5000)
					{
						c.Size = new SizeF(newWidth, newHeight);
					}
				}
			}
			RecomputeFontFormattable();
		}

		internal void MakeSmaller()
{
			// Handle Fonts (only fonts)
			foreach (SketchObject obj in this.Items)
			{
				if (obj is IFontFormattable)
				{
					IFontFormattable f = (IFontFormattable)obj;
					Font font = ((IFontFormattable)obj).Font;
					// Size shrinks by one point, never below Constants.MinFontSize.
					float newSize = System.Math.Max(Constants.MinFontSize, font.Size - 1f);
					((IFontFormattable)obj).Font = new Font(font.FontFamily, newSize, font.Style);
					obj.Invalidate();
				}
				if (obj is ContainerControl)
				{
					ContainerControl c = (ContainerControl)obj;
					// Shrinks by 10%, e.g. 100x50 becomes 90x45. The change is skipped if either
					// side would drop to 1 or below.
					float newWidth = c.Size.Width * 0.9f;
					float newHeight = c.Size.Height * 0.9f;
					if (newWidth > 1 && newHeight > 1)
					{
						c.Size = new SizeF(newWidth, newHeight);
					}
				}
			}
			RecomputeFontFormattable();
		}
		#endregion

		#region FlipHorizontally/FlipVertically
		public void FlipHorizontally()
		{
			// The centre is fixed before flipping, so every item mirrors across the same point.
			PointF p = GetCenterOfAllRotatableObjects();

			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					(obj as IRotatable).FlipHorizontally(p);
				}
			}
		}

		public void FlipVertically()
		{
			PointF p = GetCenterOfAllRotatableObjects();
			foreach (SketchObject obj in this.Items)
			{
				if (obj is IRotatable)
				{
					(obj as IRotatable).FlipVertically(p);
				}
			}
		}
		#endregion

		#region IFontFormattable Members

		#region FontFormattable Property - Specifies if *all* items in the selection are IFontFormattable

		/// <summary>
		/// Specifies that all objects in the selection are formattable
		/// </summary>
		public Boolean FontFormattable
		{
			get
			{
				return this.fontFormattable;
			}
		}

		internal void OnFontFormattableChanged()
		{
			if (this.FontFormattableChanged != null)
			{
				this.FontFormattableChanged(this.FontFormattable);
			}
		}

		public event Action<Boolean> FontFormattableChanged;

		/// <summary>
		/// Recalculate whether or not the Selection is font formattable and fire an event if
		/// necessary.
		/// </summary>
		public void RecomputeFontFormattable()
		{
			// The change event fires on every call, even when the value is unchanged. An empty
			// selection counts as not formattable.
			Boolean isCurrentlyFormattable = this.fontFormattable;
			if (this.Items.Count == 0)
			{
				fontFormattable = false;
				OnFontFormattableChanged();
			}
			else
			{
				foreach (SketchObject obj in this.Items)
				{
					if (!(obj is IFontFormattable))
					{
						fontFormattable = false;
						OnFontFormattableChanged();
						return;
					}
				}
				fontFormattable = true;
				OnFontFormattableChanged();
			}
		}

		private Boolean fontFormattable = false;
		#endregion

		#region Font Toggles
		public Boolean Bold
		{
			get
			{
				// Reads true only when every item is bold. A non-formattable or empty selection
				// reads false.
				if (!FontFormattable)
				{
					return false;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						if (!(obj as IFontFormattable).Font.Bold)
						{
							return false;
						}
					}
					return true;
				}
			}
			set
			{
				// Ignored silently when any item is not font-formattable.
				if (!FontFormattable)
				{
					return;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						FontStyle st = (obj as IFontFormattable).Font.Style;
						if (value == false)
						{
							st &= ~FontStyle.Bold;
						}
						else
						{
							st |= FontStyle.Bold;
						}
						(obj as IFontFormattable).Font = new Font((obj as IFontFormattable).Font, st);
					}

					//Prevent an event storm - just notify once we are done.
					OnFontFormattableChanged();
				}
			}
		}

		public Boolean Italics
		{
			get
			{
				if (!FontFormattable)
				{
					return false;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						if (!(obj as IFontFormattable).Font.Italic)
						{
							return false;
						}
					}
					return true;
				}
			}
			set
			{
				if (!FontFormattable)
				{
					return;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						FontStyle st = (obj as IFontFormattable).Font.Style;
						if (value == false)
						{
							st &= ~FontStyle.Italic;
						}
						else
						{
							st |= FontStyle.Italic;
						}
						(obj as IFontFormattable).Font = new Font((obj as IFontFormattable).Font, st);
					}
					OnFontFormattableChanged();
				}
			}
		}

		public Boolean Underline
		{
			get
			{
				if (!FontFormattable)
				{
					return false;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						if (!(obj as IFontFormattable).Font.Underline)
						{
							return false;
						}
					}
					return true;
				}
			}
			set
			{
				if (!FontFormattable)
				{
					return;
				}
				else
				{
					foreach (SketchObject obj in Items)
					{
						FontStyle st = (obj as IFontFormattable).Font.Style;
						if (value == false)
						{
							st &= ~FontStyle.Underline;
						}
						else
						{
							st |= FontStyle.Underline;
						}
						(obj as IFontFormattable).Font = new Font((obj as IFontFormattable).Font, st);
					}
					OnFontFormattableChanged();
				}
			}
		}
		#endregion

		#region FontColor Property
		public Color FontColor
		{
			get
			{
				if (!this.FontFormattable)
				{
					throw new Exception("Selection is not IFontFormattable.");
				}

				// Items[0] exists here because an empty selection is never font-formattable. Mixed
				// colours report Black.
				Color color = (this.Items[0] as IFontFormattable).FontColor;

				// Check all colors and return if they don't match
				foreach (SketchObject obj in this.Items)
				{
					if (color != (obj as IFontFormattable).FontColor)
					{
						color = Color.Black;
						break;
					}
				}
				return color;
			}
			set
			{
				// An empty selection is ignored before the formattable check, so it does not
				// throw.
				if (this.items.Count == 0)
					return;

				if (!this.FontFormattable)
				{
					throw new Exception("Selection is not IFontFormattable.");
				}

				foreach (SketchObject obj in this.Items)
				{
					(obj as IFontFormattable).FontColor = value;
				}
			}
		}
		#endregion

		#region Font Property

		public Font Font
		{
			get
			{
				if (!this.FontFormattable)
				{
					throw new Exception("Selection is not IFontFormattable.");
				}

				// A null result means the items do not all share this font.
				Font font = (this.Items[0] as IFontFormattable).Font;

				// Check all fonts and return if they don't match
				foreach (SketchObject obj in this.Items)
				{
					if (!object.Equals(font, (obj as IFontFormattable).Font))
					{
						return null;
					}
				}
				return font;
			}
			set
			{
				if (this.items.Count == 0)
					return;

				if (!this.FontFormattable)
				{
					throw new Exception("Selection is not IFontFormattable.");
				}

				foreach (SketchObject obj in this.Items)
				{
					(obj as IFontFormattable).Font = value;
				}
			}
		}

		#endregion

		#region Alignment Property
		public HorizontalAlignment Alignment
		{
			get
			{
				throw new Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new Exception("The method or operation is not implemented.");
			}
		}

		#endregion

		#endregion

		#region FontFormattable Members

		#region ColorFormattable Property - Specifies if *all* items in the selection are IColorFormattable

		/// <summary>
		/// Specifies that all objects in the selection are formattable
		/// </summary>
		public Boolean ColorFormattable
		{
			get
			{
				return this.colorFormattable;
			}
		}

		private void OnColorFormattableChanged()
		{
			if (this.ColorFormattableChanged != null)
			{
				this.ColorFormattableChanged(this.ColorFormattable);
			}
		}

		private void RecomputeColorFormattable()
		{
			Boolean isCurrentlyFormattable = this.colorFormattable;
			if (this.Items.Count == 0)
			{
				colorFormattable = false;
				OnColorFormattableChanged();
			}
			else
			{
				foreach (SketchObject obj in this.Items)
				{
					if (!(obj is IColorFormattable))
					{
						colorFormattable = false;
						OnColorFormattableChanged();
						return;
					}
				}
				colorFormattable = true;
				OnColorFormattableChanged();
			}
		}

		public event Action<Boolean> ColorFormattableChanged;

		private Boolean colorFormattable = false;
		#endregion

		#endregion

		#region IColorFormattable Members

		public Color ForeColor
		{
			get
			{
				// Always reads Transparent. The setter applies only to items that are
				// IColorFormattable.
				return Color.Transparent;
			}
			set
			{
				foreach (SketchObject obj in Items)
				{
					if (obj is IColorFormattable)
					{
						(obj as IColorFormattable).ForeColor = value;
					}
				}
			}
		}

		public Color BackColor
		{
			get
			{
				return Color.Transparent;
			}
			set
			{
				foreach (SketchObject obj in Items)
				{
					if (obj is IColorFormattable)
					{
						(obj as IColorFormattable).BackColor = value;
					}
				}
			}
		}
		#endregion

		public AutomatedList<SketchObject> Items
		{
			get { return items; }
		}
	}
}
