using System;
namespace Main.Controls.Tools.Metronome
{
	public delegate void Done(object sender);
    
    public enum TimerMode
    {
        OneShot,
        Periodic
    }
    /// <summary>
    /// The minimum and maximum timer periods.
    /// </summary>
    public struct TimerCaps
    {
        public Int32 periodMin;
        public Int32 periodMax;
    }
}
