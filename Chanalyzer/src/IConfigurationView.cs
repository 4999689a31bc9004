/*
 * Contract for a view of sweep configuration: frequency range, center, span, step, selected filter
 * bandwidth, sweep time and the list of bandwidths it can bind to.
 */
using System;

namespace Chanalyzer
{
    public interface IConfigurationView
    {
        float StartFrequency { get; set; }

        float StopFrequency { get; set; }

        float CenterFrequency { get; set; }

        float Span { get; set; }

        float StepSize { get; set; }

        int FilterBandwidth { get; set; }

        void BindFilterBandwidth(float[] bandwidths);

        TimeSpan SweepTime { get; set; }
    }
}
