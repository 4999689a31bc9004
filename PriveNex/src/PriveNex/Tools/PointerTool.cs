/*
 * Implements the sketch pad's pointer tool. A press selects the object under the cursor; Control
 * toggles it into or out of the selection, and a press on empty space starts a selection box that
 * is deleted on release. Attach hooks the selection's StartMove, EndMove and MoveBy handlers to
 * the tool's drag events so dragging moves the selection, and Detach removes those three. While
 * the button is held, the mouse wheel scales a lone selected container, and Ctrl+M simulates a
 * press that changes no selection.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using PriveNex.Forms;

namespace PriveNex.Tools
{
	public class PointerTool : KeyboardTool
	{
		/// <summary>
		/// Created only when a press hits no object, and deleted and cleared in OnUp.
		/// </summary>
		private SelectionBox CachedSelectionBox;


		internal override Cursor DownCursor
		{
			get
			{
				return Cursors.SizeAll;
			}
		}

		/// <summary>
		/// True only while Ctrl+M runs Down, so OnDown skips hit-testing and selection.
		/// </summary>
		private bool downFromCTRL_M = false;

		public PointerTool(SketchPad sketchPad) : base(sketchPad)
		{

		}

		protected override void OnMouseWheelScroll(int delta)
		{
			if (IsDown)
			{
				if (SketchPad.Document.Selection.Items.Count == 1)
				{
					if (SketchPad.Document.Selection.Items[0] is ContainerControl)
					{
						System.Single uptoyou;
						if (delta < 0)
						{
							// A negative delta grows the control: -120 / 50 gives -2.4, and 2.4
							// after Abs.
							uptoyou = delta / (float)(100f / 2f);
						}
						else
						{
							// A positive delta shrinks it: 50 / 120 gives about 0.42.
							uptoyou = (float)100f / 2f / delta;
						}

						// Needed because the negative branch yields a negative factor.
						uptoyou = System.Math.Abs(uptoyou);
						ContainerControl control = (ContainerControl)SketchPad.Document.Selection.Items[0];
						control.Size = new SizeF(control.Size.Width * uptoyou, control.Size.Height * uptoyou);
						// Returning here keeps the base wheel behaviour from also running.
						return;
					}
				}
			}
			base.OnMouseWheelScroll(delta);
		}


		protected override void Attach()
		{
			StartMove += SketchPad.Document.Selection.StartMove;
			EndMove += SketchPad.Document.Selection.EndMove;
			Move += SketchPad.Document.Selection.MoveBy;

			// Also points the rulers at the single container's span, from StartingLocation across
			// its width and height.
			Move += (PointF target, bool snapping, PointF newLocation) =>
				{
					if (SketchPad.Document.Selection.Items.Count == 1)
					{
						if (SketchPad.Document.Selection.Items[0] is ContainerControl)
						{
							if (SketchPad.TopRuler != null)
							{
								SketchPad.TopRuler.Start = StartingLocation.X;
								SketchPad.TopRuler.End = StartingLocation.X + ((ContainerControl)SketchPad.Document.Selection.Items[0]).Size.Width;

								SketchPad.LeftRuler.Start = StartingLocation.Y;
								SketchPad.LeftRuler.End = StartingLocation.Y + ((ContainerControl)SketchPad.Document.Selection.Items[0]).Size.Height;
							}
						}
					}
				};
			base.Attach();
		}

		internal override void Detach()
		{
			StartMove -= SketchPad.Document.Selection.StartMove;
			EndMove -= SketchPad.Document.Selection.EndMove;
			Move -= SketchPad.Document.Selection.MoveBy;
			base.Detach();
		}

		public override string HelpText
		{
			get
			{
				return "Pointer Tool: Drag objects. Double-click notes. Right-click objects.";
			}
		}

		protected override void OnUp()
		{
			base.OnUp();
			if (CachedSelectionBox != null)
			{
				CachedSelectionBox.Delete();
				CachedSelectionBox = null;
			}
		}


		protected override void OnDown(bool snapping)
		{
			base.OnDown(snapping);
			if (!downFromCTRL_M)
			{


				// Control decides between toggling and replacing the selection.
				bool control = (SketchPad.modifiers & Keys.Control) == Keys.Control;

				// Anchors and the document itself are excluded, so a press on bare canvas yields
				// null.
				SketchObject selectionCandidate = PointScreen.GetObjectAtPoint(SketchPad.Document, Location, false, // ignoring anchors
					new SketchObject[] { SketchPad.Document }, SketchPad.Magnification); // ignoring the drawing itself
				if (!SketchPad.Document.Selection.Items.Contains(selectionCandidate))
				{
					if (selectionCandidate != null)
					{
						selectionCandidate.OnAboutToSelect();
					}
					// Without Control the clicked object replaces the selection.
					if (!control)
					{
						SketchPad.Document.DeselectAll();
					}
					if (selectionCandidate != null)
					{
						selectionCandidate.Select();
					}
					else
					{
						if (!this.downFromCTRL_M)
						{
							this.CachedSelectionBox = new SelectionBox(this.Location, SketchPad.Document);
						}
					}
				}
				else
				{
					// A press on an already selected object without Control keeps the whole
					// selection, so a drag moves all of it.
					if (control)
					{
						selectionCandidate.Deselect();
					}
				}
			}
		}

		protected override void OnStartMove(bool snapping)
		{
			// Dragging only the selection box is not recorded as an undo step.
			bool saveUndo = true;

			if (this.SketchPad.Document.Selection.Items.Count == 1)
			{
				if (this.SketchPad.Document.Selection.Items[0] is SelectionBox)
				{
					saveUndo = false;
				}
			}

			if (saveUndo)
			{
				SketchPad.SaveUndoPoint("Used Pointer Tool");
			}
			base.OnStartMove(snapping);
		}

		protected override void OnKeyPressed(char key)
		{
			// complete area
			if (key.ToString().ToLower() == "a")
			{
				// Lowercasing makes 'A' work too. A single selected Point completes its line's
				// parent area.
				if (SketchPad.Document.Selection.Items.Count == 1 && SketchPad.Document.Selection.Items[0] is Point)
				{
					Point point = (Point)SketchPad.Document.Selection.Items[0];
					point.ParentLine.ParentArea.CompleteArea(point);
				}
			}
			else
			{
				base.OnKeyPressed(key);
			}
		}

		protected override void OnDialogKeyPressed(Keys key)
		{
			if (key == Keys.Delete)
			{
				SketchPad.DeleteSelection();
			}
			else if ((int)key == ((int)Keys.M | (int)Keys.Control))
			{
				// The flag is set around Down so base.OnDown runs without selection changes, then
				// reset so real clicks behave normally.
				downFromCTRL_M = true;
				this.Down(false);
				downFromCTRL_M = false;
			}
			
			// The base handler still receives every key, including Delete and Ctrl+M.
			base.OnDialogKeyPressed(key);

		}


    }
}
