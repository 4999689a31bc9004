using System;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Carries the state a data player has just entered.
    /// </summary>
    public class PlayerEventArgs : EventArgs
    {
        PlayerState _state;

        public PlayerState State
        {
            get { return _state; }
        }

        public PlayerEventArgs(PlayerState state)
        {
            _state = state;
        }
    }
}
