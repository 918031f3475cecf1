/*
 * Checks that the shipped sound data loads and that every cue name the program builds exists. The
 * string count comes from the "String:" lines of the instrument's Settings.tmt, and the sampled
 * frets come from its "Files:" line. The banks are created by relative paths and disposed in
 * reverse order by the using blocks.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Main.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Loads the sound banks as App does, by the same relative paths, then fetches every cue
        /// the program plays for the shipped instrument.
        /// </summary>
        [Fact]
        public void TheShippedDataLoadsAndEveryCueIsThere()
        {
            string[] settings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "Instruments", "Belrono", "Settings.tmt"));
            int strings = settings.Count(line => line.StartsWith("String:"));
            // Substring(6) drops "Files:", and TrimEnd(',') removes a trailing comma so Split
            // yields no empty name; "Files:0,5," gives {"0", "5"}.
            string[] frets = settings.Single(line => line.StartsWith("Files:")).Substring(6).TrimEnd(',').Split(',');

            using (AudioEngine engine = new AudioEngine("Data\\Shared\\Audio.xgs"))
            using (WaveBank guiWavebank = new WaveBank(engine, "Data\\Shared\\GUI.xwb"))
            using (SoundBank guiSoundbank = new SoundBank(engine, "Data\\Shared\\GUI.xsb"))
            using (SoundBank instrumentSoundbank = new SoundBank(engine, "Data\\Instruments\\Belrono\\Belrono.xsb"))
            using (WaveBank instrumentWavebank = new WaveBank(engine, "Data\\Instruments\\Belrono\\Belrono.xwb"))
            {
                foreach (string name in new[] { "click", "tik", "tik2" })
                    guiSoundbank.GetCue(name).Dispose();
                // Fetching each name is the check. SetVariable exercises PitchChange, which the
                // fork and each played note set.
                guiSoundbank.GetCue("fork").SetVariable("PitchChange", 3);

                for (int s = 1; s <= strings; s++)
                {
                    // Cue names are "<string>_loop" for the tuner and "<string>_<fret>" for notes,
                    // with strings numbered from 1.
                    instrumentSoundbank.GetCue(s + "_loop").Dispose();
                    foreach (string fret in frets)
                        instrumentSoundbank.GetCue(s + "_" + fret).SetVariable("PitchChange", -2);
                }

                // Plays the last string's highest sample with a pitch shift and checks that it
                // reports playing immediately after Play.
                Cue note = instrumentSoundbank.GetCue(strings + "_" + frets[frets.Length - 1]);
                note.SetVariable("PitchChange", 2);
                note.Play();
                Assert.True(note.IsPlaying);
                note.Stop(AudioStopOptions.Immediate);
            }
        }
    }
}
