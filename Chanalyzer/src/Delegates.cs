/*
 * Declares the handler signatures for the application's events. They cover data bounds, display
 * options, the network list and scan state, play speed and time, selections, spectral data being
 * added or reset, time frames, and up/down controls. Every handler returns void. The two that take
 * a NoteViewer are internal and the rest are public.
 */
using System;

namespace Chanalyzer
{
    public delegate void DataBoundsChangedHandler(int noiseFloor, int maxRssiInView);

    internal delegate void DeleteNoteHandler(NoteViewer sender);

    public delegate void DisplayOtionsChangedHandler();

    public delegate void NetworkListChangedHandler();

    public delegate void NetworkScanStateHandler(bool enabled);

    internal delegate void NoteDoubleClickedHandler(NoteViewer sender);

    public delegate void PlaySpeedChangedHandler(ApplicationModel.Speed speed);

    public delegate void PlayTimeChangedHandler(object sender, DateTime value);

    public delegate void SigViewSelectionHandler(SigView sigView);

    public delegate void SignatureSelectionHandler(DeviceSignature signature);

    public delegate void SpectralDataAddedHandler(int index, int count);

    public delegate void SpectralDataResetHandler();

    public delegate void TimeChangedHandler(TimeControl timeControl);

    public delegate void TimeFrameResetHandler(object source, EventArgs args);

    public delegate void UpDownChangedHandler(object sender, float value);

    public delegate void UpDownPressedHandler(object sender, bool up);
}
