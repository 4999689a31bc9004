/*
 * Contract for editing sweep settings: start, stop, center with span, step size and its
 * increments, and filter bandwidth chosen by index.
 */
using RalnoVan.WiSpy;

namespace Chanalyzer
{
    public interface IConfigurationController
    {
        ISweepSettings Settings { get; set; }

        void SetCenter(float center, float span);

        void SetFilterBandwidth(int filterIndex);

        void SetStart(float start);

        void SetStep(float stepSize);

        void IncrementStep();

        void DecrementStep();

        void SetStop(float stop);
    }
}
