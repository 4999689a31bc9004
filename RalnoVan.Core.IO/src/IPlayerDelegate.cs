/*
 * Declares callbacks that match DataWindow's four event signatures and its Enumerate handler, plus
 * hooks for resetting the model and updating the time span, alongside a PlayerState enum of
 * playback modes.
 */
using RalnoVan.Core;

namespace RalnoVan.Core.IO
{
    public interface IPlayerDelegate
    {
        void OnHeadDataAdded(object sender, DataWindowEventArgs args);
        void OnHeadDataRemoved(object sender, DataWindowEventArgs args);
        void OnTailDataAdded(object sender, DataWindowEventArgs args);
        void OnTailDataRemoved(object sender, DataWindowEventArgs args);
        void EnumerateDataHandler(SweepData sweepData);
        void BeginResetModel();
        void EndResetModel();
		void UpdateTimeSpan();
    }

    public enum PlayerState
    {
        Waiting, Playing, Paused, Stopped, Rewinding, FastForwarding, Updating,
    }
}
