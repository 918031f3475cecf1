namespace Main.Controls.Tools.Metronome
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows multimedia timer. Period and Resolution are in milliseconds, and Tick is raised
    /// on the timer's own thread.
    /// </summary>
    public class Timer
    {
        private static TimerCaps caps;
        private int timerID;
        private int period;
        private int resolution;
        private TimerMode mode;
        private volatile bool isRunning;

        /// <summary>
        /// Held in a field so the delegate handed to winmm is not collected while the timer runs.
        /// </summary>
        private TimeProc timeProc;

        public event EventHandler Tick;

        static Timer()
        {
            timeGetDevCaps(ref caps, Marshal.SizeOf(typeof(TimerCaps)));
        }

        public Timer()
        {
            this.mode = TimerMode.Periodic;
            this.period = caps.periodMin;
            this.resolution = 1;
            this.timeProc = new TimeProc(this.TimerCallback);
        }

        /// <summary>
        /// Must lie within the device's minimum and maximum period.
        /// </summary>
        public int Period
        {
            get { return this.period; }
            set
            {
                if (value < caps.periodMin || value > caps.periodMax)
                {
                    throw new ArgumentOutOfRangeException("Period", value, "Outside the timer's range.");
                }

                this.period = value;
            }
        }

        /// <summary>
        /// 0 asks for the greatest accuracy.
        /// </summary>
        public int Resolution
        {
            get { return this.resolution; }
            set { this.resolution = value; }
        }

        public TimerMode Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        public bool IsRunning
        {
            get { return this.isRunning; }
        }

        public void Start()
        {
            if (this.isRunning)
            {
                return;
            }

            // TimerMode's values are winmm's TIME_ONESHOT and TIME_PERIODIC.
            this.timerID = timeSetEvent(this.period, this.resolution, this.timeProc, IntPtr.Zero, (int)this.mode);
            if (this.timerID == 0)
            {
                throw new InvalidOperationException("The multimedia timer could not be started.");
            }

            this.isRunning = true;
        }

        public void Stop()
        {
            if (this.isRunning)
            {
                timeKillEvent(this.timerID);
                this.isRunning = false;
            }
        }

        private void TimerCallback(int id, int msg, IntPtr user, IntPtr param1, IntPtr param2)
        {
            // A one-shot timer is done after its single tick.
            if (this.mode == TimerMode.OneShot)
            {
                this.isRunning = false;
            }

            EventHandler tick = this.Tick;
            if (tick != null)
            {
                tick(this, EventArgs.Empty);
            }
        }

        [DllImport("winmm.dll")]
        private static extern int timeGetDevCaps(ref TimerCaps caps, int sizeOfTimerCaps);

        [DllImport("winmm.dll")]
        private static extern int timeSetEvent(int delay, int resolution, TimeProc proc, IntPtr user, int mode);

        [DllImport("winmm.dll")]
        private static extern int timeKillEvent(int id);
    }
}
