/*
 * At startup, after the base startup runs, sets the license key for the AqiStar text box control.
 */
using System.Windows;

namespace jQueryPad__ {
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App: Application{
        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);

            AqiStar.TextBox.LicenseKey = @"YOUR-LICENSE-KEY";
        }
    }
}
