/*
 * Declares a sender-only callback plus types matching the multimedia timer API: its callback
 * signature, one-shot and periodic modes, and min/max period capabilities.
 */
using System;
namespace Main.Controls.Tools.Metronome
{
	public delegate void Done(object sender);
	/// <summary>
	/// The multimedia timer's callback (winmm's TIMECALLBACK).
	/// </summary>
	public delegate void TimeProc(int id, int msg, IntPtr user, IntPtr param1, IntPtr param2);
    
    public enum TimerMode
    {
        OneShot,
        Periodic
    }
    public struct TimerCaps
    {
        public Int32 periodMin;
        public Int32 periodMax;
    }
}
