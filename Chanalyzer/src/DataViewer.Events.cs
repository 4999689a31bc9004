/*
 * Keeps the labels, playback trackbar, marker grid, inspector readouts and notes panel in step
 * with the data model held in _data, and handles the sidebar's save, preset and network-scan
 * actions. Time-change callbacks can arrive off the UI thread, so they re-enter themselves through
 * Invoke before touching controls. They then push file and view times into the trackbar, refresh
 * the footer and info labels, flag which notes fall inside the view window, and recompute marker
 * and inspector values. Resize handlers derive pixel scales and frequency label spacing from the
 * panel width, and split heights from stored ratios. A background thread scans networks until a
 * reset event is signalled, and saving copies a time range of the current file through
 * RecordingExporter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using Chanalyzer.Properties;
using System.IO;
using DevComponents.DotNetBar;
using RalnoVan.WiSpy;
using System.Net.Mail;
using System.ComponentModel;

namespace Chanalyzer
{
    /// <summary>
    /// Main user interface control that interprets and displays WiSPy data from a .wsr file
    /// </summary>
    public partial class DataViewer : UserControl, IConfigurationView
    {
        #region Public Methods

        /// <summary>
        /// Saves the selected time range of the wsr file as a new .wsr recording.
        /// </summary>
        /// <param name="saveEntireTimeFrame">If true, the entire recording is saved; otherwise only the selected time frame is saved.</param>
        /// <returns>True if the dialog was closed with an acceptable option; false if the save operation was cancelled.</returns>
        public bool SaveRecording(bool saveEntireTimeFrame)
        {
            DateTime tailTime;
            DateTime headTime;
            string savePath = string.Empty;
            // Whole-file saves reuse _recordingFullName whenever it differs from string.Empty, so
            // a second whole-file save writes to the same path without showing a dialog.
            if (saveEntireTimeFrame && _recordingFullName != string.Empty)
            {
                savePath = _recordingFullName;
            }
            else
            {
                // The dialog opens in the last used recordings folder with a blank name.
                // Cancelling returns false before the cursor changes or any export starts.
                saveFileDialog.InitialDirectory = Settings.Default.RecordingsFolder;
                saveFileDialog.FileName = string.Empty;
                if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return false;
                }
                // Stores the chosen folder so the next dialog opens there.
                Settings.Default.RecordingsFolder = Path.GetDirectoryName(saveFileDialog.FileName);

                savePath = saveFileDialog.FileName;

                // Only whole-file saves remember the chosen path. A selection-only save asks for a
                // path every time.
                if (saveEntireTimeFrame)
                {
                    _recordingFullName = saveFileDialog.FileName;
                }
            }

            // The wait cursor covers only the export. The finally block restores the default
            // cursor even if the exporter throws. The exception still reaches the caller, so true
            // is returned only after a completed export.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Tail is the earlier edge and head the later one. A whole-file save spans
                // FileStartTime to FileEndTime; otherwise only the current view window is copied.
                // The exporter reads from _data.FileName and also receives Notes.
                if (saveEntireTimeFrame)
                {
                    tailTime = _data.FileStartTime;
                    headTime = _data.FileEndTime;
                }
                else
                {
                    tailTime = _data.ViewTailTime;
                    headTime = _data.ViewHeadTime;
                }
                RecordingExporter exporter = new RecordingExporter(_data.FileName, savePath, tailTime, headTime, Notes);
                exporter.SaveRecording();
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return true;
        }

        #endregion

        #region UserInterface Events

        /// <summary>
        /// Off the UI thread, the method calls itself through the synchronous Invoke with the same
        /// TimeControl and then returns, so the body runs once and only on the UI thread.
        /// </summary>
        private void OnFileTimesChanged(TimeControl timeControl)
        {
            if (this.InvokeRequired)
            {
                TimeChangedHandler d = OnFileTimesChanged;
                this.Invoke(d, new object[] { timeControl });
                return;
            }

            // The trackbar bounds are set before UpdatePositions so positions are computed against
            // the new file range.
            playbackTrackBar.FileStartTime = timeControl.fileTailTime;
            playbackTrackBar.FileEndTime = timeControl.fileHeadTime;
            playbackTrackBar.UpdatePositions();
            // In duration mode the start label is ReadableTimeSpan(0), which is "0:00", and the
            // end label shows the trackbar span. For example, a span of 1 h 5 min 3 s is shown as
            // "1:05:03".
            if (Settings.Default.DisplayTimeAsDuration)
            {
                footerStartTimeLabel.Text = ReadableTimeSpan(TimeSpan.Zero);
                footerEndTimeLabel.Text = ReadableTimeSpan(playbackTrackBar.Span);
            }
            else
            {
                // In clock mode the start label shows both date and time, while the end label
                // shows only the time of PlayBarEndTime.
                footerStartTimeLabel.Text = timeControl.fileTailTime.ToShortDateString() + ", " + timeControl.fileTailTime.ToLongTimeString();
                footerEndTimeLabel.Text = playbackTrackBar.PlayBarEndTime.ToLongTimeString();
            }
            // The recording summary is rebuilt on every file-time change, so its end time and
            // length follow growing data.
            UpdateRecordingInfo();
        }

        /// <summary>
        /// Fills the recording panel with the name, size, start, end and length of the file in view.
        /// </summary>
        private void UpdateRecordingInfo()
        {
            // Size is FileSize over 1024 with a KB suffix. Start and End show both date and time,
            // and Length uses the same truncated format as the footer labels.
            recordingInfoLabel.Text = "Name: " + Path.GetFileName(_data.FileName) + "\n" +
                "Size: " + (_data.FileSize / 1024) + " KB\n" +
                "Start: " + _data.FileStartTime.ToShortDateString() + ", " + _data.FileStartTime.ToLongTimeString() + "\n" +
                "End: " + _data.FileEndTime.ToShortDateString() + ", " + _data.FileEndTime.ToLongTimeString() + "\n" +
                "Length: " + ReadableTimeSpan(_data.TotalTime);
        }

        /// <summary>
        /// Marshals to the UI thread the same way as OnFileTimesChanged before any control is
        /// touched.
        /// </summary>
        private void OnViewTimesChanged(TimeControl timeControl)
        {
            if (this.InvokeRequired)
            {
                TimeChangedHandler d = OnViewTimesChanged;
                this.Invoke(d, new object[] { timeControl });
                return;
            }

            try
            {
                // The timestamp label shows elapsed view time in duration mode and the clock time
                // of the view head otherwise. timeFrameLabel always shows the width of the view
                // window.
                if (Settings.Default.DisplayTimeAsDuration)
                {
                    timeStampLabel.Text = ReadableTimeSpan(timeControl.elapsedViewTimeSpan);
                }
                else
                {
                    timeStampLabel.Text = timeControl.viewHeadTime.ToLongTimeString();
                }

                timeFrameLabel.Text = ReadableTimeSpan(timeControl.viewTimeSpan);

                playbackTrackBar.PlayHeadTime = timeControl.viewHeadTime;
                playbackTrackBar.PlayTailTime = timeControl.viewTailTime;

                // For data whose Type is not Recording, the file-time handler also runs and
                // refreshes the trackbar range, footer and info labels. That handler calls
                // UpdatePositions itself, so only the Recording branch needs to call it directly.
                if (_data.Type != RalnoVan.Core.IO.FileType.Recording)
                {
                    OnFileTimesChanged(timeControl);
                }
                else
                {
                    playbackTrackBar.UpdatePositions();
                }

                // A note counts as in view when its timestamp lies in the inclusive range from
                // tail to head. For example, with tail 10:00:00 and head 10:00:30, a note at
                // 10:00:30 is in view and one at 10:00:31 is not.
                if (noteViews != null)
                {
                    int i;
                    for (i = 0; (i < noteViews.Count); ++i)
                    {
                        if ((noteViews[i].timeStamp >= timeControl.viewTailTime) && (noteViews[i].timeStamp <= timeControl.viewHeadTime))
                        {
                            noteViews[i].inView = true;
                        }
                        else
                        {
                            noteViews[i].inView = false;
                        }
                    }
                }

                // Marker and inspector values depend on the new view window, so both are refreshed
                // after the time labels.
                UpdateMarkerGrid();
                UpdateInspectorInfo();
            }
            catch (InvalidOperationException)
            {
                /* _data.ViewHeadTime surfaces an InvalidOperationException when _lastSweepPt exceeds _viewSubscribers.ViewSpectralList.Count */
            }
        }

        /// <summary>
        /// Updates the playback button images to show the current speed, marshalling to the UI
        /// thread first.
        /// </summary>
        private void OnPlaySpeedChanged(ApplicationModel.Speed speed)
        {
            if (this.InvokeRequired)
            {
                PlaySpeedChangedHandler d = OnPlaySpeedChanged;
                this.Invoke(d, new object[] { speed });
                return;
            }

            // All four images are reset to Unselected first, so only the button for the current
            // speed stays highlighted. A speed with no case below leaves every button unselected.
            rewindButtonLabel.ImageIndex = pauseButtonLabel.ImageIndex = playButtonLabel.ImageIndex = FastButtonLabel.ImageIndex = (int)ImageIndex.Unselected;
            // Rewind and fast levels 2, 3 and 4 map to Selected, Selected2 and Selected3 on their
            // button. Play and Pause use Selected on their own button.
            switch (speed)
            {
                case ApplicationModel.Speed.Rewind4:
                    rewindButtonLabel.ImageIndex = (int)ImageIndex.Selected3;
                    break;
                case ApplicationModel.Speed.Rewind3:
                    rewindButtonLabel.ImageIndex = (int)ImageIndex.Selected2;
                    break;
                case ApplicationModel.Speed.Rewind2:
                    rewindButtonLabel.ImageIndex = (int)ImageIndex.Selected;
                    break;
                case ApplicationModel.Speed.Play:
                    playButtonLabel.ImageIndex = (int)ImageIndex.Selected;
                    break;
                case ApplicationModel.Speed.Pause:
                    pauseButtonLabel.ImageIndex = (int)ImageIndex.Selected;
                    break;
                case ApplicationModel.Speed.Fast2:
                    FastButtonLabel.ImageIndex = (int)ImageIndex.Selected;
                    break;
                case ApplicationModel.Speed.Fast3:
                    FastButtonLabel.ImageIndex = (int)ImageIndex.Selected2;
                    break;
                case ApplicationModel.Speed.Fast4:
                    FastButtonLabel.ImageIndex = (int)ImageIndex.Selected3;
                    break;
            }
        }

        /// <summary>
        /// Records which view the inspector is on and copies the coordinates that view supplies.
        /// Planar gives only a point, Topo adds an RSSI row and Spectral adds a sweep index. None
        /// keeps the previous coordinates.
        /// </summary>
        private void OnInspectorChanged(object sender, InspectorEventArgs e)
        {
            inspectorView = e.View;

            switch (e.View)
            {
                case InspectorViews.Planar:
                    inspectorPoint = e.Point;
                    break;
                case InspectorViews.Topo:
                    inspectorPoint = e.Point;
                    inspectorRssi = e.VerticalIndex;
                    break;
                case InspectorViews.Spectral:
                    inspectorPoint = e.Point;
                    inspectorSweep = e.VerticalIndex;
                    break;
                case InspectorViews.None:
                    break;
            }

            UpdateInspectorInfo();
        }

        /// <summary>
        /// Values are listed in grid column order, because CreateCells assigns them to columns by
        /// position: Id, a null colour placeholder, frequency, then current, average and max in
        /// dBm, then duty. Duty is average over max in linear power; for example, powers of 2 and 8
        /// give 0.25.
        /// </summary>
        private void OnMarkerAdded(object sender, MarkerEventArgs e)
        {
            DataGridViewRow row = new DataGridViewRow();
            object[] newRow = new object[] {
                                e.marker.Id,
                                null,
                                _data.PointToFrequency(e.marker.FreqPt),
                                _data.RssiToDbm(_data.CurrentRssi[e.marker.FreqPt]),
                                _data.RssiToDbm(_data.AveragePower[e.marker.FreqPt]),
                                _data.RssiToDbm(_data.MaxRssi[e.marker.FreqPt]),
                                _data.RssiToPower(_data.AveragePower[e.marker.FreqPt]) / _data.RssiToPower(_data.MaxRssi[e.marker.FreqPt])
                                };
            row.CreateCells(markerGridView, newRow);
            // The lock on markerGridView is shared with UpdateMarkerGrid and FindMarkerRowById,
            // and it excludes only code that takes the same lock.
            lock (markerGridView)
            {
                markerGridView.Rows.Add(row);
            }
            // The colour cell holds no value and shows the marker colour through its style.
            // Setting SelectionBackColor too keeps the colour visible when the row is selected.
            row.Cells["MarkerColor"].Style.BackColor = e.marker.Color;
            row.Cells["MarkerColor"].Style.SelectionBackColor = e.marker.Color;
            // The grid is hidden whenever it has no rows.
            markerGridView.Visible = markerGridView.Rows.Count > 0;
        }

        /// <summary>
        /// Looks the row up by marker Id and ignores a removal whose Id has no row.
        /// </summary>
        private void OnMarkerRemoved(object sender, MarkerEventArgs e)
        {
            DataGridViewRow row = FindMarkerRowById(e.marker.Id);
            if (row != null)
            {
                markerGridView.Rows.Remove(row);
            }
            markerGridView.Visible = markerGridView.Rows.Count > 0;
        }

        /// <summary>
        /// Wraps the note in a viewer and passes IsExistingNote on as the existing flag that
        /// addNote hands to _notes.Add.
        /// </summary>
        private void OnNoteAdded(object sender, NoteEventArgs e)
        {
            NoteViewer noteView = new NoteViewer(e.Note);
            addNote(noteView, e.IsExistingNote);
        }

        private void notesPanel_ClientSizeChanged(object sender, EventArgs e)
        {
            // Every child gets the client width minus the panel's own left and right margins. For
            // example, a client width of 300 with margins of 3 gives 294.
            int width = notesPanel.ClientSize.Width - notesPanel.Margin.Left - notesPanel.Margin.Right;
            for (int i = 0; i < notesPanel.Controls.Count; ++i)
            {
                notesPanel.Controls[i].Width = width;
            }
        }

        private void statusPanel_SizeChanged(object sender, EventArgs e)
        {
            // The trackbar width is set first because the end label's position uses the new width;
            // the label is then right-aligned to the trackbar's end.
            playbackTrackBar.Width = statusPanel.Width - PLAYBACK_RIGHT_MARGIN - playbackTrackBar.Left;
            footerEndTimeLabel.Left = playbackTrackBar.Location.X + playbackTrackBar.Width - footerEndTimeLabel.Width;
        }

        private void updateViewWidthDimensions()
        {
            // Off the UI thread this returns without marshalling, so such calls change nothing.
            if (this.InvokeRequired)
            {
                return;
            }

            /* Scale to the size of the viewable area when the dimensions of the form are changed. */
            float viewPanelWidth = viewPanel.Width - VIEW_LEFT_MARGIN - 10;

            // Pixels per MHz is the usable width over the swept span. For example, a width of 800
            // with 200 points at 0.5 MHz (a 100 MHz span) gives 8 px/MHz, 4 px per step and 2 px
            // per half step.
            _pixelsPerMHz = (float)viewPanelWidth / (_data.FreqResMhz * _data.FreqPts);
            // The per-step scale is updated only when there are points, so with zero points it
            // keeps its previous value.
            if (_data.FreqPts > 0) _pixelsPerStep = (float)viewPanelWidth / (float)_data.FreqPts;
            _pixelsPerHalfStep = _pixelsPerStep / 2.0f;

            // Label spacing in MHz grows as the pixels per MHz shrink. For example, 8 px/MHz falls
            // in the 7–15 band and gives labels every 5 MHz.
            if (_pixelsPerMHz < 1)
            {
                _frequencyLabelSpacing = 100;
            }
            else if (_pixelsPerMHz < 2)
            {
                _frequencyLabelSpacing = 50;
            }
            else if (_pixelsPerMHz < 4)
            {
                _frequencyLabelSpacing = 25;
            }
            else if (_pixelsPerMHz < 7)
            {
                _frequencyLabelSpacing = 10;
            }
            else if (_pixelsPerMHz < 15)
            {
                _frequencyLabelSpacing = 5;
            }
            else if (_pixelsPerMHz < 30)
            {
                _frequencyLabelSpacing = 2;
            }
            else
            {
                _frequencyLabelSpacing = 1;
            }

            // The first label is the next multiple of the spacing strictly above the start
            // frequency. It moves one more step when it would sit closer than half a spacing to
            // the start. For example, with spacing 10, a start of 2404 gives 2410, while a start
            // of 2408 gives 2420.
            _minFrequencyLabel = (int)(_data.FreqOffsetMhz - (_data.FreqOffsetMhz % _frequencyLabelSpacing) + _frequencyLabelSpacing);
            if ((_minFrequencyLabel - _data.FreqOffsetMhz) < (_frequencyLabelSpacing / 2))
            {
                _minFrequencyLabel += _frequencyLabelSpacing;
            }

            // The end frequency is the last point's frequency, offset plus (points − 1) ×
            // resolution; 200 points at 0.5 MHz from 2400 end at 2499.5. The last label is capped
            // a quarter spacing below that end.
            float endFrequency = _data.FreqOffsetMhz + ((_data.FreqPts - 1) * _data.FreqResMhz);
            _maxFrequencyLabel = (int)(endFrequency - (_frequencyLabelSpacing / 4));

            // The planar graph is rescaled only when visible. The axis labels and this control are
            // then invalidated so they repaint with the new scales.
            if (_planarView.Visible)
            {
                _planarView.UpdateGraphDimensions();
            }
            _xAxisLabels.Invalidate();
            this.Invalidate();
        }

        private void updateViewHeightDimensions()
        {
            // Nothing is resized when all three views are hidden. The spectral/lower splitter
            // shows only when spectral and at least one lower view are visible, and the
            // topo/planar splitter only when both lower views are.
            if (Settings.Default.SpectralViewVisible || Settings.Default.TopoViewVisible || Settings.Default.PlanarViewVisible)
            {
                spectralTopoExpandableSplitter.Visible = (Settings.Default.SpectralViewVisible && (Settings.Default.TopoViewVisible || Settings.Default.PlanarViewVisible));

                topoPlanarExpandableSplitter.Visible = (Settings.Default.TopoViewVisible && Settings.Default.PlanarViewVisible);

                if (spectralTopoExpandableSplitter.Visible)
                {
                    // MinExtra reserves room below the spectral view: 240 plus the second
                    // splitter's height when both lower views show, and VIEW_MIN_HEIGHT when only
                    // one does.
                    if (Settings.Default.TopoViewVisible && Settings.Default.PlanarViewVisible)
                    {
                        spectralTopoExpandableSplitter.MinExtra = 240 + topoPlanarExpandableSplitter.Height;
                    }
                    else if (Settings.Default.TopoViewVisible || Settings.Default.PlanarViewVisible)
                    {
                        spectralTopoExpandableSplitter.MinExtra = VIEW_MIN_HEIGHT;
                    }
                    else
                    {
                        spectralTopoExpandableSplitter.MinExtra = 0;
                    }
                }

                if (Settings.Default.SpectralViewVisible)
                {
                    if (Settings.Default.TopoViewVisible || Settings.Default.PlanarViewVisible)
                    {
                        // The spectral height is the stored ratio of the panel, capped to leave
                        // MinExtra and the splitter. For example, with a 600 px panel, MinExtra
                        // 100 and a 6 px splitter, ratio 0.5 gives 300 and ratio 0.9 is capped at
                        // 494.
                        _spectralView.Height = (int)Math.Min(viewPanel.Height * Settings.Default.SpectralViewHeightRatio, (float)(viewPanel.Height - spectralTopoExpandableSplitter.MinExtra - spectralTopoExpandableSplitter.Height));
                    }
                    else
                    {
                        _spectralView.Height = viewPanel.Height;
                    }
                }

                if (Settings.Default.PlanarViewVisible)
                {
                    // The planar height uses its ratio of the whole viewPanel, capped so that
                    // VIEW_MIN_HEIGHT plus the splitter stay free in topoPlanarPanel. The topo
                    // height is not set here.
                    _planarView.Height = (int)Math.Min(viewPanel.Height * Settings.Default.PlanarViewHeightRatio, (float)(topoPlanarPanel.Height - topoPlanarExpandableSplitter.Height - VIEW_MIN_HEIGHT));
                }
            }
        }

        /// <summary>
        /// Adds the current data time and time frame to the image being saved
        /// </summary>
        /// <param name="g"></param>
        private void AddDetailsToBitmap(Graphics g)
        {
            SolidBrush b = new SolidBrush(Color.White);

            // Reuses timeFrameLabel's text, so the image shows whatever width OnViewTimesChanged
            // last wrote there. The text is drawn in white at (55, 5) with the control's font.
            String str = _data.ViewHeadTime.ToString() + " (" + timeFrameLabel.Text + ")";

            g.DrawString(str, Font, b, 55, 5);
        }

        private void UpdateMarkerGrid()
        {
            // Rewrites each row's values from its marker, looked up through the Id cell, which the
            // cast expects to be an int. Rows whose marker is not found keep their old values.
            lock (markerGridView)
            {
                foreach (DataGridViewRow row in markerGridView.Rows)
                {

                    Marker marker = markers.FindById((int)row.Cells["Id"].Value);

                    if (marker != null)
                    {
                        row.Cells["Frequency"].Value = _data.PointToFrequency(marker.FreqPt);
                        row.Cells["Current"].Value = _data.RssiToDbm(_data.CurrentRssi[marker.FreqPt]);
                        row.Cells["Average"].Value = _data.RssiToDbm(_data.AveragePower[marker.FreqPt]);
                        row.Cells["Max"].Value = _data.RssiToDbm(_data.MaxRssi[marker.FreqPt]);
                        row.Cells["Duty"].Value = _data.RssiToPower(_data.AveragePower[marker.FreqPt]) / _data.RssiToPower(_data.MaxRssi[marker.FreqPt]);
                    }
                }

                // Re-sorting keeps the user's chosen column and direction, treating any order
                // other than Descending as Ascending. With no sorted column the rows are sorted by
                // ascending frequency.
                if (markerGridView.SortedColumn != null)
                {
                    if (markerGridView.SortOrder == SortOrder.Descending)
                    {
                        markerGridView.Sort(markerGridView.SortedColumn, ListSortDirection.Descending);
                    }
                    else
                    {
                        markerGridView.Sort(markerGridView.SortedColumn, ListSortDirection.Ascending);
                    }
                }
                else
                {
                    markerGridView.Sort(markerGridView.Columns["Frequency"], ListSortDirection.Ascending);
                }
            }
        }

        private void UpdateInspectorInfo()
        {
            // Returns early with no data, while closing, or off the UI thread. Off-thread calls
            // are dropped rather than marshalled.
            if (_data == null || _closing || this.InvokeRequired)
            {
                return;
            }

            try
            {
                switch (_inspectorView)
                {
                    // In Topo, frequency is offset + point × resolution; for example, 2400 + 20 ×
                    // 0.5 = 2410.0. The current label shows the amplitude of the selected row, and
                    // the average label shows TopoData at that cell over SweepsInView × 100 to two
                    // places. The SweepsInView check keeps a zero count out of the division.
                    case InspectorViews.Topo:
                        if (_data.SweepsInView > 0)
                        {
                            inspectorFreqLabel.Text = ((float)(_data.FreqOffsetMhz + (inspectorPoint * _data.FreqResMhz))).ToString("f1");
                            inspectorCurrentLabel.Text = ((float)(_data.AmplitudeOffset + (inspectorRssi * _data.AmplitudeRes))).ToString("f1");
                            inspectorAverageLabel.Text = ((float)(((float)_data.TopoData[inspectorPoint, inspectorRssi] / _data.SweepsInView) * 100.0f)).ToString("f2");
                        }
                        break;
                    case InspectorViews.Planar:
                        // Planar shows the current, average and max traces at the point, each
                        // converted as AmplitudeOffset + value × AmplitudeRes. Only this branch
                        // writes the max label, so other views leave it unchanged.
                        inspectorFreqLabel.Text = ((float)(_data.FreqOffsetMhz + (inspectorPoint * _data.FreqResMhz))).ToString("f1");
                        inspectorCurrentLabel.Text = ((float)(_data.AmplitudeOffset + (_data.CurrentRssi[_inspectorPoint] * _data.AmplitudeRes))).ToString("f1");
                        inspectorAverageLabel.Text = ((float)(_data.AmplitudeOffset + (_data.AveragePower[_inspectorPoint] * _data.AmplitudeRes))).ToString("f1");
                        inspectorMaxLabel.Text = ((float)(_data.AmplitudeOffset + (_data.MaxRssi[_inspectorPoint] * _data.AmplitudeRes))).ToString("f1");

                        break;
                    case InspectorViews.Spectral:
                        inspectorFreqLabel.Text = ((float)(_data.FreqOffsetMhz + (inspectorPoint * _data.FreqResMhz))).ToString("f1");
                        // The sweep index must be inside SpectralList and its StartTime set;
                        // otherwise both labels read "N/A". When valid, the current label shows
                        // that sweep's level at the point and the average label shows the sweep's
                        // start time.
                        if (_data.SpectralList.Count > inspectorSweep && inspectorSweep >= 0 && _data.SpectralList[inspectorSweep].StartTime != DateTime.MinValue)
                        {
                            {
                                inspectorCurrentLabel.Text = ((float)(_data.AmplitudeOffset + (_data.SpectralList[inspectorSweep].AveragePower[inspectorPoint] * _data.AmplitudeRes))).ToString("f1");
                                inspectorAverageLabel.Text = _data.SpectralList[inspectorSweep].StartTime.ToLongTimeString();
                            }
                        }
                        else
                        {
                            inspectorCurrentLabel.Text = "N/A";
                            inspectorAverageLabel.Text = "N/A";
                        }
                        break;
                    case InspectorViews.None:
                        break;
                }
            }
            catch (Exception)
            {
                /*
                 * The recording may have been unloaded while the inspector was being updated,
                 * which results in an index out of bounds exception.
                 */
            }
        }

        /// <summary>
        /// Returns a readable text for the given time span, truncated to whole seconds and without leading zero fields.
        /// </summary>
        /// <param name="time">The time span to convert.</param>
        /// <returns></returns>
        private string ReadableTimeSpan(TimeSpan time)
        {
            // Truncates to whole seconds and then trims leading characters of the "hh:mm:ss" text.
            // Under 10 min drops four (07:05 → "7:05"), under 60 min drops three ("25:00"), and
            // under 10 h drops one ("3:00:00"). Longer spans, including day-prefixed ones, are
            // left whole.
            time = TimeSpan.FromSeconds((int)time.TotalSeconds);

            string readable = time.ToString();

            if (time.TotalMinutes < 10)
            {
                readable = readable.Substring(4);
            }
            else if (time.TotalMinutes < 60)
            {
                readable = readable.Substring(3);
            }
            else if (time.TotalHours < 10)
            {
                readable = readable.Substring(1);
            }

            return readable;
        }

        private string GetUntitledFileName()
        {
            // Starts from the localized Untitled string and appends ".wsr" unless the extension
            // test matches.
            string untitledFile = Localizer.GetString("Untitled");

            string extension = Path.GetExtension(untitledFile);

            if (extension == null || !extension.Equals("wsr"))
                untitledFile = untitledFile + ".wsr";
            return untitledFile;
        }


        /// <summary>
        /// Return a powerRatio text converted from value
        /// </summary>
        /// <param name="value">value to be converted to text.</param>
        /// <returns></returns>
        private string FloatToText(float value)
        {
            // Formats with three decimals using the current culture; for example, 0.25 becomes
            // "0.250".
            return value.ToString("f3");
        }


        /// <summary>
        /// Parses the given string into a float value.
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>From the given string, returns the corresponding float value. If unable to convert, returns 0.</returns>
        private float TextToFloat(string text)
        {
            // Any parse failure, including null input, yields 0, so a caller cannot tell bad text
            // from a real "0". Parsing uses the current culture.
            float result = 0.0f;

            try
            {
                result = float.Parse(text);
            }
            catch { }

            return result;
        }


        /// <summary>
        /// Converts text in MHz units to float value in Hz.
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>From the given string, returns the corresponding float value in Hz. If unable to convert, returns 0.</returns>
        private float MhzTextToHzValue(string text)
        {
            // For example, "2.4" becomes 2,400,000 Hz.
            return TextToFloat(text) * 1000000.0f;
        }


        /// <summary>
        /// Converts text in kHz units to float value in Hz.
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>From the given string, returns the corresponding float value in Hz. If unable to convert, returns 0.</returns>
        private float KhzTextToHzValue(string text)
        {
            // For example, "20" becomes 20,000 Hz.
            return TextToFloat(text) * 1000;
        }


        /// <summary>
        /// Converts a float value in Hz into text in MHz
        /// </summary>
        /// <param name="value">value to be converted to text.</param>
        /// <returns></returns>
        private string HzValueToMhzText(float value)
        {
            // For example, 5,000,000 Hz becomes "5.000".
            return FloatToText(value / 1000000.0f);
        }


        /// <summary>
        /// Converts a float value in Hz into text in kHz
        /// </summary>
        /// <param name="value">value to be converted to text.</param>
        /// <returns></returns>
        private string HzValueToKhzText(float value)
        {
            // For example, 20,000 Hz becomes "20.000".
            return FloatToText(value / 1000.0f);
        }

        /// <summary>
        /// Converts text in MHz units to a float value in kHz.
        /// </summary>
        /// <param name="text">The string to convert.</param>
        /// <returns>From the given string, returns the corresponding float value in kHz. If unable to convert, returns 0.0f.</returns>
        private float HzTextToKhz(string text)
        {
            // The text is read as MHz, so "2.4" becomes 2,400,000 Hz and then 2400.
            return MhzTextToHzValue(text) / 1000.0f;
        }


        /// <summary>
        /// Retrieves a row from the marker grid view that contains the specified marker's ID.
        /// </summary>
        /// <param name="id">The MarkerId associated with the row.</param>
        /// <returns></returns>
        private DataGridViewRow FindMarkerRowById(int id)
        {
            // A linear scan under the grid lock returns the first row whose Id cell equals id, or
            // null when none matches.
            DataGridViewRow row = null;
            lock (markerGridView)
            {
                foreach (DataGridViewRow r in markerGridView.Rows)
                {
                    if ((int)r.Cells["Id"].Value == id)
                    {
                        row = r;
                        break;
                    }
                }
            }
            return row;
        }


        private void addNote(NoteViewer noteView, bool existing)
        {
            // Keeps noteViews sorted by timestamp. A new note goes before the first one that is
            // strictly later, so a note with the same time as existing ones lands after them. For
            // example, adding 10:05 to 10:00 and 10:05 appends it at the end.
            bool inserted = false;

            /* Insert new NoteViewer into the notes collection and display. */
            for (int i = 0; (i < noteViews.Count); ++i)
            {
                if (noteViews[i].timeStamp > noteView.timeStamp)
                {
                    noteViews.Insert(i, noteView);
                    inserted = true;
                    break;
                }
            }

            if (!inserted)
            {
                noteViews.Add(noteView);
            }

            // Registers the note in _notes together with the flag saying whether it already
            // existed.
            _notes.Add(noteView.note, existing);

            notesPanel.Controls.Add(noteView);
            // SetChildIndex must follow Controls.Add, because the control has to be in the
            // collection first. It matches the panel order to the note's position in the
            // time-sorted list.
            notesPanel.Controls.SetChildIndex(noteView, noteViews.IndexOf(noteView));
            // Every added note becomes editable and is wired to the delete and double-click
            // handlers.
            noteView.editable = true;
            noteView.DeleteNote += new DeleteNoteHandler(deleteNoteHandler);
            noteView.NoteDoubleClicked += new NoteDoubleClickedHandler(noteDoubleClickedHandler);
        }

        private void deleteNote(NoteViewer noteView)
        {
            // Does nothing when no data is loaded. Otherwise the note leaves the panel, the sorted
            // list and _notes.
            if (_data != null)
            {
                notesPanel.Controls.Remove(noteView);
                noteViews.Remove(noteView);
                _notes.Remove(noteView.note);
            }
        }

        private void noteDoubleClicked(NoteViewer note)
        {
            // Moves the play head to the note's timestamp, passing true where trackbar drags pass
            // false.
            if (_data != null)
            {
                _data.AdjustPlayHeadTime(note.timeStamp, true);
            }
        }

        private void playbackTrackBar_PlayHeadChanged(object sender, DateTime value)
        {
            // Forwards a trackbar drag of the play head to the model.
            _data.AdjustPlayHeadTime(value, false);
        }

        private void playbackTrackBar_PlayTailChanged(object sender, DateTime value)
        {
            // Forwards a trackbar drag of the play tail to the model.
            _data.AdjustPlayTailTime(value);
        }

        private void clickableControl_MouseHoverEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void basicControl_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }

        private void playbackButton_MouseLeave(object sender, EventArgs e)
        {
            // Re-applies the button images for the model's current speed, then resets the cursor.
            OnPlaySpeedChanged(_data.PlaySpeed);
            basicControl_MouseLeave(sender, e);
        }


        private void rewindButton_Click(object sender, EventArgs e)
        {
            // Each click steps Rewind2 to Rewind3 to Rewind4, and further clicks at Rewind4 do
            // nothing. Any other speed jumps to Rewind2. The level is read from _data but set
            // through the PlaySpeed property.
            switch (_data.PlaySpeed)
            {
                case ApplicationModel.Speed.Rewind3:
                    PlaySpeed = ApplicationModel.Speed.Rewind4;
                    break;
                case ApplicationModel.Speed.Rewind2:
                    PlaySpeed = ApplicationModel.Speed.Rewind3;
                    break;
                case ApplicationModel.Speed.Rewind4:
                    break;
                default:  //Play,Pause,Fast2,Fast3,Fast4
                    PlaySpeed = ApplicationModel.Speed.Rewind2;
                    break;
            }
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            // Play is ignored once the data is at its end.
            if (!_data.IsAtEnd)
            {
                PlaySpeed = ApplicationModel.Speed.Play;
            }
        }

        private void pauseButton_Click(object sender, EventArgs e)
        {
            PlaySpeed = ApplicationModel.Speed.Pause;
        }

        private void FastForwardButton_Click(object sender, EventArgs e)
        {
            // Ignored at the end. Otherwise each click steps Fast2 to Fast3 to Fast4 and stops
            // there, and any other speed jumps to Fast2.
            if (!_data.IsAtEnd)
            {
                switch (_data.PlaySpeed)
                {
                    case ApplicationModel.Speed.Fast4:
                        break;
                    case ApplicationModel.Speed.Fast3:
                        PlaySpeed = ApplicationModel.Speed.Fast4;
                        break;
                    case ApplicationModel.Speed.Fast2:
                        PlaySpeed = ApplicationModel.Speed.Fast3;
                        break;
                    default:
                        PlaySpeed = ApplicationModel.Speed.Fast2;
                        break;
                }
            }
        }

        private void rewindButton_MouseHover(object sender, EventArgs e)
        {
            // The hand cursor appears only on the UI thread, when the speed is not already Rewind4
            // and some time has elapsed. The hover handlers below follow the same pattern for
            // their own speeds.
            if (!this.InvokeRequired && _data.PlaySpeed != ApplicationModel.Speed.Rewind4 && _data.ElapsedTime > TimeSpan.Zero)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void pauseButtonLabel_MouseHover(object sender, EventArgs e)
        {
            if (!this.InvokeRequired && _data.PlaySpeed != ApplicationModel.Speed.Pause)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void playButtonLabel_MouseHover(object sender, EventArgs e)
        {
            // Shows the hand cursor only when not already playing and not at the end.
            if (!this.InvokeRequired && _data.PlaySpeed != ApplicationModel.Speed.Play && !_data.IsAtEnd)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void play2xButton_MouseHover(object sender, EventArgs e)
        {
            // Shows the hand cursor only below Fast4 and not at the end.
            if (!this.InvokeRequired && _data.PlaySpeed != ApplicationModel.Speed.Fast4 && !_data.IsAtEnd)
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void mhzRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being checked and the one being cleared, so
            // the axis type changes only on the checked side.
            if (mhzRadioButton.Checked)
            {
                XAxisLabelType = XAxisType.Frequency;
            }
        }

        private void wifiRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (wifiRadioButton.Checked)
            {
                XAxisLabelType = XAxisType.Wifi;
            }
        }

        private void zigbeeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (zigbeeRadioButton.Checked)
            {
                XAxisLabelType = XAxisType.Zigbee;
            }
        }

        private void timeStampLabel_Click(object sender, EventArgs e)
        {
            // Flips the duration setting and then refreshes both file and view labels from the
            // model's current TimeControl, so every time label switches format together.
            Settings.Default.DisplayTimeAsDuration = !Settings.Default.DisplayTimeAsDuration;
            OnFileTimesChanged(_data.TimeControl);
            OnViewTimesChanged(_data.TimeControl);
        }

        private void spectralTopoExpandableSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Stores the spectral height as a share of viewPanel so later resizes keep the
            // proportion; for example, 300 of 600 px stores 0.5. If the topo view sits at its
            // minimum, planar fills the rest of topoPlanarPanel.
            Settings.Default.SpectralViewHeightRatio = (float)_spectralView.Height / (float)viewPanel.Height;
            if (topoPlanarExpandableSplitter.Visible && _topoView.Height == VIEW_MIN_HEIGHT)
            {
                _planarView.Height = topoPlanarPanel.Height - _topoView.Height - topoPlanarExpandableSplitter.Height;
            }
        }

        private void topoPlanarExpandableSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The planar ratio is relative to the whole viewPanel, matching how
            // updateViewHeightDimensions reads it.
            Settings.Default.PlanarViewHeightRatio = (float)_planarView.Height / (float)viewPanel.Height;
        }

        private void sendToFriendButton_Click(object sender, EventArgs e)
        {
            SendRecordingViaEmail();
        }

        private void sendToDiskButton_Click(object sender, EventArgs e)
        {
            // Saves only the selected time range, so a file dialog is always shown.
            SaveRecording(false);
        }

        private void sendToLibraryButton_Click(object sender, EventArgs e)
        {
            SendRecordingToLibrary();
        }

        private void spectralView_MouseEnter(object sender, EventArgs e)
        {
            // Takes keyboard focus on hover only when neither the Wi-Fi nor the Zigbee report is
            // open.
            if (!WifiReportVisible && !ZigbeeReportVisible)
            {
                _spectralView.Focus();
            }
        }

        private void sideBarTabControl_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            // The tab index is saved and the selected signature cleared only while data is loaded.
            if (_data != null)
            {
                Settings.Default.SidebarTab = sideBarTabControl.SelectedTabIndex;
                _selectedSignature = null;
            }
        }

        /// <summary>
        /// Hides and shows the side bar when double click is used on the divider between side bar and display
        /// </summary>
        private void infoPanel_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
        {
            // Expanding sets the sidebar to 260 px and collapsing to 29 px. The new state is
            // stored so it can be restored later.
            if (e.NewExpandedValue == true)
            {
                controlPanel.Width = 260;
            }
            else if (e.NewExpandedValue == false)
            {
                controlPanel.Width = 29;
            }

            Settings.Default.SidebarExpanded = e.NewExpandedValue;
        }

        private void viewPanel_SizeChanged(object sender, EventArgs e)
        {
            // Width scales are updated before heights whenever the view panel is resized.
            updateViewWidthDimensions();
            updateViewHeightDimensions();
        }

        private void newNoteButton_Click(object sender, EventArgs e)
        {
            if (_data != null)
            {
                // Creates an empty note at the view head time and adds it as a new, not existing,
                // note.
                NoteViewer noteView = new NoteViewer(new Note(_data.ViewHeadTime, ""));
                addNote(noteView, false);
            }
        }

        private void lockLabel_Click(object sender, EventArgs e)
        {
            timeSpanLocked = !timeSpanLocked;
        }

        private void _clearLabel_Click(object sender, EventArgs e)
        {
            ClearView();
        }


        /// <summary>
        /// sets the active device signature to be displayed over wifi analyze.
        /// </summary>
        /// <param name="signature">the selected signature object from the device signature selector.</param>
        private void signatureViewer_SignatureSelectionChanged(DeviceSignature signature)
        {
            _selectedSignature = signature;
        }

        private void networkInterfaceList_MouseClick(object sender, MouseEventArgs e)
        {
            LoadNetworkInterfaceList();
        }

        private void preset1ConfigComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PresetConfig config = preset1ConfigComboBox.SelectedItem as PresetConfig;
            // Reconfigures only when the selection is a PresetConfig whose name differs from the
            // current ConfigName, so reselecting the active preset does nothing.
            if (config != null && config.Name != ConfigName)
            {
                _controller.ConfigureHardware(_data.FileName, config);
            }
        }

        private void preset2ConfigComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            PresetConfig config = preset2ConfigComboBox.SelectedItem as PresetConfig;
            // Same rule as the first preset box.
            if (config != null && config.Name != ConfigName)
            {
                _controller.ConfigureHardware(_data.FileName, config);
            }
        }
        #endregion

        #region Network Management

        /// <summary>
        /// Populates the network interface adapter list from the systems available network adapters.
        /// </summary>
        private void LoadNetworkInterfaceList()
        {
            // Lists only adapters for which GetWirelessInterface returns an object and binds them
            // by Description. The list is rebuilt on each click and after every scan-state change.
            List<System.Net.NetworkInformation.NetworkInterface> deviceList = new List<System.Net.NetworkInformation.NetworkInterface>();
            WirelessInterface wirelessDevice = null;
            System.Net.NetworkInformation.NetworkInterface[] networkDevices = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            for (int i = 0; i < networkDevices.Length; ++i)
            {
                wirelessDevice = GetWirelessInterface(networkDevices[i]);
                if (wirelessDevice != null)
                {
                    deviceList.Add(networkDevices[i]);
                }
            }
            networkInterfaceList.DataSource = deviceList;
            networkInterfaceList.DisplayMember = "Description";
        }

        /// <summary>
        /// Handles the click events of start/stop network scanning button 
        /// and triggers the start or stop methods for scanning.
        /// </summary>
        private void startScanningWiFiButton_Click(object sender, EventArgs e)
        {
            // Uses the button's localized text to decide between start and stop, so it must match
            // the StartScanning string that UpdateNetworkScanState writes. A start with no adapter
            // selected does nothing.
            if (startScanningWiFiButton.Text.Equals(Localizer.GetString("StartScanning")))
            {
                _interface = networkInterfaceList.SelectedItem as System.Net.NetworkInformation.NetworkInterface;
                if (_interface != null)
                {
                    StartScanning();
                }
            }
            else
            {
                StopScanning();
            }
        }

        private void StartScanning()
        {
            // Resets the event before starting so the new thread does not see the previous stop
            // signal. As a background thread, it does not keep the process alive.
            _terminate.Reset();
            _scanThread = new Thread(ScanNetworks);
            _scanThread.IsBackground = true;
            _scanThread.Start();
            UpdateNetworkScanState(true);
        }

        private void StopScanning()
        {
            // Signals the scanner to stop, waits up to 5000 ms for it to finish, and aborts it if
            // it is still running, then restores the idle UI.
            _terminate.Set();
            if (!_scanThread.Join(5000))
            {
                _scanThread.Abort();
            }
            UpdateNetworkScanState(false);
        }

        private void UpdateNetworkScanState(bool enabled)
        {
            // Marshalled like the time handlers. While scanning, the button offers stop and the
            // results grid fills its area; when stopped, the grid and the no-networks label are
            // hidden. The adapter list is disabled and the Wi-Fi overlay is shown only while
            // scanning.
            if (this.InvokeRequired)
            {
                NetworkScanStateHandler d = UpdateNetworkScanState;
                this.Invoke(d, new object[] { enabled });
                return;
            }
            if (enabled)
            {
                startScanningWiFiButton.Text = Localizer.GetString("StopScanning");
                scannerGridView.Dock = DockStyle.Fill;
            }
            else
            {
                startScanningWiFiButton.Text = Localizer.GetString("StartScanning");
                scannerGridView.Visible = false;
                noNetworksVisibleLabel.Visible = false;
            }
            networkInterfaceList.Enabled = !enabled;
            _displayWifiOverlay = enabled;
            LoadNetworkInterfaceList();
        }

        private WirelessInterface GetWirelessInterface(System.Net.NetworkInformation.NetworkInterface networkInterface)
        {
            WirelessInterface wirelessDevice = null;
            // Any exception from Create leaves the result null, so an adapter that fails for any
            // reason is treated as not wireless.
            try
            {
                wirelessDevice = WirelessInterface.Create(networkInterface);
            }
            catch (ApplicationException) // Not a wireless device
            { }
            catch (DllNotFoundException) // wlanapi.dll not found
            { }
            catch (Exception) // All other exceptions
            { }

            return wirelessDevice;
        }

        #endregion

    }
}
