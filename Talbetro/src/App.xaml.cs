/*
 * Records the running application in a static field at startup, sets the UI culture to match the
 * thread culture and shows the splash window. SwitchLanguage later changes both cultures on the
 * calling thread and tells subscribers.
 */
using System;
using System.Windows;

namespace Talbetro
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Set in OnStartup. It stays null until startup runs.
        /// </summary>
        public static App Instance = null;

        public event EventHandler LanguageChangedEvent;

        protected override void OnStartup(StartupEventArgs e)
        {
            Instance = this;
            base.OnStartup(e);

            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            SplashTalbetro spl = new SplashTalbetro();
            spl.Show();

        }

        public void SwitchLanguage(string inFiveCharLang)
        {
            // This compare is ordinal and case-sensitive. So "it-it" against a current "it-IT"
            // does not return early, and the culture is set again.
            if (System.Globalization.CultureInfo.CurrentCulture.Name.Equals(inFiveCharLang)) return;

            {
                var ci = new System.Globalization.CultureInfo(inFiveCharLang);
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
                System.Threading.Thread.CurrentThread.CurrentUICulture = ci;

                // Raised only after both cultures are set, so handlers already see the new
                // culture.
                if (LanguageChangedEvent != null) LanguageChangedEvent.Invoke(this, new EventArgs());
            }
        }
    }
}
