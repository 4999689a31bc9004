/*
 * Moves a data window through time on a background thread, using a small state machine to decide
 * how each elapsed interval moves the window. The constructor hooks the window's head and tail
 * events to the player delegate, starts in a waiting state and launches a thread that wakes every
 * 100 ms, measures the wall-clock time since its previous wake and hands it to the current state's
 * Execute. Public commands such as Play, Pause and Rewind take the object lock and forward to the
 * current state, which decides whether to switch and to which state. Each switch raises
 * PlayerStateChanged. Changing the time span wraps the resize in BeginUpdate and EndUpdate, which
 * freezes playback and rebuilds the delegate's data before the previous state resumes. Terminate
 * or Dispose signals the stop event and joins the thread.
 */
using System;
using System.Threading;
using System.Runtime.CompilerServices;

using RalnoVan.Utils;
using RalnoVan.Core.Utils;

namespace RalnoVan.Core.IO
{
    /// <summary>
    /// Advances the data window over time according to the current player state.
    /// </summary>
    public class DataPlayer : IDisposable
    {
        /// <summary>
        /// Every state implements every command: the command methods choose the next state, and
        /// Execute applies one tick of elapsed time to the window.
        /// </summary>
        private interface IStateContext
        {        
            PlayerState State { get; }
            void Play(DataPlayer player);
            void Play2x(DataPlayer player);
            void Stop(DataPlayer player);
            void Pause(DataPlayer player);
            void Rewind(DataPlayer player);
            void BeginUpdate(DataPlayer player);
            void EndUpdate(DataPlayer player);
            void Execute(DataPlayer player, TimeSpan timeChange);
        }

        /// <summary>
        /// Default behavior for all states: a command switches to a new state object only when the
        /// player is not already in that state. Repeating a command therefore neither replaces the
        /// state nor raises PlayerStateChanged again. EndUpdate and Execute do nothing unless
        /// overridden.
        /// </summary>
        private class StateAdapter : IStateContext
        {
            private PlayerState _state;

            public StateAdapter(PlayerState state)
            {
                this._state = state;
            }

            public PlayerState State
            {
                get { return _state; }
            }

            public virtual void Play(DataPlayer player)
            {
                if (PlayerState.Playing != State)
                    player.SetState(new PlayState());
            }

            public virtual void Stop(DataPlayer player)
            {
                if (PlayerState.Stopped != State)
                    player.SetState(new StopState());
            }

            public virtual void Pause(DataPlayer player)
            {
                // The current state object is handed to PauseState so that a later Play or Rewind
                // can resume it.
                if (PlayerState.Paused != State)
                    player.SetState(new PauseState(this));
            }

            public virtual void Rewind(DataPlayer player)
            {
                if (PlayerState.Rewinding != State)
                    player.SetState(new RewindState());
            }

            public virtual void Play2x(DataPlayer player)
            {
                if (PlayerState.FastForwarding != State)
                    player.SetState(new Play2xState());
            }

            public virtual void BeginUpdate(DataPlayer player)
            {
                // Remembers the current state so EndUpdate can restore it; a BeginUpdate issued
                // while already updating keeps the first remembered state.
                if (PlayerState.Updating != State)
                    player.SetState(new UpdateState(this));
            }

            public virtual void EndUpdate(DataPlayer player)
            {
                // do nothing
            }

            public virtual void Execute(DataPlayer player, TimeSpan timeChange)
            {
                // do nothing
            }
        }

        /// <summary>
        /// The initial state polls on each tick until the window has data, then initializes the
        /// window and switches straight to fast-forward rather than normal play.
        /// </summary>
        private class WaitState : StateAdapter
        {
            public WaitState() : base(PlayerState.Waiting)
            {            
            }

            public override void Execute(DataPlayer player, TimeSpan timeChange)
            {
                if (player.DataWindow.HasData)
                {
                    player.DataWindow.Initialize();
                    player.SetState(new Play2xState());
                }
            }
        }

        private class PlayState : StateAdapter
        {
            public PlayState()
                : base(PlayerState.Playing)
            {
            }

            public override void Execute(DataPlayer player, TimeSpan timeChange)
            {
                // Moves forward by the wall-clock time elapsed since the previous tick, about 100
                // ms per tick.
                player.DataWindow.Move(timeChange);
            }
        }

        private class StopState : StateAdapter
        {
            public StopState()
                : base(PlayerState.Stopped)
            {        
            }
        }

        private class RewindState : StateAdapter
        {
            public RewindState()
                : base(PlayerState.Rewinding)
            {
            }

            public override void Execute(DataPlayer player, TimeSpan timeChange)
            {
                // Moves backward by the same elapsed interval that PlayState moves forward.
                player.DataWindow.Move(-timeChange);
                // Rewinding stops by itself once the window reaches the start of the data. The
                // tail edge is checked when the window is locked; otherwise the head edge is
                // checked.
                if ((player.WindowLocked && player.TailTime.Equals(player.DataStartTime)) || player.HeadTime.Equals(player.DataStartTime))            
                    player.SetState(new StopState());            
            }
        }

        private class Play2xState : StateAdapter
        {
            public Play2xState()
                : base(PlayerState.FastForwarding)
            {
            }

            public override void Execute(DataPlayer player, TimeSpan timeChange)
            {
                // Doubles the elapsed interval, so a 100 ms tick moves the window 200 ms.
                player.DataWindow.Move(timeChange + timeChange);
            }
        }

        private class PauseState : StateAdapter
        {
            private IStateContext _lastState;

            public PauseState(IStateContext currentState)
                : base(PlayerState.Paused)
            {
                _lastState = currentState;
            }

            /// <summary>
            /// Resumes the same PlayState instance that was active before the pause; if the pause
            /// came from rewind or fast-forward, a new PlayState is started instead.
            /// </summary>
            public override void Play(DataPlayer player)
            {
                PlayState lastPlayState = _lastState as PlayState;
                if (null != lastPlayState)
                    player.SetState(lastPlayState);
                else
                    player.SetState(new PlayState());
            }

            public override void Rewind(DataPlayer player)
            {            
                // Mirrors Play: reuses the remembered state only if it was rewinding.
                RewindState lastReverseState = _lastState as RewindState;
                if (null != lastReverseState)
                    player.SetState(_lastState);
                else
                    player.SetState(new RewindState());
            }        
        }

        /// <summary>
        /// Freezes playback during a window update. Because Execute is not overridden, ticks do not
        /// move the window until EndUpdate restores the remembered state.
        /// </summary>
        private class UpdateState : StateAdapter
        {
            private IStateContext _lastState;

            public UpdateState(IStateContext currentState)
                : base(PlayerState.Updating)
            {
                _lastState = currentState;
            }

            public override void EndUpdate(DataPlayer player)
            {
                player.SetState(_lastState);
            }
        }

        /// <summary>
        /// Inclusive bounds enforced by the TimeSpan setter; the step ladders in IncreaseTimeSpan
        /// and DecreaseTimeSpan stay within them.
        /// </summary>
        private static TimeSpan MinTimeSpan = TimeSpan.FromMinutes(1);
        private static TimeSpan MaxTimeSpan = TimeSpan.FromMinutes(60);

        public event EventHandler<PlayerEventArgs> PlayerStateChanged;

        /// <summary>
        /// The window that the states move; the public accessors reach it only under lock(this).
        /// </summary>
        private DataWindow _dataWindow;
        private IPlayerDelegate _dataHandler;

        // speed state machine context, points to a state object
        private volatile IStateContext _context;
        // playback thread
        private Thread _playThread;
        // event to stop playback thread
        private ManualResetEvent _stopEvent;

        /// <summary>
        /// Ensures Dispose terminates the thread and releases resources only once.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Constructs a DataPlayer 
        /// </summary>
        /// <param name="dataWindow"></param>
        /// <param name="dataHandler"></param>
        public DataPlayer(DataWindow dataWindow, IPlayerDelegate dataHandler)
        {
            _dataWindow = dataWindow;
            _dataHandler = dataHandler;
            // Hooks the window events and starts the play thread, so the player is already running
            // in the waiting state when the constructor returns.
            Initialize();
        }

        private DataWindow DataWindow
        {
            get { return _dataWindow; }
        }

        public DataHeader DataHeader
        {
            get
            {
                DataHeader header;
                // Window reads and writes take lock(this), the same lock used by state commands
                // and time span changes, so they never interleave with a resize.
                lock (this)
                {
                    header = _dataWindow.Header;
                }
                return header;
            }
        }

        /// <summary>
        /// MinValue means no tick has happened yet; only the play thread reads and writes this
        /// field.
        /// </summary>
        private DateTime _lastTick = DateTime.MinValue;
        private volatile float _playSpeed = 1.0f;
        public float PlaySpeed
        {
            get { return _playSpeed; }
            set { _playSpeed = value; }
        }

        /// <summary>
        /// Besides being exposed, the lock flag decides which window edge RewindState compares
        /// against the data start.
        /// </summary>
        public bool WindowLocked
        {
            get
            {
                bool locked;

                lock (this)
                {
                    locked = _dataWindow.Locked;
                }

                return locked;
            }
            set
            {
                lock (this)
                {
                    _dataWindow.Locked = value;
                }
            }

        }

        /// <summary>
        /// Gets the current player state.
        /// </summary>
        public PlayerState State
        {
            get
            {
                PlayerState state;

                lock (this)
                {
                    state = _context.State;
                }

                return state;
            }
        }

        /// <summary>
        /// Gets the time where the player (or log file) starts.
        /// </summary>
        public DateTime DataStartTime
        {
            get
            {
                DateTime time;
                
                lock (this)
                {
                    time = _dataWindow.DataStartTime;
                }

                return time;
            }
        }

        /// <summary>
        /// Gets the time where the player (or log file) ends.
        /// </summary>
        public DateTime DataEndTime
        {
            get
            {
                DateTime time;
                
                lock (this)
                {
                    time = _dataWindow.DataEndTime;
                }

                return time;
            }
        }

        /// <summary>
        /// Gets and sets the time that represents the front leading edge of the data window.
        /// </summary>
        public DateTime HeadTime
        {
            get
            {
                DateTime result;
                
                lock (this)
                {
                    result = _dataWindow.HeadTime;
                }

                return result;
            }
            set
            {
                lock (this)
                {
                    _dataWindow.HeadTime = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the time that represents the far trailing edge of the data window.
        /// </summary>
        public DateTime TailTime
        {
            get
            {
                DateTime result;
                
                lock (this)
                {
                    result = _dataWindow.TailTime;
                }

                return result;
            }
            set
            {
                lock (this)
                {
                    _dataWindow.TailTime = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the time span of the data window.
        /// </summary>
        public TimeSpan TimeSpan
        {
            get
            {
                TimeSpan time;

                lock (this)
                {
                    time = _dataWindow.TimeSpan;
                }

                return time;
            }
            set
            {
                lock (this)
                {
                    // Ignores values equal to the current span or outside 1 to 60 minutes; setting
                    // 90 minutes, for example, leaves the span unchanged and starts no update.
                    if (value != _dataWindow.TimeSpan && value >= MinTimeSpan && value <= MaxTimeSpan)
                    {
                        // BeginUpdate and EndUpdate take lock(this) again, which works because
                        // Monitor locks are reentrant. The play thread cannot read the state until
                        // the whole resize finishes.
                        BeginUpdate();                        
                        _dataWindow.TimeSpan = value;
                        // The delegate is told about the new span first. Then every item in the
                        // resized window is replayed to it through EnumerateDataHandler, between
                        // BeginResetModel and EndResetModel.
                        _dataHandler.UpdateTimeSpan();
                        _dataWindow.Enumerate(_dataHandler.EnumerateDataHandler);
                        EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Increases the player's time span by a non-uniform delta.
        /// </summary>
        public void IncreaseTimeSpan()
        {
            // Truncates to whole minutes, so 90 seconds counts as 1 and steps up to 2. The ladder
            // is 1, 2, 5, 10, 20, 30, 45, 60; at 60 or above no branch matches and the span is
            // left alone.
            int currentMinutes = (int)this.TimeSpan.TotalMinutes;
            if (currentMinutes <= 1)
                this.TimeSpan = TimeSpan.FromMinutes(2);
            else if (currentMinutes <= 2)
                this.TimeSpan = TimeSpan.FromMinutes(5);
            else if (currentMinutes <= 5)
                this.TimeSpan = TimeSpan.FromMinutes(10);
            else if (currentMinutes <= 10)
                this.TimeSpan = TimeSpan.FromMinutes(20);
            else if (currentMinutes <= 20)
                this.TimeSpan = TimeSpan.FromMinutes(30);
            else if (currentMinutes <= 30)
                this.TimeSpan = TimeSpan.FromMinutes(45);
            else if (currentMinutes <= 45)
                this.TimeSpan = TimeSpan.FromMinutes(60);

        }

        /// <summary>
        /// Decreases the player's time span by a non-uniform delta.
        /// </summary>
        public void DecreaseTimeSpan()
        {
            // Steps down the same ladder, so 7 minutes becomes 5 and anything above 45 becomes 45.
            // Both 1 and 2 minutes become 1, and the setter ignores an unchanged value.
            int currentMinutes = (int)this.TimeSpan.TotalMinutes;
            if (currentMinutes <= 2)
                this.TimeSpan = TimeSpan.FromMinutes(1);
            else if (currentMinutes <= 5)
                this.TimeSpan = TimeSpan.FromMinutes(2);
            else if (currentMinutes <= 10)
                this.TimeSpan = TimeSpan.FromMinutes(5);
            else if (currentMinutes <= 20)
                this.TimeSpan = TimeSpan.FromMinutes(10);
            else if (currentMinutes <= 30)
                this.TimeSpan = TimeSpan.FromMinutes(20);
            else if (currentMinutes <= 45)
                this.TimeSpan = TimeSpan.FromMinutes(30);
            else  this.TimeSpan = TimeSpan.FromMinutes(45);
        }

        /// <summary>
        /// Sets the player state to Play
        /// </summary>
        public void Play()
        {
            lock (this)
            {
                // The current state decides whether a transition happens at all, so calling Play
                // while already playing does nothing.
                _context.Play(this);
            }
        }

        /// <summary>
        /// Sets the player state to Stop.
        /// </summary>
        public void Stop()
        {

            lock (this)
            {
                _context.Stop(this);
            }
        }

        /// <summary>
        /// Sets the player state to Pause.
        /// </summary>
        public void Pause()
        {
            lock (this)
            {
                _context.Pause(this);
            }
        }

        /// <summary>
        /// Sets the player state to Rewind.
        /// </summary>
        public void Rewind()
        {
            lock (this)
            {
                _context.Rewind(this);
            }
        }

        /// <summary>
        /// Sets the player state to Play2x.
        /// </summary>
        public void Play2x()
        {
            lock (this)
            {
                _context.Play2x(this);
            }
        }


        /// <summary>
        /// Sets the player state to update and clears its contents.
        /// </summary>
        public void BeginUpdate()
        {
            lock (this)
            {
                // Switching to UpdateState first stops ticks from moving the window before the
                // window and delegate start their update outside the lock.
                _context.BeginUpdate(this);
            }
            _dataWindow.BeginUpdate();

            _dataHandler.BeginResetModel();
        }

        /// <summary>
        /// Restores the player state to its previous value and reset its contents.
        /// </summary>
        public void EndUpdate()
        {
            // Runs in the reverse order of BeginUpdate: the delegate and the window finish first,
            // then the remembered state is restored and announced.
            _dataHandler.EndResetModel();

            _dataWindow.EndUpdate();
            lock (this)
            {
                _context.EndUpdate(this);
            }

        }

        /// <summary>
        /// Terminates the player's playback thread.
        /// </summary>
        public void Terminate()
        {
            // Signaling the stop event makes the play thread's WaitAny return index 0 instead of
            // timing out, which ends its loop; Join then blocks until the thread has exited.
            _stopEvent.Set();
            UnhookEvents();
            _playThread.Join();
        }

        /// <summary>
        /// Saves the current window contents to a specified destination. 
        /// </summary>        
        public void SaveWindow(string destination)
        {
            // Each save uses a new DataArchiver, which writes the current window to the given
            // destination.
            DataArchiver zip = new DataArchiver();
            zip.SaveWindow(_dataWindow, destination);
        }

        /// <summary>
        /// Deallocates player resources 
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                // Terminate joins the play thread before the window is disposed, so no tick can
                // move a disposed window.
                Terminate();
                _dataWindow.Dispose();
                _stopEvent.Close();
                _disposed = true;
                GC.SuppressFinalize(this);
            }
        }

        private void UnhookEvents()
        {
            // Removes exactly the four handlers added in Initialize, so the window stops calling
            // into the delegate after termination.
            _dataWindow.HeadDataAdded -= _dataHandler.OnHeadDataAdded;
            _dataWindow.HeadDataRemoved -= _dataHandler.OnHeadDataRemoved;
            _dataWindow.TailDataAdded -= _dataHandler.OnTailDataAdded;
            _dataWindow.TailDataRemoved -= _dataHandler.OnTailDataRemoved;
        }

        private void Initialize()
        {
            _dataWindow.HeadDataAdded += _dataHandler.OnHeadDataAdded;
            _dataWindow.HeadDataRemoved += _dataHandler.OnHeadDataRemoved;
            _dataWindow.TailDataAdded += _dataHandler.OnTailDataAdded;
            _dataWindow.TailDataRemoved += _dataHandler.OnTailDataRemoved;

            // Playback starts in the waiting state. The stop event starts unsignaled, so the
            // thread keeps looping until Terminate.
            _context = new WaitState();
            _stopEvent = new ManualResetEvent(false);
            _playThread = new Thread(PlayThread);
            _playThread.Start();            
        }

        private void PlayThread()
        {
            WaitHandle[] waitHandleArray = new WaitHandle[] { _stopEvent };
            while (true)
            {
                // Blocks for up to 100 ms. A timeout counts as a tick, while a signal on the stop
                // event ends the loop.
                int index = WaitHandle.WaitAny(waitHandleArray, 100);

                if (index == WaitHandle.WaitTimeout)
                {                    
                    // check the time and advance the current window tail time
                    DateTime now = DateTime.Now;
                    // The first tick only records the time, because there is no earlier tick to
                    // measure from.
                    if (!_lastTick.Equals(DateTime.MinValue))
                    {                        
                        TimeSpan delta = now - _lastTick;                        
                        IStateContext context;
                        lock (this)
                        {
                            // The state is read under the lock, but Execute runs outside it, so
                            // commands from other threads are not blocked during a move. A command
                            // issued meanwhile takes effect on the next tick.
                            context = _context;
                        }
                        context.Execute(this, delta);                        
                    }
                    _lastTick = now;
                }
                else
                {
                    break;
                }
            }
            Console.WriteLine("PlayThread terminating.");
        }

        /// <summary>
        /// Replaces the current state and announces it. Commands call this while holding the lock,
        /// and WaitState and RewindState call it from the play thread during Execute.
        /// </summary>
        private void SetState(IStateContext context)
        {
            _context = context;
            OnStateChange(context.State);
        }

        private void OnStateChange(PlayerState state)
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler<PlayerEventArgs> changeState = PlayerStateChanged;
            if (changeState != null)
                EventsHelper.Fire(changeState, this, new PlayerEventArgs(state));
        }
    }
}
