/*
 * Plays cues from two XNA sound banks through one shared static Cue, so starting any sound first
 * stops and disposes the one still playing. PlayLoop works as a toggle: a second call with the
 * same name only stops the sound. Play always starts its cue, optionally with a PitchChange
 * variable.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Runtime;

namespace Main.Common.Audio
{
    public class GUI
    {
        private static Cue cue;
        private static string prevName;
        
        public static void PlayLoop(string freq)
        {
            if ((cue != null) && (!cue.IsDisposed))
            {
                Stop();
            }
 
            // Example: PlayLoop("A") plays A; PlayLoop("A") again only stops it and clears
            // prevName, so a third call plays A again.
            if (freq != prevName)
            {
                cue = App.instrumentSoundbank.GetCue(freq);
                cue.Play();
                prevName = freq;
            }
            else
                prevName = string.Empty;
           
        }

        public static void Play(string fileName)
        {
            if ((cue != null) && (!cue.IsDisposed))
            {
                Stop();
            }
            cue = App.guiSoundbank.GetCue(fileName);
            cue.Play();
           
        }

        public static void Play(string fileName, int pitch)
        {
            if ((cue != null) && (!cue.IsDisposed))
            {
                Stop();
            }
            cue = App.guiSoundbank.GetCue(fileName);
            cue.SetVariable("PitchChange", pitch);
            cue.Play();
        }
        
        /// <summary>
        /// Callers check that cue is set and not disposed before calling this.
        /// </summary>
        public static void Stop()
        {
            cue.Stop(AudioStopOptions.Immediate);
            cue.Dispose();
        }
    }
}
