/*
 * Holds the lines of an area and makes deep copies of a set of lines, first cloning each line and
 * then rebuilding the joins between the clones. CopyLines and the copy constructor both make two
 * passes over the source. The first pass creates the copies in source order. The second pass takes
 * each join whose partner line is also in the source and joins the copies that sit at the same
 * positions. Joins to lines outside the source are not carried over.
 */
namespace PriveNex
{
         using System;
        using ObjC = System.Runtime.InteropServices.ComVisibleAttribute;
        using System.Runtime.Serialization;
        using System.Windows.Forms;
        using System.Drawing;
        
	
		#region LineList
		/// <summary>
		/// Class representing a list of lines
		/// </summary>
		[Serializable]
		public sealed class LineList : AutomatedList<Line>, ISerializable
		{
			
                        
			#region Methods
			/// <summary>
			/// Returns a line at the specified index
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public Line GetLine(int index)
			{
				// Casts the entry at this position of the inner list to Line; no range check is
				// made here.
				return (Line)InnerList[index];
			}
			
			#endregion
			
			#region Constructor
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="info"></param>
			/// <param name="context"></param>
			public LineList(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
			}
			
			#region Helper Methods
			/// <summary>
			/// Copies every line of Source into Destination's controls, then rejoins the copies.
			/// The index lookups rely on Destination.Lines[i] being the copy of Source.Lines[i], so
			/// Destination must start without lines and must list added controls in the order they
			/// were added.
			/// </summary>
			internal static void CopyLines(Area Source, Area Destination)
			{
				
				
				foreach (var line in Source.Lines)
				{
					Destination.Controls.Add(new Line(Destination, line));
				}
								
				//connect points!
				foreach (var line in Source.Lines)
				{
					
					#region start point
					if (line.Start.ConnectedPoint != null)
				    {
				        // IndexOf gives -1 for a partner line outside Source; it has no copy, so
				        // that join is dropped.
				        if (Source.Lines.IndexOf((Line)line.Start.ConnectedPoint.Parent) != -1)
				        {
                            Destination.Lines[Source.Lines.IndexOf(line)].Suspend();
                            Destination.Lines[Source.Lines.IndexOf((Line)line.Start.ConnectedPoint.Parent)].Suspend();
                            // Both copies are suspended around the assignment. A copied start
                            // point is always joined to the End of the partner's copy.
                            Destination.Lines[Source.Lines.IndexOf(line)].Start.ConnectedPoint = Destination.Lines[Source.Lines.IndexOf((Line)line.Start.ConnectedPoint.Parent)].End;
                            Destination.Lines[Source.Lines.IndexOf(line)].Resume();
                            Destination.Lines[Source.Lines.IndexOf((Line)line.Start.ConnectedPoint.Parent)].Resume();
				        }
				    }
					#endregion
					
					#region End Point
					if (line.End.ConnectedPoint != null)
				    {
				        if (Source.Lines.IndexOf((Line)line.End.ConnectedPoint.Parent) != -1)
				        {
                            // The ConnectedPoint setter also links the partner back, so the second
                            // visit of a pair finds the link already made. For example, with
                            // A.Start joined to B.End, A's pass links both copies; B's end pass
                            // then sets a value already held, and the setter ignores it.
                            Destination.Lines[Source.Lines.IndexOf(line)].Suspend();
                            Destination.Lines[Source.Lines.IndexOf((Line)line.End.ConnectedPoint.Parent)].Suspend();
                            // The mirror case: a copied end point is joined to the Start of the
                            // partner's copy.
                            Destination.Lines[Source.Lines.IndexOf(line)].End.ConnectedPoint = Destination.Lines[Source.Lines.IndexOf((Line)line.End.ConnectedPoint.Parent)].Start;
                            Destination.Lines[Source.Lines.IndexOf(line)].Resume();
                            Destination.Lines[Source.Lines.IndexOf((Line)line.End.ConnectedPoint.Parent)].Resume();
				        }
				    }
					#endregion
				
				}
				
			}
			#endregion
			
			#region Copy Constructor
			/// <summary>
			/// Copy constructor
			/// </summary>
			/// <param name="area"></param>
			/// <param name="SourceLineList"></param>
			public LineList(Area area, LineList SourceLineList)
			{
				
				
				// Each copy goes into this list as well as the area's controls, in the order of
				// SourceLineList, so the linking below finds it through this list's indexer.
				foreach (var line in SourceLineList)
				{
					Line copy = new Line(area, line);
					Add(copy);
					area.Controls.Add(copy);
				}
								
				//connect points!
				foreach (var line in SourceLineList)
				{
					
					#region start point
					if (line.Start.ConnectedPoint != null)
				    {
				        // Partner lines not in SourceLineList have no copy in this list, so those
				        // joins are skipped.
				        if (SourceLineList.IndexOf((Line)line.Start.ConnectedPoint.Parent) != -1)
				        {
                            this[SourceLineList.IndexOf(line)].Suspend();
                            this[SourceLineList.IndexOf((Line)line.Start.ConnectedPoint.Parent)].Suspend();
                            // As in CopyLines, the copy's start is joined to the End of the
                            // partner's copy, found at the same position in this list.
                            this[SourceLineList.IndexOf(line)].Start.ConnectedPoint = this[SourceLineList.IndexOf((Line)line.Start.ConnectedPoint.Parent)].End;
                            this[SourceLineList.IndexOf(line)].Resume();
                            this[SourceLineList.IndexOf((Line)line.Start.ConnectedPoint.Parent)].Resume();
				        }
				    }
					#endregion
					
					#region End Point
					if (line.End.ConnectedPoint != null)
				    {
				        if (SourceLineList.IndexOf((Line)line.End.ConnectedPoint.Parent) != -1)
				        {
                            
                            this[SourceLineList.IndexOf(line)].Suspend();
                            this[SourceLineList.IndexOf((Line)line.End.ConnectedPoint.Parent)].Suspend();
                            this[SourceLineList.IndexOf(line)].End.ConnectedPoint = this[SourceLineList.IndexOf((Line)line.End.ConnectedPoint.Parent)].Start;
                            this[SourceLineList.IndexOf(line)].Resume();
                            this[SourceLineList.IndexOf((Line)line.End.ConnectedPoint.Parent)].Resume();
				        }
				    }
					#endregion
				
				}
				
			}
			
			#endregion
			
			/// <summary>
			/// Constructor
			/// </summary>
			public LineList ()
			{
			}
			#endregion
		}
		#endregion
}
