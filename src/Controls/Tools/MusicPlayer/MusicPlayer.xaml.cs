/*
 * Wraps a WPF MediaPlayer for playing along with a chosen file. Opening a file first stops
 * anything playing, then loads the file and shows its name. The play button toggles between play
 * and stop, and the playing flag, not the player, decides which one happens. Reaching the end of
 * the media or closing both go through Stop, so the flag and the "Play" caption stay in step.
 */
namespace Main.Controls.Tools.MusicPlayer
{
    using System;
    using System.IO;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Microsoft.Win32;

    /// <summary>
    /// Plays an audio file from disk to play along with.
    /// </summary>
    public partial class MusicPlayer : UserControl
    {
        private readonly MediaPlayer player = new MediaPlayer();
        /// <summary>
        /// True between Play and the next Stop; whiteLabel2 shows "Stop" while it is true and
        /// "Play" otherwise.
        /// </summary>
        private bool playing;

        public MusicPlayer()
        {
            this.InitializeComponent();
            this.player.MediaEnded += new EventHandler(this.MediaEnded);
        }

        private void OpenClick(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Audio files|*.mp3;*.wma;*.wav;*.m4a|All files|*.*";

            // ShowDialog returns bool?, so a cancel and a null result both leave the current file
            // loaded.
            if (dialog.ShowDialog() == true)
            {
                // Resets the flag and caption before the new file is opened, so the button does
                // not still read "Stop" for a file that is not playing.
                this.Stop();
                this.player.Open(new Uri(dialog.FileName));
                this.label1.Content = Path.GetFileName(dialog.FileName);
            }
        }

        /// <summary>
        /// Toggles between playing and stopped; nothing happens before a file is opened.
        /// </summary>
        private void PlayClick(object sender, MouseButtonEventArgs e)
        {
            if (this.playing)
            {
                this.Stop();
            }
            else if (this.player.Source != null)
            {
                this.player.Play();
                this.playing = true;
                this.whiteLabel2.TextContent = "Stop";
            }
        }

        /// <summary>
        /// MediaPlayer.Stop also rewinds, so the next Play starts from the beginning.
        /// </summary>
        private void Stop()
        {
            this.player.Stop();
            this.playing = false;
            this.whiteLabel2.TextContent = "Play";
        }

        /// <summary>
        /// Without this, the flag would stay true after the track ends, and the next click would
        /// stop instead of playing.
        /// </summary>
        private void MediaEnded(object sender, EventArgs e)
        {
            this.Stop();
        }

        private void CloseClick(object sender, MouseButtonEventArgs e)
        {
            this.Stop();
        }
    }
}
