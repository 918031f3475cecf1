/*
 * A label with storyboard effects: FadeIn and FadeOut blur it in or out, Announce sets its text
 * and plays an announcement animation, and hovering plays a hover animation. The faded flag lets
 * FadeIn and FadeOut run only on a real change, and it turns off the hover animations while the
 * label is faded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Main.Common.Audio;
using System.Windows.Threading;
using Main.Properties;

namespace Main.Controls
{
    /// <summary>
    /// Interaction logic for WhiteLabel.xaml
    /// </summary>
    public partial class WhiteLabel : UserControl
    {
        private bool faded;

        public WhiteLabel()
        {
            InitializeComponent();
            
            MouseEnter += WhiteLabel_MouseEnter;
            MouseLeave += WhiteLabel_MouseLeave;
        }

        public void Align()
        {
            label1.HorizontalContentAlignment = HorizontalAlignment.Center;
        }

        public void FadeIn()
        {
            // Repeat calls do nothing, so a running storyboard is not restarted.
            if (faded)
            {
                faded = false;
                Storyboard sb = Resources["blurin"] as Storyboard;
                sb.Begin();
            }
        }

        public void Announce(string text)
        {
            // The text is set through the label's dispatcher before the announcement storyboard
            // starts.
            SetText(text);
            Storyboard sb = Resources["announcement"] as Storyboard;
            sb.Begin();
        }

        public void FadeOut()
        {
            if (!faded)
            {
                faded = true;
                Storyboard sb = Resources["blurout"] as Storyboard;
                sb.Begin();
            }
        }

        public string TextContent
        {
            // Reading and writing go straight to label1, unlike SetText, so this must run on the
            // UI thread.
            get { return label1.Content.ToString(); }
            set { label1.Content = value; }
        }

        public void SetText(string text)
        {
            label1.Dispatcher.Invoke
                        (System.Windows.Threading.DispatcherPriority.Normal,
                            new Action
                                (
                                    delegate()
                                    {
                                        label1.Content = text;
                                    }
                                ));    
        }

        private void WhiteLabel_MouseEnter(object sender, EventArgs e)
        {
            // Hover animations are skipped while the label is faded out.
            if (!faded)
            {
                Storyboard sb = Resources["FadeIn"] as Storyboard;
                sb.Begin();

            }
        }

        private void WhiteLabel_MouseLeave(object sender, EventArgs e)
        {
            if (!faded)
            {
                Storyboard sb = Resources["FadeOut"] as Storyboard;
                sb.Begin();
            }
        }
    }
}
