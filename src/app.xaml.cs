/*
 * Starts the application with a splash screen and holds the tool controls and audio objects that
 * the whole program shares. The static fields create these controls and load the shared GUI sound
 * banks when the type initialises. At startup, the first command-line argument names the
 * instrument; that name builds the settings and list paths and loads the instrument's sound banks.
 * It then reads the settings into the instrument and sets up the tuner and chord chart. A 50 ms
 * timer keeps the audio engine updated for as long as the application runs.
 */
#region Using directives
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Text;

using Main.Controls.Tools.Sponsor;
using Main.Common;
using Main.Controls;
using Main.Controls.Tools.Metronome;
using Main.Controls.Tools.MusicPlayer;
using Main.Controls.Tools.About;
using Main.Controls.Tools.Tuner;
using Main.Controls.Tools.Chords;
using Main.Controls.Tools.Quitter;
using Main.Controls.Menu;
#endregion

namespace Main
{
    public partial class App
    {
        #region Variables & Constructor
        public const string Version = "3.0.3";

        /// <summary>
        /// One instance of each tool is shared by the whole program and created when the App type
        /// initialises.
        /// </summary>
        public readonly static Schertler sponsor = new Schertler();
        public readonly static Instrument instrument = new Instrument();
        public readonly static Fader fader = new Fader();
        public readonly static MusicPlayer player = new MusicPlayer();
        public readonly static Metronome metronome = new Metronome();
        public readonly static About aboutTool = new About();
        public readonly static Tuner tuner = new Tuner();
        public readonly static ChordChart chords = new ChordChart();
        public readonly static Quitter quit = new Quitter();
        public readonly static MainMenu menu = new MainMenu();

        /// <summary>
        /// These stay empty until ReadCommandLine fills them, which happens only when an instrument
        /// name is known.
        /// </summary>
        public static StringBuilder ChordPath = new StringBuilder();
        public static StringBuilder ScalesPath = new StringBuilder();
        public static StringBuilder SettingsFile = new StringBuilder();
        public static string CommandLine = string.Empty;
        public static string AppTitle = string.Empty;

        public readonly static string UserPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
            "\\The Belrono Tool\\";

        public readonly static string ApplicationPath =
            AppDomain.CurrentDomain.BaseDirectory + "\\Data\\Instruments\\";

        /// <summary>
        /// These relative paths resolve against the program's folder (MonoGame's TitleContainer).
        /// They load while the App type initialises, so the shared XACT files must be there before
        /// any App member is used.
        /// </summary>
        private readonly static AudioEngine Engine = new AudioEngine("Data\\Shared\\Audio.xgs");
        private readonly static WaveBank guiWavebank = new WaveBank(Engine, "Data\\Shared\\GUI.xwb");
        public readonly static SoundBank guiSoundbank = new SoundBank(Engine, "Data\\Shared\\GUI.xsb");
        /// <summary>
        /// These are loaded only when an instrument is named.
        /// </summary>
        public static SoundBank instrumentSoundbank;
        private static WaveBank instrumentWavebank;

        public App()
        {
            SplashScreen ss = new SplashScreen("Images/splash.png");
            // Arguments are autoClose and topMost: the splash closes itself once the application
            // has loaded and stays on top until then.
            ss.Show(true, true);
        }
        #endregion

        #region App on start
        protected override void OnStartup(StartupEventArgs e)
        {
            ReadCommandLine(e);
            StartAudioUpdates();
        }

        /// <summary>
        /// Outside an XNA Game nothing updates the audio: finished sounds are only handed back by
        /// FrameworkDispatcher.Update, and without it playing stops after a few hundred cues.
        /// </summary>
        private void StartAudioUpdates()
        {
            DispatcherTimer audioTimer = new DispatcherTimer();
            // 50 ms gives 20 updates a second.
            audioTimer.Interval = TimeSpan.FromMilliseconds(50);
            audioTimer.Tick += delegate
            {
                Engine.Update();
                FrameworkDispatcher.Update();
            };
            audioTimer.Start();
        }

        private void ReadCommandLine(StartupEventArgs e)
        {
            FileInfo fileInfo = null;
            if (e.Args.Length > 0)
            {
                // For example, the argument "Guitar" checks ApplicationPath +
                // "Guitar\Settings.tmt". CommandLine is set even when that file does not exist.
                fileInfo = new FileInfo(ApplicationPath + e.Args[0] + "\\Settings.tmt");
                CommandLine = e.Args[0];
            }

            if (fileInfo == null || !fileInfo.Exists)
            {
                // An Input is created when there is no argument or when the settings file is
                // missing.
                new Input();
            }

            if (!string.IsNullOrEmpty(CommandLine))
            {
                // For "Guitar", this gives "The Guitar Tool".
                AppTitle = string.Format("The {0} Tool", CommandLine);

                SettingsFile.Append(ApplicationPath);
                SettingsFile.Append(CommandLine);
                SettingsFile.Append("\\Settings.tmt");

                // For example, UserPath + "Guitar Chords.txt", and for scales, "Guitar
                // Scales.txt".
                ChordPath.Append(UserPath);
                ChordPath.Append(CommandLine);
                ChordPath.Append(" Chords.txt");

                ScalesPath.Append(UserPath);
                ScalesPath.Append(CommandLine);
                ScalesPath.Append(" Scales.txt");

                // Saving writes a name only under its "key:X:" header, so a missing list starts
                // as the template with one header per key.
                Directory.CreateDirectory(UserPath);
                CreateList(ChordPath.ToString());
                CreateList(ScalesPath.ToString());

                string instrumentPath = "Data\\Instruments\\" + CommandLine + "\\";
                // The folder and both bank files share the instrument name. For example, "Belrono"
                // loads Data\Instruments\Belrono\Belrono.xsb and Belrono.xwb.
                instrumentSoundbank = new SoundBank(Engine,
                    instrumentPath + CommandLine + ".xsb");
                instrumentWavebank = new WaveBank(Engine,
                    instrumentPath + CommandLine + ".xwb");

                // The banks load before the instrument; the tuner and chord chart are set up only
                // after instrument.Setup.
                CreateInstrument(CommandLine);

                tuner.Setup();
                chords.Setup();
            }
        }

        private void CreateList(string path)
        {
            // An existing list is never overwritten.
            if (!Reader.Exists(path))
            {
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + "Data\\Shared\\Empty list.txt", path);
            }
        }

        private void CreateInstrument(string CommandLine)
        {
            // Each line of the settings file goes through ApplyInstrumentSettings before Setup
            // runs.
            Reader.Read(SettingsFile.ToString(), ApplyInstrumentSettings);
            instrument.Setup();
        }

        private void ApplyInstrumentSettings(string input)
        {
            // Checks use Contains and the first match wins. "StringDoubles" must be tested before
            // "String", or a StringDoubles line would be added as a string. Lines matching none of
            // the checks are ignored.
            if (input.Contains("NoBinding"))
            {
                instrument.SizeOfBinding = 0;
                return;
            }
            else if (input.Contains("StringDoubles"))
            {
                instrument.StringDoubles = true;
                return;
            }
            else if (input.Contains("TypeOfWood"))
            {
                instrument.TypeOfWood = 1;
                return;
            }
            else if (input.Contains("SmallNote"))
            {
                instrument.NoteSize = 33;
                return;
            }
            else if (input.Contains("String"))
            {
                // Everything after the first colon is passed on, so "String:X" adds "X".
                instrument.AddString(input.Substring(input.IndexOf(':') + 1));
                return;
            }
            else if (input.Contains("Files"))
            {
                instrument.AddFiles(input.Substring(input.IndexOf(':') + 1));
                return;
            }
        }
        #endregion
    }
}
