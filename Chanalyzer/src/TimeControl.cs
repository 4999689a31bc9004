/*
 * Holds the time bounds of a recording (file tail to head) and of the viewed window (view tail to
 * head). While timeSpanLocked is set, the view span is a stored value of at least five seconds;
 * otherwise it is computed from the view bounds.
 */
using System;

namespace Chanalyzer
{
	public class TimeControl
	{
		public TimeControl()
		{
		}

		#region fileTailTime
		private DateTime _fileTailTime;
		public DateTime fileTailTime
		{
			get { return _fileTailTime; }
			set { _fileTailTime = value; }
		}
		#endregion
		#region fileHeadTime
		private DateTime _fileHeadTime;
		public DateTime fileHeadTime
		{
			get { return _fileHeadTime; }
			set { _fileHeadTime = value; }
		}
		#endregion
		#region viewTailTime
		private DateTime _viewTailTime;
		public DateTime viewTailTime
		{
			get { return _viewTailTime; }
			set { _viewTailTime = value; }
		}
		#endregion
		#region viewHeadTime
		private DateTime _viewHeadTime;
		public DateTime viewHeadTime
		{
			get { return _viewHeadTime; }
			set { _viewHeadTime = value; }
		}
		#endregion
		#region _timeSpanLocked
		private bool _timeSpanLocked;
		public bool timeSpanLocked
		{
			get { return _timeSpanLocked; }
			set 
			{ 
				if (_timeSpanLocked != value)
				{
					_timeSpanLocked = value;
					// Locking stores the current view width, raised to MIN_VIEW_TIME_SPAN by the
					// setter, so a 2-second view stores 5 seconds; unlocking moves the view tail
					// to the head minus the stored span.
					if (_timeSpanLocked)
						viewTimeSpan = viewHeadTime - viewTailTime;
					else
					{
						try
						{
							// If the result would fall before DateTime.MinValue the subtraction
							// throws, and the tail keeps its old value.
							viewTailTime = viewHeadTime - _viewTimeSpan;
						}
						catch (ArgumentOutOfRangeException) { }
					}
				}
			}
		}
		#endregion
		#region viewTimeSpan
		private TimeSpan _viewTimeSpan;
		public TimeSpan viewTimeSpan
		{
			get
			{
				if (_timeSpanLocked)
					return _viewTimeSpan;
				else
					return _viewHeadTime - _viewTailTime;
			}
			set
			{
				if (value < MIN_VIEW_TIME_SPAN)
					_viewTimeSpan = MIN_VIEW_TIME_SPAN;
				else
					_viewTimeSpan = value;
			}
		}
		#endregion

		public TimeSpan fileTimeSpan
		{
			get { return _fileHeadTime - _fileTailTime;}
		}

		public TimeSpan elapsedViewTimeSpan
		{
			// How far the view's head lies past the start of the file.
			get { return _viewHeadTime - _fileTailTime; }
		}

		internal static TimeSpan MIN_VIEW_TIME_SPAN = TimeSpan.FromSeconds(5);
	}
}
