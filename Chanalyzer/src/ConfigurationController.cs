using System;
using RalnoVan.WiSpy;

namespace Chanalyzer
{
    /// <summary>
    /// This class implements the Controller part of the Model View Controller architecture.
    /// It keeps track of the state of the ISweepSettings class and updates it.  When the ISweepSettings
    /// change, it then updates the View.
    /// </summary>
    public class ConfigurationController : IConfigurationController
    {
        #region Member Variables
        private IConfigurationView _view;
        private ISweepSettings _settings;

        #endregion

        /// <summary>
        /// Constructor for the controller
        /// </summary>
        /// <param name="view">The View to be "controlled".</param>
        /// <param name="settings">The SweepSettings class backing the view.</param>
        public ConfigurationController(IConfigurationView view, ISweepSettings settings)
        {
            _view = view;
            _settings = settings;

            // The view is filled at once, so both view and settings must be non-null here.
            SettingsToView();
        }
        /// <summary>
        /// Property to get/set the ISweepSettings class backing the View.
        /// </summary>
        public ISweepSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
                SettingsToView();
            }
        }

        /// <summary>
        /// Pulls all the data out of the ISweepSettings and puts it into the view.
        /// </summary>
        private void SettingsToView()
        {
            // The bandwidth list is bound before the index is set, so the index refers to the new
            // list.
            _view.BindFilterBandwidth(_settings.FilterBandwidths);
            _view.FilterBandwidth = (int)_settings.FilterBandwidthIndex;
            _view.StartFrequency = _settings.StartFrequency;
            _view.StopFrequency = _settings.StopFrequency;
            _view.StepSize = _settings.FreqResolution;
            _view.SweepTime = _settings.SweepTime;

            // The view shows derived values. For example start 2400 and stop 2483 give span 83 and
            // center 2441.5.
            float span = _settings.StopFrequency - _settings.StartFrequency;
            float centerFrequency = (_settings.StartFrequency + _settings.StopFrequency) / 2;

            _view.CenterFrequency = centerFrequency;
            _view.Span = span;
        }

        /// <summary>
        /// Handler for a the centerFrequency changed event in the View.
        /// This event handler has some logic to keep other variables in the settings in line.
        /// </summary>
        public void SetCenter(float center, float span)
        {
            // Stop is taken from start plus span, not from center plus half span. For example
            // center 2441 and span 80 give 2401 to 2481.
            uint filter = _settings.FilterBandwidthIndex;
            _settings.StartFrequency = center - span / 2;
            _settings.StopFrequency = _settings.StartFrequency + span;

            // Writing start and stop can change the filter index. If it changed, FreqResolution is
            // written back so its setter runs again against the new range, and then the filter is
            // chosen from that resolution.
            SettingsToView();
            if (filter != _settings.FilterBandwidthIndex)
            {
                _settings.FreqResolution = _settings.FreqResolution;
                _settings.FilterBandwidthIndex = GetOptimalFilterBandwidth();
                SettingsToView();
            }
        }

        /// <summary>
        /// Handler for a the startFrequency changed event in the View.
        /// </summary>
        public void SetStart(float start)
        {
            // Stop is saved and written back so that moving the start keeps the old stop.
            float stop = _settings.StopFrequency;
            _settings.StartFrequency = start;
            _settings.StopFrequency = stop;
            SettingsToView();
        }

        /// <summary>
        /// Handler for a the stopFrequency changed event in the View.
        /// </summary>
        public void SetStop(float stop)
        {
            _settings.StopFrequency = stop;
            SettingsToView();
        }

        /// <summary>
        /// Handler for a the stepSize changed event in the View.
        /// This event handler has some logic to keep other variables in the settings in line.
        /// </summary>
        public void SetStep(float stepSize)
        {
            // Stop is kept in the same way, then the filter is chosen again to suit the new step.
            float stop = _settings.StopFrequency;
            _settings.FreqResolution = stepSize;
            _settings.StopFrequency = stop;
            _settings.FilterBandwidthIndex = GetOptimalFilterBandwidth();

            SettingsToView();
        }

        /// <summary>
        /// Handler for a the stepSize increment event in the View.
        /// </summary>
        public void IncrementStep()
        {
            _settings.IncrementStepSize();
            SettingsToView();
        }

        /// <summary>
        /// Handler for a the stepSize decrement event in the View.
        /// </summary>
        public void DecrementStep()
        {
            _settings.DecrementStepSize();
            SettingsToView();
        }

        /// <summary>
        /// Hander for a the filterBandwidth in the View.
        /// </summary>
        public void SetFilterBandwidth(int filterIndex)
        {
            // Zero and negative indices, such as -1 for no selection, are clamped to 0.
            if (filterIndex > 0)
            {
                _settings.FilterBandwidthIndex = (uint)filterIndex;
            }
            else
            {
                _settings.FilterBandwidthIndex = 0;
            }

            SettingsToView();
        }

        /// <summary>
        /// Returns the index of the widest filter bandwidth that is larger than the step size.
        /// </summary>
        /// <returns></returns>
        private uint GetOptimalFilterBandwidth()
        {
            // Searches from the last index down and returns the first bandwidth that, times 1000,
            // exceeds the resolution. For example bandwidths [10, 50] with resolution 20000 return
            // 1. It returns 0 when none qualifies or the list is empty.
            for (int i = (int)_settings.FilterBandwidths.Length - 1; i >= 0; i--)
            {
                if (_settings.FilterBandwidths[i] * 1000 > _settings.FreqResolution)
                    return (uint)(i);
            }
            return 0;
        }
    }
}
