/*
 * Hosts one spectrum viewer as a tab: each ViewerTab owns a DataViewer shown as its attached
 * control and, when opened from a file, the ApplicationModel feeding it. The file-based
 * constructor builds the model and viewer, picks the tab icon, applies saved preferences and then
 * sets the caption. The parameterless constructor creates a bare viewer with no model or
 * controller. Most properties pass straight through to the viewer. Close pauses playback, writes
 * notes back into recordings, closes the model and disposes the viewer; afterwards the
 * null-guarded PlaySpeed and UnsavedRecording still answer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

using RalnoVan.Core.IO;
using RalnoVan.WiSpy;

using Chanalyzer.Properties;


namespace Chanalyzer
{
//////////////////////////////  BEGIN VIEWERTAB IMPLEMENTATION   //////////////////////////////
public class ViewerTab : DevComponents.DotNetBar.TabItem, IDataView
{
    private DataViewer _viewer;
    private ApplicationModel _data;
    private ApplicationController _controller;
    /// <summary>
    /// Stays Device until InitData or the Type setter changes it.
    /// </summary>
    private FileType _fileType = FileType.Device;
    private String _fileName = "";

    private String _sourceName = string.Empty;
    private String _recordingName = string.Empty;

    /// <summary>
    /// Leaves _data and _controller null, so the time properties and SweepSettings cannot be read
    /// on such a tab.
    /// </summary>
    public ViewerTab() 
    { 
        // we are opening a new emtpy recording
        _viewer = new DataViewer();
        InitControls();
    }

    /// <summary>
    /// InitData must create the viewer before PrefsToTabView pushes settings into it, or the
    /// preferences would be silently skipped.
    /// </summary>
    public ViewerTab(string fileName, FileType fileType, string description, string configName, ApplicationController controller)
    {
        _controller = controller;
        InitData(fileName, fileType, configName);
        PrefsToTabView();
        SourceName = description;
    }

    internal DataViewer Viewer { get { return _viewer; } }

    public FileType Type { get { return this._fileType; } set { this._fileType = value; } }
    
    public string FileName { get { return this._fileName; } }    

    /// <summary>
    /// Setting the source rebuilds the padded caption: source "USB" with recording "scan1" gives "
    /// scan1 - USB ", and with no recording name gives " USB ".
    /// </summary>
    public string SourceName 
    {
        get { return _sourceName; }
        set 
        {
            _sourceName = value;
            if (this.RecordingName == string.Empty)
            {
                this.Text = " " + _sourceName + " ";
            }
            else
            {
                this.Text = " " + this.RecordingName + " - " + _sourceName + " ";
            }
        }
    }

    /// <summary>
    /// Set only after a successful full save, and it uses the same caption rule as SourceName, so a
    /// change to either refreshes the text.
    /// </summary>
    private string RecordingName
    {
        get { return _recordingName; }
        set 
        { 
            _recordingName = value;
            if (this.RecordingName == string.Empty)
            {
                this.Text = " " + _sourceName + " ";
            }
            else
            {
                this.Text = " " + this.RecordingName + " - " + _sourceName + " ";
            }
        }
    }

    public NoteCollection Notes { get { return _viewer.Notes; } }
    
    /// <summary>
    /// Guards against a closed tab: once Close clears the viewer, reads return Pause and writes are
    /// ignored.
    /// </summary>
    public ApplicationModel.Speed PlaySpeed { 
        get 
        {
            if (this._viewer != null) 
            {
                return _viewer.PlaySpeed;
            }
            return ApplicationModel.Speed.Pause;
        } 
        
        set 
        {
            if (this._viewer != null) 
            {
                _viewer.PlaySpeed = value;
            }
        } 
    }

    public DataViewer.ColorSchemes ColorScheme { get { return _viewer.ColorScheme; } set { _viewer.ColorScheme = value; } }    
    public bool SpectralViewVisible { get { return _viewer.SpectralViewVisible; } set { _viewer.SpectralViewVisible = value; } }
    public bool TopoViewVisible { get { return _viewer.TopoViewVisible; } set { _viewer.TopoViewVisible = value; } }
    public bool PlanarViewVisible { get { return _viewer.PlanarViewVisible; } set { _viewer.PlanarViewVisible = value; } }      

    public bool PlanarDisplayCurrent { get { return _viewer.PlanarDisplayCurrent; } set { _viewer.PlanarDisplayCurrent = value; } }
    public bool PlanarDisplayAverage { get { return _viewer.PlanarDisplayAverage; } set { _viewer.PlanarDisplayAverage = value; } }
    public bool PlanarDisplayMaximum { get { return _viewer.PlanarDisplayMaximum; } set { _viewer.PlanarDisplayMaximum = value; } }

    internal DataViewer.XAxisType XAxisLabel { get { return _viewer.XAxisLabelType; } set { _viewer.XAxisLabelType = value; } }

    public DateTime BeginTime { get { return _data.FileStartTime; } }
    public DateTime EndTime { get { return _data.FileEndTime; } }
    public DateTime ViewHeadTime { get { return _data.ViewHeadTime; } }
    public DateTime ViewTailTime { get { return _data.ViewTailTime; } }

    /// <summary>
    /// False when there is no model, as on an empty tab or after Close; otherwise true if the model
    /// has unsaved data or the viewer's notes were changed.
    /// </summary>
    public bool UnsavedRecording { get { return ((_data != null ) && ( this._data.UnsavedRecording || this._viewer.NotesModified )); } }
    /// <summary>
    /// Asks the controller for the hardware configuration kept under this tab's file name.
    /// </summary>
    public ISweepSettings SweepSettings { get { return _controller.GetHardwareConfiguration(this.FileName); } }

    public bool TimeFrameLocked { get { return _viewer.timeSpanLocked; } set { this._viewer.timeSpanLocked = value; } }
    
   
    public void ClearView() 
    {
        _viewer.ClearView();
    }

    /// <summary>
    /// Pauses through the guarded PlaySpeed setter first, then tears down in order: model, attached
    /// control, viewer.
    /// </summary>
    public void Close()
    {
        //pause
        this.PlaySpeed = ApplicationModel.Speed.Pause;

        // Only recordings get their notes written back. A failed write shows a localized message
        // box but the close still goes on.
        switch (this._fileType)
        {
            case FileType.Recording:
                {                   
                    bool success = _viewer.UpdateNotesInRecording();
                    // give a confirmation message if save failed
                    if (!success)
                        MessageBox.Show(Localizer.GetString("UnableToSaveFile"), Localizer.GetString("Error"));
                }
                break;
        }
        
        if (this._data != null)
        {
           this._data.Close();
           this._data = null;
        }

        // Detaches the viewer from the tab before the viewer is disposed.
        this.AttachedControl = null;
        if (this._viewer != null)
        {
            this._viewer.Close();
            this._viewer.Dispose();
            this._viewer = null;
        }

    }

    /// <summary>
    /// The format comes from the text after the last dot, lowercased, so "graph.PNG" saves as PNG.
    /// Any other extension, such as "jpeg", saves nothing and raises no error.
    /// </summary>
    public void SaveImage(String fileName)
    {
        try
        {
            String[] temp = fileName.Split(new char[] {'.'});
            String extension = temp[temp.Length - 1].ToLower();
            switch (extension)
            {
                case "bmp":
                    _viewer.GraphBitmap.Save(fileName, ImageFormat.Bmp);
                    break;
                case "gif":
                    _viewer.GraphBitmap.Save(fileName, ImageFormat.Gif);
                    break;
                case "jpg":
                    _viewer.GraphBitmap.Save(fileName, ImageFormat.Jpeg);
                    break;
                case "png":
                    _viewer.GraphBitmap.Save(fileName, ImageFormat.Png);
                    break;
                case "tif":
                    _viewer.GraphBitmap.Save(fileName, ImageFormat.Tiff);
                    break;
            }            
        } 
        catch (ArgumentNullException) { }
    }

    public void CopyImage()
    {
        try
        {
            Clipboard.SetDataObject((Object)_viewer.GraphBitmap);
        }
        catch (ArgumentNullException) { }
    }

    /// <summary>
    /// The caption gains the new recording name only when the whole time frame was saved and the
    /// save succeeded; partial saves leave it unchanged.
    /// </summary>
    public void SaveRecording(bool saveEntireTimeFrame) 
    {
        // only when the entire time frame is saved do we get back the new recording name

        bool success = _viewer.SaveRecording(saveEntireTimeFrame);
        
        if ( saveEntireTimeFrame )
        {
            if ( success )
            {
                this.RecordingName = _viewer.RecordingFileName;
            }
        }
    }

    public void SendRecordingToLibrary()
    {
        _viewer.SendRecordingToLibrary();
    }

    public void SendRecordingViaEmail()
    {
        _viewer.SendRecordingViaEmail();
    }

    /// <summary>
    /// Copies stored settings and preferences into the viewer; does nothing when there is no
    /// viewer, as after Close.
    /// </summary>
    public void PrefsToTabView()
    {
        if (_viewer != null)
        {
            _viewer.XAxisLabelType = Preferences.XAxisLabel;
            // The stored integer is cast directly to the color scheme enum.
            _viewer.ColorScheme = (DataViewer.ColorSchemes)Settings.Default.ColorScheme;                        
            _viewer.SpectralViewVisible = Settings.Default.SpectralViewVisible;
            _viewer.TopoViewVisible = Settings.Default.TopoViewVisible;
            _viewer.PlanarViewVisible = Settings.Default.PlanarViewVisible;
            _viewer.PlanarDisplayCurrent = Settings.Default.DisplayCurrentTrace;
            _viewer.PlanarDisplayAverage = Settings.Default.DisplayAverageTrace;
            _viewer.PlanarDisplayMaximum = Settings.Default.DisplayMaxTrace;
            _viewer.SelectedSideBarTabIndex = Settings.Default.SidebarTab;
            _viewer.SideBarExpanded = Settings.Default.SidebarExpanded;
        }        
    }

    /// <summary>
    /// Writes back the three view visibility flags and the sidebar tab. Color scheme, trace
    /// options, axis label and sidebar expansion are read by PrefsToTabView but not stored here.
    /// </summary>
    public void TabViewToPrefs()
    {
        if (_viewer != null)
        {
            Settings.Default.SpectralViewVisible = _viewer.SpectralViewVisible;
            Settings.Default.TopoViewVisible = _viewer.TopoViewVisible;
            Settings.Default.PlanarViewVisible = _viewer.PlanarViewVisible;
            Settings.Default.SidebarTab = _viewer.SelectedSideBarTabIndex;
        }
    }
    
    /// <summary>
    /// Used by both constructors: docks the viewer to fill the tab and gives both tab background
    /// colors the same grey.
    /// </summary>
    private void InitControls()
    {
        this.AttachedControl = this._viewer;
        this._viewer.Dock = DockStyle.Fill;
        this.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
        this.BackColor2 = System.Drawing.Color.FromArgb(204, 204, 204);
    }

    private void InitData(string fileName, FileType fileType, String configName)
    {
        _fileType = fileType;
        _fileName = fileName;
        _data = new ApplicationModel(fileName, _fileType);        

        // The viewer receives this tab and the controller alongside the model.
        _viewer = new DataViewer(_data, this, _controller);
        // An empty configName leaves the viewer's own configuration name in place.
        if (configName != String.Empty)
        {
            _viewer.ConfigName = configName;
        }

        // Tab icon: 0 for a device and unknown types, 1 for a network source, 2 for recordings.
        switch (_fileType)
        {
            case FileType.Device:
            default:
                this.ImageIndex = 0;
                break;
            case FileType.Recording:
                this.ImageIndex = 2;
                break;
            case FileType.Network:
                this.ImageIndex = 1;
                break;
        }

        // Runs last because InitControls attaches and docks the viewer created above.
        InitControls();
    }
}
}
