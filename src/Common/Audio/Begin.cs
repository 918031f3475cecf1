using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework.Audio;
using Main.Controls.Tools.Chords.Classes.PlayerItem;

namespace Main.Common.Audio
{
    /// <summary>
    /// Plays a chord or scale from the instrument's sound bank, note by note on a background
    /// thread. Each note sounds the cue "string_file" with PitchChange set to its distance from
    /// the sampled fret.
    /// </summary>
    public static class Begin
    {
        public static event FinishedEventHandler finished;

        private static readonly object sync = new object();
        private static readonly List<Cue> cues = new List<Cue>();
        private static ManualResetEvent stopSignal;

        public static bool IsPlaying
        {
            get { lock (sync) { return stopSignal != null; } }
        }

        /// <summary>
        /// Notes play in list order, GetPause() ms apart, and muted notes are skipped.
        /// </summary>
        public static void Play(PlayerItem item)
        {
            ManualResetEvent signal = new ManualResetEvent(false);
            lock (sync)
            {
                stopSignal = signal;
            }

            List<Note> notes = new List<Note>(item.Notes);
            int pause = item.GetPause();
            Thread thread = new Thread(delegate()
            {
                foreach (Note note in notes)
                {
                    if (note.FretNr == -1)
                        continue;
                    note.Play();
                    Sound(note);
                    if (signal.WaitOne(pause))
                        return;
                }
                Finish(signal);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Sounds one note at once.
        /// </summary>
        public static void Play(PlayNote playNote)
        {
            Sound(playNote.Note);
        }

        /// <summary>
        /// Ends the playing item and silences every cue that still sounds.
        /// </summary>
        public static void Stop()
        {
            lock (cues)
            {
                foreach (Cue cue in cues)
                {
                    cue.Stop(AudioStopOptions.Immediate);
                    cue.Dispose();
                }
                cues.Clear();
            }

            ManualResetEvent signal;
            lock (sync)
            {
                signal = stopSignal;
            }
            if (signal != null)
            {
                signal.Set();
                Finish(signal);
            }
        }

        /// <summary>
        /// Only the item that is still current reports its end, once.
        /// </summary>
        private static void Finish(ManualResetEvent signal)
        {
            lock (sync)
            {
                if (stopSignal != signal)
                    return;
                stopSignal = null;
            }
            if (finished != null)
                finished();
        }

        private static void Sound(Note note)
        {
            Cue cue = App.instrumentSoundbank.GetCue(note.StringNr + "_" + note.FileNr);
            cue.SetVariable("PitchChange", note.Pitch);
            cue.Play();
            lock (cues)
            {
                cues.RemoveAll(delegate(Cue old)
                {
                    if (!old.IsStopped)
                        return false;
                    old.Dispose();
                    return true;
                });
                cues.Add(cue);
            }
        }
    }
}
