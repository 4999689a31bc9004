/*
 * Base type for objects in a sketch tree: each one owns an ObjectList of children and a Parent
 * link, and changing Parent rewires events in both directions. Events the parent raises (draw,
 * context menu, rectangular selection, copy finalize, hit and list queries, reordering) are
 * handled by each attached child in subscription order, which acts as the children's z-order.
 * Invalidation, modification and selection changes raised by a child feed the parent's handlers
 * and so bubble toward the root. A Deserializing flag and a constructor stack mute repaint and
 * change notices while objects are built, read from a stream or suspended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Reflection;
using PriveNex.Tools;

namespace PriveNex
{
	[Serializable]
	public abstract class SketchObject : MarshalByRefObject, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Set once per instance from the static counter NextAvailableUniqueID; reported by
		/// UniqueID and ToString.
		/// </summary>
		private int uniqueID = 0;
		internal bool Deserializing = false;
		/// <summary>
		/// Count of currently selected descendants, kept by OnSelectionChange; it lets DrawHandler
		/// and OnCopyFinalize treat an unselected object with selected children as active.
		/// </summary>
		private int nNumberOfSelections = 0;
		/// <summary>
		/// Child list; the constructors wire its ControlAdded and ControlRemoved events to this
		/// object's handlers, which set or clear each child's Parent.
		/// </summary>
		private ObjectList controls = new ObjectList();
		protected bool _visible = true;
		private SketchObject parent;
		private bool selected;
		private Sketch parentSketch;
		private bool? inShape;
		/// <summary>
		/// While true, OnModified raises nothing; EndUndoTransaction then raises one Modified using
		/// the saved description.
		/// </summary>
		private bool _InUndoTransaction = false;
		private string _UndoTransactionDescription = "";

		#region some events moved to constructor
		/// <summary>
		/// A stack rather than a flag because the deserializing constructor chains to the
		/// parameterless one, so starts and ends nest: InConstructor stays true until every pushed
		/// entry is popped.
		/// </summary>
		private Stack<string> _inConstructor = new Stack<string>();

		/// <summary>
		/// Allows a child class to override a nonvisual constructor
		/// </summary>
		protected internal virtual void Constructor()
		{
			
		}


		/// <summary>
		/// Used to indicate when in constructor.
		/// We can use this to modify what happens
		/// on visual updates, etc., so initializer works.
		/// </summary>
		protected bool InConstructor
		{
			get
			{
				return _inConstructor.Count > 0;
			}
		}


		/// <summary>
		/// Each StartConstructor must be matched by an EndConstructor; popping an empty stack
		/// throws InvalidOperationException.
		/// </summary>
		internal void StartConstructor()
		{

			_inConstructor.Push(this.GetType().ToString());
		}
		internal void EndConstructor()
		{
			_inConstructor.Pop();
		}
		#endregion


		/// <summary>
		/// Runs the derived Constructor hook inside the constructor bracket, so any Invalidate it
		/// triggers does nothing until EndConstructor.
		/// </summary>
		public SketchObject()
		{
			StartConstructor();
			controls.ControlAdded += new Action<SketchObject>(ControlAdded);
			controls.ControlRemoving += new Action<SketchObject>(ControlRemoving);
			controls.ControlRemoved += new Action<SketchObject>(ControlRemoved);

			// IDs come from a static counter starting at 1, so the first object built in the
			// process gets 1, the next 2, and so on.
			uniqueID = NextAvailableUniqueID;
			NextAvailableUniqueID++;
			Constructor();
			EndConstructor();
		}
		static int NextAvailableUniqueID = 1;

		internal virtual void CopyInternals(SketchObject source)
		{
			CopyInternalsEx(source, null);
		}

		/// <summary>
		/// Clones each child of source that implements ICloneable and is not a temp object, keeping
		/// it only when filter is null or returns true, then copies visibility and selection state.
		/// Adding a clone to Controls runs ControlAdded, which makes this object its parent. For
		/// example, with children A (cloneable), B (not cloneable) and C (temp), only a clone of A
		/// is added.
		/// </summary>
		internal virtual void CopyInternalsEx(SketchObject source, Predicate<SketchObject> filter)
		{
			for (int i = 0; i < source.Controls.Count; i++)
			{
				if (source.Controls[i] is ICloneable && source.Controls[i].IsTempObject == false)
				{
					ICloneable objClone = (ICloneable)source.Controls[i];
					if (filter != null)
					{
						if (filter(source.Controls[i]) == true)
						{
							AddChildSketchObject(objClone);
						}
					}
					else
					{
						AddChildSketchObject(objClone);
					}
				}
			}
			_visible = source.Visible;
			selected = source.Selected;
			nNumberOfSelections = source.nNumberOfSelections;
			selected = source.selected;            
			inShape = source.inShape;
		}

		/// <summary>
		/// The clone must be a SketchObject or the cast throws; Area clones also recompute their
		/// statistics once attached.
		/// </summary>
		private void AddChildSketchObject(ICloneable cloneObject)
		{
			SketchObject child = (SketchObject)cloneObject.Clone();
			Controls.Add(child);
			if (child is Area)
			{
				((Area)child).UpdateStatistics();
			}
		}

        public int UniqueID
        {
            get
            {
                return uniqueID;
            }
        }

		/// <summary>
		/// Called to deserialize an object - this code is called after
		/// the children controls are deserialized.
		/// </summary>
		protected SketchObject(SerializationInfo info, StreamingContext context)
            : this()
        {
			// The chained parameterless constructor has already pushed and popped its own entry
			// and taken a unique ID; this second push keeps Invalidate silent through the rest of
			// deserialization.
			StartConstructor();
            Deserializing = true;
            // Derived state is read before Controls and Parent are assigned, so Deserialize
            // overrides cannot rely on children or parent being set.
            this.Deserialize(info, context);

            // Replaces the list built by the chained constructor, so the list handlers are wired
            // again on the deserialized list.
            controls = (ObjectList)info.GetValue("Controls", typeof(ObjectList));
			controls.ControlAdded += new Action<SketchObject>(ControlAdded);
            controls.ControlRemoving += new Action<SketchObject>(ControlRemoving);
            controls.ControlRemoved += new Action<SketchObject>(ControlRemoved);
			// Parent is assigned while Deserializing is still true, so Attach subscribes the
			// events but neither adds this object to the parent's list nor asks siblings to
			// re-subscribe.
			Parent = (SketchObject)info.GetValue("Parent", typeof(SketchObject));
                        
			// Assigned a second time: the chained constructor already consumed one counter value,
			// so each deserialized object advances the counter by two and keeps the later ID.
			uniqueID = NextAvailableUniqueID;
            NextAvailableUniqueID++;
            Deserializing = false;
            // Hook for derived types, run after Deserializing is cleared but while InConstructor
            // still holds.
            CleanUpAfterDeserializing();
			EndConstructor();
        }

		internal virtual void CleanUpAfterDeserializing()
		{

		}

		/// <summary>
		/// When objects that are cloned are assigned the delegate of a child which references it's former sketch object, it screws
		/// up the event chain.  This code needs to be called to free up the events and reassign them to existing objects.
		/// </summary>
		internal virtual void FixEvents()
		{
			// Two passes: all children are detached, each subtree fixed depth-first, and only then
			// are they reattached in list order, which also rebuilds their order in the parent's
			// event lists.
			foreach (SketchObject child in Controls)
			{
				child.Detach();
				child.FixEvents();
			}
			foreach (SketchObject child in Controls)
			{
				child.Attach();
			}
		}

		internal virtual void Deserialize(SerializationInfo info, StreamingContext context)
        {

        }

		/// <summary>
		/// Setting null detaches the events and removes this object from the old parent's list;
		/// setting another object detaches from any old parent, removes it from that list, attaches
		/// to the new one and calls OnParentChanged. The field is updated before the list removal
		/// so the ControlRemoved handler, which only acts while sender.Parent is still the old
		/// parent, does not re-enter this setter.
		/// </summary>
		internal SketchObject Parent
        {
            get { return parent; }
            set
            {
                if(value != this.Parent)
                {
                    // In this branch Parent must be non-null, since value is null and differs from
                    // Parent.
                    if (value == null)
                    {
                        this.Detach();
                        SketchObject oldparent = parent;
                        parent = value;
                        oldparent.Controls.Remove(this);
                    }
                    else
                    {
                        //I had to do this
                        //on objects with containers, as
                        //getting the defs created after
                        //objects that reference them.
                        if (Parent != null)
                        {
                            this.Detach();
                        }
						SketchObject oldparent = parent;
                        parent = value;
						if (oldparent != null)
						{
							oldparent.Controls.Remove(this);
						}
                        // Attach adds this object to the new parent's list if missing; the
                        // ControlAdded handler then finds Parent already equal and does nothing.
                        this.Attach();
                        OnParentChanged(oldparent);
                    }
                }
            }
        }
        protected virtual void OnParentChanged(SketchObject oldParent)
        {

        }

        public ObjectList Controls
        {
            get { return  controls; }
        }


        /// <summary>
        /// Returns a snapshot array, so callers can reparent or delete children while iterating it.
        /// </summary>
        public SketchObject[] GetSketchObjects()
        {
            SketchObject[] all = new SketchObject[controls.Count];
            for (int i = 0; i < controls.Count; i++)
            {
                all[i] = controls[i];
            }
            return all;            
        }

        public virtual RectangleF DEBUG_Bounds
        {
            get { return this.Bounds; }
        }

        /// <summary>
        /// Union of the bounds of visible children with non-empty bounds; Empty while deserializing
        /// or hidden. For example, children at (0,0,10,10) and (5,5,10,10) give (0,0,15,15). A
        /// child whose bounds equal RectangleF.Empty exactly is skipped.
        /// </summary>
        virtual internal RectangleF Bounds
        {
            get 
            {
                if (Deserializing) return RectangleF.Empty;
                if (Visible == false) return RectangleF.Empty;
                
                RectangleF rf = RectangleF.Empty;

                foreach (SketchObject obj in controls)
                {
                    if (!obj.Visible)
                    {
                        continue;
                    }
                    RectangleF t = obj.Bounds;
                    if (t != RectangleF.Empty)
                    {
                        if (rf == RectangleF.Empty)
                        {
                            rf = t;
                        }
                        else
                        {
                            rf = RectangleF.Union(rf, t);
                        }
                    }
                }
                return rf;
            }
        }

        [Description("Gets or sets whether or not the object is visible.")]
		public virtual bool Visible
        {
            get
            {
                return _visible;
            }
            // Invalidate only acts while Visible is true, so hiding repaints the old area through
            // the first call and showing repaints the new area through the second.
            set
            {
                if (_visible != value)
                {
                    lock (this)
                    {
                        Invalidate();
                        _visible = value;
                        Invalidate();
                    }
                    Modify(Constants.ModifyConstants.OBJECT_VISIBILITY_CHANGED, true);
                }
            }
        }

		[field: NonSerialized]
		public event ModifiedEventHandler Modified;

		private event DrawEventHandler Draw;
		
		[field: NonSerialized]
		internal event Action<SketchObject> Deleted;

		[field: NonSerialized]
		internal event Action<SketchMenuEventArgs> ContextMenu;

		[field: NonSerialized]
		internal event InvalidateEventHandler Invalidated;

		[field: NonSerialized]
		internal event SelectionChangeEventHandler SelectionChange;

		public virtual void Suspend()
		{
			Deserializing = true;			
		}

		public virtual void Resume()
		{
			Deserializing = false;
			Invalidate();
		}

		/// <summary>
		/// Looked up once through the ancestors and cached; the cached value is kept when Parent
		/// later changes, and null is returned while no ancestor supplies one.
		/// </summary>
		public virtual Sketch ParentSketch
		{
			get
			{
				if (parentSketch != null)
				{
					return parentSketch;
				}
				else
				{
					if (Parent == null)
					{
						return null;
					}
					else
					{
						parentSketch = Parent.ParentSketch;
						return parentSketch;
					}
				}
			}
		}

		[Browsable(false)]
		public virtual bool Selected
		{
			get
			{
				return selected;
			}

			// Selecting is refused if any ancestor is already selected, and selecting deselects
			// all descendants, so a selected object never has a selected ancestor or descendant.
			// Invalidate runs on both sides of the change so the old and new selection drawing are
			// repainted.
			set
			{
				if (selected != value)
				{
					if (value)
					{
						bool parentSelected = false;
						SketchObject obj = this;

						while (obj.Parent != null)
						{
							obj = obj.Parent;
							if (obj.Selected)
							{
								parentSelected = true;
								break;
							}
						}

						if (parentSelected)
						{
							System.Diagnostics.Debug.WriteLine("Item cannot be selected because parent is already selected.");
							return;
						}

						SketchObject[] coll = controls.ToArray();
						foreach (SketchObject child in coll)
							child.DeselectAll();

					}

					this.Invalidate();
					selected = value;
					// Passes the change to this object's SelectionChange listeners; through Attach
					// the parent's OnSelectionChange receives it, and so on up to the root.
					OnSelectionChange(this, value);
					this.Invalidate();
				}
			}
		}


		/// <summary>
		/// Recurses to the root, where it is false unless an ancestor overrides it.
		/// </summary>
		[Category("Misc"), Description("Gets a value indicating if this sketch object is in a smbol.")]
		internal virtual bool InShape
		{
			get
			{
				if(Parent == null) return false;
				return Parent.InShape;
			}
		}

		

		public void Modify(string description)
		{
			OnModified(new SketchModifiedEventArgs(this, description));
		}

		/// <summary>
		/// Same as Modify(string) but flags the event so receivers can skip updating the viewport;
		/// Visible and Delete use it.
		/// </summary>
		internal void Modify(string description, bool SupressUpdatingViewPort)
		{
			SketchModifiedEventArgs sme = new SketchModifiedEventArgs(this, description);
			sme.SupressUpdatingViewPort = SupressUpdatingViewPort;
			OnModified(sme);
		}

		/// <summary>
		/// Raises the parent's BringOthersToFront, so every sibling other than this one moves
		/// itself to the front; with siblings A, B, C and B sent back, A and C each call
		/// BringToFront. Throws NullReferenceException when there is no parent.
		/// </summary>
		public void SendToBack()
		{
			//send to back is actually bring others to front
			Parent.BringOthersToFront(this, new System.EventArgs());
			this.Invalidate();
		}

		internal void SendToBack(object sender, System.EventArgs e)
		{
			SendToBack();
		}

		internal void CopyToClipboard(object sender, System.EventArgs e)
		{
			CopyToClipboard();
		}

		/// <summary>
		/// Allows a sketch object to specify what should be done when
		/// it is copied-to-clipboard.
		/// </summary>
		protected virtual void CopyToClipboard()
		{
			
		}

		/// <summary>
		/// The parent's list handlers are unhooked around the remove and add so the list events do
		/// not clear and reset Parent. Detach followed by Attach moves this object's handlers to
		/// the end of the parent's event lists, so the parent's Draw event reaches it after its
		/// siblings.
		/// </summary>
		public void BringToFront()
		{
			//detach if parent
			Parent.controls.ControlAdded -= new Action<SketchObject>(Parent.ControlAdded);
			Parent.controls.ControlRemoving -= new Action<SketchObject>(Parent.ControlRemoving);
			Parent.controls.ControlRemoved -= new Action<SketchObject>(Parent.ControlRemoved);
			Parent.Controls.Remove(this);
			this.Detach();
			this.Attach();
			Parent.Controls.Add(this);
			Parent.controls.ControlAdded += new Action<SketchObject>(Parent.ControlAdded);
			Parent.controls.ControlRemoving += new Action<SketchObject>(Parent.ControlRemoving);
			Parent.controls.ControlRemoved += new Action<SketchObject>(Parent.ControlRemoved);
			Invalidate();
		}

		/// <summary>
		/// Reports the current Bounds upward; nothing is sent while hidden, deserializing or inside
		/// a constructor bracket.
		/// </summary>
		public virtual void Invalidate()
		{
			if (Visible && !Deserializing && !InConstructor)
			{
				OnInvalidated(this, new InvalidateEventArgs(Bounds));
			}
		}

		internal virtual void Invalidate(RectangleF rc)
		{
			if (Visible && !Deserializing && !InConstructor)
			{
				OnInvalidated(this, new InvalidateEventArgs(rc));
			}
		}

		/// <summary>
		/// Order matters: the area is invalidated and the change reported while still attached,
		/// selection is cleared so ancestor selection counts drop, Deleted is raised, and finally
		/// Parent is set to null, which detaches events and removes this object from the parent's
		/// list.
		/// </summary>
		public virtual void Delete()
		{
			lock (this)
			{
				Invalidate();
				Modify("Item Deleted", true);
				Deselect();
				DeselectAll();
				try
				{
					// A NullReferenceException thrown by a Deleted handler is written to debug
					// output and does not stop the removal.
					OnDeleted(new EventArgs(this.ParentSketch));
				}
				catch (System.NullReferenceException)
				{
					System.Diagnostics.Debug.WriteLine("Bad Null Reference Exception");
				}
                    
				Invalidate();
				Parent = null;
			}
		}

		internal void Delete(object sender, System.EventArgs e)
		{
			Delete();
		}

		public void Select()
		{
			Selected = true;
		}

		public void SelectAll()
		{
			SelectAll(null);
		}

		/// <summary>
		/// The keyword is matched case-insensitively after trimming; null or empty selects all.
		/// Children are copied to an array first because selecting can change the list. With no
		/// children the loop never runs, so even an unknown keyword does not throw.
		/// </summary>
		public void SelectAll(string what)
		{
			what = (what ?? "").ToLower().Trim();

			//pulled from sketchPad--but we need this to work for every sketch object, because when we use our custom
			//events, we will go there and do a selectall, but we want it to work..
			SketchObject[] objects = new SketchObject[this.Controls.Count];
			
			for (int i = 0; i < this.Controls.Count; i++)
			{
				objects[i] = this.Controls[i];
			}

			//select items
			foreach (SketchObject obj in objects)
			{
				switch (what)
				{
					case "":
					case "all":
					case "select all":
					case "everything":
						obj.Select();
						break;

					case "area":
					case "areas":
						if (obj is Area) obj.Select();
						break;

					case "label":
					case "labels":
						if (obj is Label) obj.Select();
						break;

					case "symbol":
					case "symbols":
						// Only containers whose Graphic is a Symbols.Symbol count as symbols.
						if (obj is ContainerControl && ((ContainerControl)obj).Graphic is Symbols.Symbol) obj.Select();
						break;

					case "area labels":
						if (obj is Area)
						{
							((Area)obj).NameLabel.Select();
							((Area)obj).DimensionLabel.Select();
							
						}
						break;
					case "line labels":
						if (obj is Area)
						{
							Area objArea = obj as Area;
							foreach (Line objLine in objArea.Lines)
							{
								objLine.dimensionLabel.Select();
							}
						}
						break;
					// Ends the whole call at the first child, since DeselectAll already covers
					// every descendant.
					case "nothing":
						DeselectAll();
						return; //this guy is special

					default:
						throw new Exception("Invalid parameter to select all.");

				}
			}
		}

		public void Deselect()
		{
			Selected = false;
		}

		[field: NonSerialized]
		internal event Action<SketchObject> AboutToSelect;

		internal virtual void OnAboutToSelect()
		{
			if (AboutToSelect != null)
			{
				AboutToSelect(this);
			}
		}

		/// <summary>
		/// Deselects this object, then each child recursively. If a child's DeselectAll changes the
		/// list, the same index is retried instead of advancing. Any exception is reported through
		/// Errors.UnexpectedError and not rethrown.
		/// </summary>
		public virtual void DeselectAll()
		{
			lock (this)
			{
				try
				{
					Deselect();
					int n = 0;
					while (n < controls.Count)
					{
						//patch function doesn't work if called
						//while collection is being enumerated.
						int cnt = controls.Count;
						SketchObject item = controls[n];
						item.DeselectAll();
						//make sure nothing changed
						if (cnt != controls.Count) continue; //retry the same index
						n++; //ok, increasse count
					}
				}
				catch (Exception ex)
				{
					Errors.UnexpectedError(ex, "Error In DeselectAll of SketchObject");
				}
			}
		}

		/// <summary>
		/// Inclusive rectangle test on Bounds: with bounds (0,0,10,10), the point (10,10) hits and
		/// (10.1,5) does not.
		/// </summary>
		internal virtual bool HitTest(PointF p)
		{
			RectangleF rect = Bounds;
			bool hit = p.X >= rect.Left && p.X <= rect.Right && p.Y >= rect.Top && p.Y <= rect.Bottom;
			return hit;
		}

		internal bool InUndoTransaction
		{
			get
			{
				return _InUndoTransaction;
			}
		}

		/// <summary>
		/// Only the first Begin is honored; a nested Begin keeps the outer description, and one End
		/// closes the transaction however many Begins preceded it. While open, OnModified stays
		/// silent, so several edits produce a single Modified at End.
		/// </summary>
		protected internal void BeginUndoTransaction(string description)
		{
			if (!_InUndoTransaction)
			{
				_InUndoTransaction = true;
				_UndoTransactionDescription = description;
			}
		}

		internal void EndUndoTransaction()
		{
			if (_InUndoTransaction)
			{
				_InUndoTransaction = false;
				Modify(_UndoTransactionDescription);
			}
		}

		public class EventArgs : System.EventArgs
		{
			public Sketch sketch;

			public EventArgs(Sketch sketch)
			{
				this.sketch = sketch;
			}
		}

		public class SketchModifiedEventArgs : System.EventArgs
		{
			public string Description;
			public SketchObject Sender;
			public bool SupressUpdatingViewPort = false;

			public SketchModifiedEventArgs(SketchObject sender, string description)
			{
				this.Sender = sender;
				this.Description = description;
			}
		}

		/// <summary>
		/// Accumulates a bounding box: the first AddPoint sets all four limits and later ones widen
		/// them. AddRect adds two corners, so AddRect(1,2,3,4) on a fresh instance yields minsize
		/// (1,2,3,4). Setting minsize writes the limits without marking them set, so the next
		/// AddPoint replaces all four.
		/// </summary>
		internal class SketchStatsEventArgs : System.EventArgs
		{
			private bool lHasBeenSet = false;
			public System.Drawing.RectangleF minsize
			{
				get
				{
					return new RectangleF(minx, miny, maxx - minx, maxy - miny);
				}
				set
				{
					minx = value.X;
					maxx = value.X + value.Width;
					miny = value.Y;
					maxy = value.Y + value.Height;
				}
			}
			public float minx = 0.0F;
			public float miny = 0.0F;
			public float maxx = 0.0F;
			public float maxy = 0.0F;

			public void AddPoint(float x, float y)
			{
				if (minx > x || lHasBeenSet == false)
				{
					minx = x;
				}
				if (miny > y || lHasBeenSet == false)
				{
					miny = y;
				}
				if (maxx < x || lHasBeenSet == false)
				{
					maxx = x;
				}
				if (maxy < y || lHasBeenSet == false)
				{
					maxy = y;
				}
				if (lHasBeenSet == false)
					lHasBeenSet = true;
			}
			public void AddRect(System.Drawing.RectangleF rect)
			{
				AddPoint(rect.X, rect.Y);
				AddPoint(rect.Right, rect.Bottom);
			}

		}

		internal class SketchCopyEventArgs : EventArgs
		{
			public SketchCopyEventArgs(Sketch sketch)
                : base(sketch)
			{
			}
		}

		internal class SketchDrawEventArgs : EventArgs
		{
			public System.Drawing.Graphics Graphics;
			public int Pulse;
			public bool Printing = false;
			public float Scale = 0.0F;
			public DebugSettings Debug = new DebugSettings();
			public System.Drawing.Drawing2D.GraphicsPath Path = new GraphicsPath();

			public SketchDrawEventArgs(Sketch sketch, System.Drawing.Graphics g, float scale) : base(sketch)
			{
				this.Graphics = g;
				this.Pulse = 0;
				this.Scale = scale;
			}

			public SketchDrawEventArgs(Sketch sketch, System.Drawing.Graphics g, 
				float scale, DebugSettings dbg)
				: this(sketch, g, scale)
			{
				this.Debug = dbg;
			}
		}

		internal class SketchMenuEventArgs : EventArgs
		{
			public PriveNex.SketchPad SketchPad;
			public System.Drawing.PointF Location;
			public System.Windows.Forms.ContextMenuStrip ContextMenu;

			public SketchMenuEventArgs(SketchPad sketchPad, Sketch sketch, System.Drawing.PointF location, 
				ContextMenuStrip contextMenu) :
				this(sketch, location, contextMenu)
			{
				this.SketchPad = sketchPad;
			}

			public SketchMenuEventArgs(Sketch sketch, System.Drawing.PointF location, ContextMenuStrip contextMenu)
                : base(sketch)
			{
				this.ContextMenu = contextMenu;
				this.Location = location;
			}
		}

		internal class DebugSettings
		{
			public bool Bounds = false;
			public bool InvalidatedRegion = false;
		}

		internal class SketchMouseEventArgs : EventArgs
		{
			//tool used
			private PriveNex.Tools.Tool tool;
			public PriveNex.Tools.Tool Tool
			{
				get { return tool; }
			} 
			//modifiers
			public Keys Modifiers = Keys.None;
			//flags
			public bool MouseDown = false;
			//cursor
			public Cursor MouseCursor;

			public SketchMouseEventArgs(Sketch sketch, PriveNex.Tools.Tool tool) : base(sketch)			
			{
				this.tool = tool;
			}

			public SketchMouseEventArgs(PriveNex.Tools.Tool tool, Sketch sketch,
				bool mouseDown, Cursor mouseCursor, System.Windows.Forms.Keys modifiers) : this(tool, sketch, mouseDown, mouseCursor)
			{
				this.Modifiers = modifiers;
			}

            public SketchMouseEventArgs(PriveNex.Tools.Tool tool, Sketch sketch,
				bool mouseDown, Cursor mouseCursor) : base(sketch)
			{
				this.tool = tool;
				this.MouseDown = mouseDown;
				MouseCursor = mouseCursor;
			}
		}

		internal class InvalidateEventArgs : System.EventArgs
		{
			public RectangleF InvalidRect;

			public InvalidateEventArgs(RectangleF invalidRect)
			{
				this.InvalidRect = invalidRect;
			}
		}

		internal void DeletedHandler(SketchObject sender, SketchObject.EventArgs e)
		{
			OnDeleted(e);
		}

		/// <summary>
		/// Draws when this object is selected, has selected descendants, or is visible and its
		/// Bounds meet the clip rectangle; a selected object is drawn even when hidden or outside
		/// the clip.
		/// </summary>
		internal void DrawHandler(SketchObject sender, SketchDrawEventArgs e)
		{
			if (Deserializing == true) return;

			if (Selected ||
				nNumberOfSelections > 0 ||
				(Visible && e.Graphics.ClipBounds.IntersectsWith(this.Bounds)))
			{
				OnDraw(e);
			}
		}

		internal delegate void MenuEventHandler(SketchObject sender, SketchMenuEventArgs e);

		internal void ModifiedHandler(SketchObject sender, SketchObject.SketchModifiedEventArgs e)
		{
			OnModified(e);
		}

		internal delegate void InvalidateEventHandler(SketchObject sender, InvalidateEventArgs e);
		internal delegate void DrawEventHandler(SketchObject sender, SketchDrawEventArgs e);
		internal delegate void MouseEventHandler(SketchObject sender, SketchMouseEventArgs e);
		internal delegate void StdEventHandler(SketchObject sender, SketchObject.EventArgs e);

		internal delegate void SelectionChangeEventHandler(SketchObject sender, bool selected);

		public delegate void ModifiedEventHandler(SketchObject sender, SketchModifiedEventArgs e);
		internal delegate void StatsEventHandler(SketchObject sender, SketchStatsEventArgs e);

		internal delegate void CopyFinalizeEventHandler(SketchObject sender, SketchCopyEventArgs e);
		internal delegate void HitTestEventHandler(SketchObject sender, PointF p, ref bool hit);
		internal delegate void OverItemsQuery(PointF p, ref bool proceed, OverItemResponse response);
		internal delegate void SendOtherToBackEventHandler(SketchObject sender, System.EventArgs e);

		internal interface IStretchable
		{
			System.Drawing.Size Size { get; set; }
			PointF Location { get; set; }
		}

		/// <summary>
		/// Wires this object to Parent both ways: it subscribes to the parent's broadcast events
		/// and routes its own Invalidated, Modified and SelectionChange into the parent's handlers.
		/// Parent must be set. Outside deserialization it also makes sure the parent lists it and
		/// asks siblings to re-subscribe, which places this object's ListItemsQuery and
		/// BubbleOthersToTop handlers ahead of theirs.
		/// </summary>
		private void Attach()
		{
			Parent.RectangularSelection += new Action<RectangleF>(OnRectangularSelection);
			Parent.ContextMenu += new Action<SketchMenuEventArgs>(OnContextMenu);
			Parent.Draw += new DrawEventHandler(DrawHandler);
			Parent.BubbleOthersToTop += new Action<SketchObject>(parent_BubbleOthersToTop);
			Parent.OverSelectedItemQry += 
				new HitTestEventHandler(onOverSelectedItemQry);
			Parent.BringOthersToFront +=
				new SendOtherToBackEventHandler(this.Parent_BringOthersToFront);
			
			Parent.CopyFinalize +=
				new CopyFinalizeEventHandler(OnCopyFinalize);
			Parent.ListItemsQuery +=
				new OverItemsQuery(OnListItemsQuery);

			//combo
			Invalidated += new InvalidateEventHandler(Parent.OnInvalidated);
			Modified += new ModifiedEventHandler(Parent.ModifiedHandler);			
			SelectionChange += new SelectionChangeEventHandler(Parent.OnSelectionChange);

			if (!Deserializing)
			{
				if (!Parent.Controls.Contains(this))
				{
					Parent.Controls.Add(this);
				}
                //hit test item may have changed!!
				parent.PerformBubbleOthersToTop(this);
			}            
		}

		private void PerformBubbleOthersToTop(SketchObject obj)
		{
			if (this.BubbleOthersToTop != null)
			{
				this.BubbleOthersToTop(obj);
			}
		}

		/// <summary>
		/// Removes the same subscriptions Attach added; does nothing without a parent.
		/// </summary>
		private void Detach()
		{
			if (Parent != null)
			{
				Parent.RectangularSelection -= new Action<RectangleF>(OnRectangularSelection);
				Parent.ContextMenu -= new Action<SketchMenuEventArgs>(OnContextMenu);
				Parent.BubbleOthersToTop -= new Action<SketchObject>(parent_BubbleOthersToTop);
				
				Parent.Draw -= new DrawEventHandler(DrawHandler);
				Parent.OverSelectedItemQry -=
					new HitTestEventHandler(onOverSelectedItemQry);
				Parent.BringOthersToFront -=
					new SendOtherToBackEventHandler(this.Parent_BringOthersToFront);
				Parent.CopyFinalize -=
					new CopyFinalizeEventHandler(OnCopyFinalize);
				Parent.ListItemsQuery -=
					new OverItemsQuery(OnListItemsQuery);
				Invalidated -= new InvalidateEventHandler(Parent.OnInvalidated);
				Modified -= new ModifiedEventHandler(Parent.ModifiedHandler);
				SelectionChange -= new SelectionChangeEventHandler(Parent.OnSelectionChange);
			}                       
		}


		[field: NonSerialized]
		private event CopyFinalizeEventHandler CopyFinalize;

		/// <summary>
		/// If the objct being passed in is not selected, and there are no item that are selected,
		/// it is a buried tool, delete the object.  Otherwise, if the object is not selected, it has been
		/// specifically listemed to cut, copy, etc.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal virtual void OnCopyFinalize(SketchObject sender, SketchCopyEventArgs e)
		{
			// Objects with neither selection nor selected descendants delete themselves; a
			// selected object keeps itself and its subtree; an unselected object with selected
			// descendants passes the event on to its children.
			if (!Selected && nNumberOfSelections == 0)
			{
				Delete();
			}
			else
			{
				if (!Selected)
				{
					if (CopyFinalize != null)
					{
						CopyFinalize(this, e);
					}
				}
			}
		}

		/// <summary>
		/// This event allows children to get the most updtoe
		/// information from the mousedown query, used when
		/// determing what items are under the mouse.
		/// </summary>
		[field: NonSerialized]
		internal event HitTestEventHandler OverSelectedItemQry;

		internal event SendOtherToBackEventHandler BringOthersToFront;

		/// <summary>
		/// hit is only ever set to true: it becomes true when this object is selected and under p,
		/// and stays so as the query passes to every child.
		/// </summary>
		internal virtual void onOverSelectedItemQry(SketchObject sender,
			PointF p, ref bool hit)
		{
			if (Selected && this.HitTest(p))
			{
				hit = true;
			}
			if(OverSelectedItemQry != null)
			{
				OverSelectedItemQry(this, p, ref hit);
			}
		}

		internal void ListItems(PointF p, OverItemResponse response)
		{
			bool proceed = true;
			OnListItemsQuery(p, ref proceed, response);
		}

        public delegate void OverItemResponse(SketchObject sender, PointF p, ref bool proceed);
		[field: NonSerialized]
		internal event OverItemsQuery ListItemsQuery;
		/// <summary>
		/// Outside Bounds nothing happens. Children answer first, then this object if proceed is
		/// still true and it is visible and hit, so nested items are reported before their
		/// containers; a response setting proceed to false stops later reports.
		/// </summary>
		internal virtual void OnListItemsQuery(PointF p, ref bool proceed,
			OverItemResponse response)
		{
			if (!PriveNex.Math.PointIsInRectangle(p, this.Bounds))
				return;
			//always send up
			if (ListItemsQuery != null)
			{
				ListItemsQuery(p, ref proceed, response);
			}
            //show 
            if (proceed == true)
            {
                if (Visible == true)
                {
                    if (HitTest(p))
                    {
                        response(this, p, ref proceed);
                    }
                }
            }
        }

        /// <summary>
        /// Gets text used to populate the explore list.  Derived classes can override for more control.
        /// </summary>
        internal virtual string ExploreText
        {
            get
            {
                return this.ToString();
            }
        }

		[field: NonSerialized]
		protected event Action<RectangleF> RectangularSelection;
		/// <summary>
		/// An object lying fully inside the rectangle, and not exactly equal to it, is selected;
		/// one only partly covered passes the rectangle on to its children. For example, a
		/// rectangle (0,0,100,100) selects an object at (10,10,20,20) but only forwards to the
		/// children of one at (90,90,20,20).
		/// </summary>
		protected virtual void OnRectangularSelection(RectangleF rect)
		{
			if (Visible && rect.Contains(this.Bounds) && rect != this.Bounds)
			{
				Select();
			}
			else if (rect.IntersectsWith(this.Bounds))
			{
				if (RectangularSelection != null)
				{
					RectangularSelection(rect);
				}
			}
		}

		[field: NonSerialized]
		protected event Action<PointF> StartMove;
		public virtual void OnStartMove(PointF p)
		{
			if (StartMove != null)
			{
				StartMove(p);
			}
		}

		[field: NonSerialized]
		protected internal event Action<PointF> MovedBy;
		/// <summary>
		/// A zero offset is ignored; otherwise MoveBy runs on this object before the MovedBy
		/// listeners.
		/// </summary>
		public virtual void OnMovedBy(PointF p)
		{
			if (p.IsEmpty) return;
			MoveBy(p);
			if (MovedBy != null)
			{               
				MovedBy(p);                
			}            
		}

		public virtual void MoveBy(PointF p)
		{
		}

		[field: NonSerialized]
		protected internal event Selection.EndMoveEvent EndMove;
		public virtual void OnEndMove()
		{
			if (EndMove != null)
			{
				EndMove();
			}
		}

        /// <summary>
        /// Writes the app name, assembly version, children without temp objects, parent and
        /// selection, then lets derived types add entries through Serialize. The keys Controls and
        /// Parent are read back by the deserializing constructor.
        /// </summary>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]        
		public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			info.AddValue("APP", "PriveNex");
			info.AddValue("APPVERSION", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            info.AddValue("Controls", this.Controls.CloneAndRemoveTemp(), typeof(ObjectList));
            info.AddValue("Parent", this.Parent, typeof(SketchObject));
			info.AddValue("Selected", Selected);
            Serialize(info, context);            
        }

        internal virtual void Serialize(SerializationInfo info, StreamingContext context)
        {
            
        }
		#region onEvents

		/// <summary>
		/// Counts only changes reported by descendants, not by this object; the original sender is
		/// forwarded so each ancestor counts it once. For example, selecting a grandchild raises
		/// each ancestor's count to 1 and deselecting it returns them to 0. Ignored entirely while
		/// deserializing.
		/// </summary>
		internal virtual void OnSelectionChange(SketchObject sender, bool selected)
		{
			if (!Deserializing)
			{
				if (sender != this) //dont increment this, this is here to make initializer work in Symbols.MakeSymbol
				{
					if (selected)
					{
						nNumberOfSelections++;
					}
					else
					{
						nNumberOfSelections--;
					}
				}

				if (SelectionChange != null)
				{
					SelectionChange(sender, selected);
				}
			}
		}

		/// <summary>
		/// Bubbles upward because each child's Modified is wired to its parent's ModifiedHandler,
		/// and the args keep the original Sender. Muted while deserializing or inside this object's
		/// undo transaction.
		/// </summary>
		internal virtual void OnModified(SketchModifiedEventArgs e)
		{
			if (Modified != null && Deserializing == false && _InUndoTransaction == false)
			{
				Modified(this, e);
			}
		}

		internal virtual void OnDeleted(EventArgs e)
		{
			if (Deleted != null)
			{
				Deleted(this);
			}
		}

		/// <summary>
		/// With bounds debugging on, outlines Bounds in red unless the owning sketch is a
		/// Symbols.Symbol, then raises Draw so each attached child runs DrawHandler in subscription
		/// order.
		/// </summary>
		internal virtual void OnDraw(SketchObject.SketchDrawEventArgs e)
		{
			if (e.Debug.Bounds || ApplicationSettings.DebugDrawBounds)
			{
				if (!(this.ParentSketch is Symbols.Symbol))
				{
					Pen pen = new Pen(Color.Red);
					pen.Width = 0.1f;
					e.Graphics.DrawRectangle(pen, this.Bounds.X,
						this.Bounds.Y, this.Bounds.Width, this.Bounds.Height);
				}
			}

			if (Draw != null)
			{
				Draw(this, e);
			}
		}

		/// <summary>
		/// Empty rectangles are dropped; others go to this object's Invalidated listeners, which
		/// are the parent's OnInvalidated, so the repaint request rises to the root with the sender
		/// replaced at each level.
		/// </summary>
		internal virtual void OnInvalidated(SketchObject sender, InvalidateEventArgs e)
		{
			if (Visible && !Deserializing)
			{
				if (e.InvalidRect != RectangleF.Empty)
				{
					if (Invalidated != null)
					{
						Invalidated(this, e);
					}
				}
			}
		}

		internal virtual void OnContextMenu(SketchMenuEventArgs e)
		{
			if (ContextMenu != null)
			{
				ContextMenu(e);
			}
		}

		private void Parent_BringOthersToFront(SketchObject sender, System.EventArgs e)
		{
			if (this != sender)
			{
				BringToFront();
			}
		}

		private event Action<SketchObject> BubbleOthersToTop;
		/// <summary>
		/// Run by every child when a sibling attaches: each one other than the new sibling removes
		/// and re-adds its BubbleOthersToTop and ListItemsQuery handlers, moving them behind the
		/// new sibling's.
		/// </summary>
		private void parent_BubbleOthersToTop(SketchObject sender)
		{
			if (sender != this)
			{
				//subscribe to parent's hit tests
				parent.BubbleOthersToTop -= new Action<SketchObject>(parent_BubbleOthersToTop);
				parent.BubbleOthersToTop += new Action<SketchObject>(parent_BubbleOthersToTop);
				Parent.ListItemsQuery -= new OverItemsQuery(OnListItemsQuery);
				Parent.ListItemsQuery += new OverItemsQuery(OnListItemsQuery);
			}
		}

		/// <summary>
		/// Keeps Parent consistent when a child is put straight into Controls; the check prevents
		/// re-entry when the Parent setter itself added it.
		/// </summary>
		internal virtual void ControlAdded(SketchObject sender)
		{
			if (sender.Parent != this)
			{
				sender.Parent = this;
			}
		}

		/// <summary>
		/// Clears Parent when a child is removed straight from Controls; the Parent setter updates
		/// the field before removing, so this check skips that path.
		/// </summary>
		internal virtual void ControlRemoved(SketchObject sender)
		{
			if (sender.Parent == this)
			{
				sender.Parent = null;
			}
		}

		internal virtual void ControlRemoving(SketchObject sender)
		{
			//nothing to do here
		}
		#endregion

		/// <summary>
		/// Gets a value indicating if this SketchObject is empty.
		/// An empty object has no children. An empty object
		/// should be removed from the picture.
		/// </summary>
		[Browsable(false)]
		public bool IsEmpty
		{
			get
			{
				return controls.Count == 0;
			}
		}

		/// <summary>
		/// Defaults to 1 when no sketch is reachable.
		/// </summary>
		internal float GetMagnification()
		{
			float magnification = 1.0f;
			if (this.ParentSketch != null)
			{
				magnification = this.ParentSketch.GetSketchPadMagnification();
			}
			return magnification;
		}


		#region Serialization
		/// <summary>
		/// Case-insensitive name match over every entry; the scan does not stop at the first match.
		/// </summary>
		internal static bool SerializationHasValue(SerializationInfo info, string name)
		{
			bool found = false;
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (enumerator.Name.ToLower() == name.ToLower())
				{
					found = true;
				}                
			}
			return found;
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Appends the unique ID, for example "PriveNex.Stretcher (7)".
		/// </summary>
		public override string ToString()
		{
            return base.ToString()+" ("+UniqueID.ToString()+")";
		}
		#endregion

        /// <summary>
        /// This property allows a sketch to become unlinked in a sketch.
        /// So if you do sketch x.controls.remove(y), it will also remove y.TempObjects[0] as well.
        /// This prevents the top objects from getting deleted when graphics cut to clipboard, etc.
        /// 
        /// Note - this is NOT the same as the Temp Objects.. temp objects help make object u temporarily.
        /// this allows you to not kill top level.
        /// </summary>
        internal bool IsTempObject { get; set; }
	}


}
