/*
 * Tracks at most one active Mekanik across the tuner. Checking a different one fades the previous
 * one in and makes the new one current, while checking the current one again clears it. Stop stops
 * the current one and clears it.
 */
namespace Main.Controls.Tools.Tuner
{
    internal class Helper
    {
        private static Mekanik mekanik;

        public static void Check(Mekanik sender)
        {
            if (mekanik == null)
            {
                mekanik = sender;
            }
            else if (sender != mekanik)
            {
                mekanik.FadeIn();
                mekanik = sender;
            }
            else
            {
                mekanik = null;
            }
        }

        public static void Stop()
        {
            if (mekanik != null)
            {
                mekanik.Stop();
                mekanik = null;
            }
        }
    }
}
