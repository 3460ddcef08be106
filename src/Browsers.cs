/*
 * Builds launchable browser entries and a helper that silences script errors in an embedded
 * WebBrowser. Browser pairs a display name with an executable path and exposes Open, a
 * BrowserCommand wrapping its Launch method. Executing Open therefore starts that executable with
 * the command parameter's text as its argument. The extension method uses reflection to reach the
 * control's non-public COM browser object and set its Silent property.
 */
using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

namespace jQueryPad__ {
    public class Browser {
        public string Name { get; set; }
        public string Path { get; set; }

        public ICommand Open { get; set; }

        public Browser(string name, string path) {
            Name = name;
            Path = path;
            Open = new BrowserCommand(Launch);
        }

        private void Launch(string url) {
            // Quoting the URL keeps a path that contains spaces as one argument.
            Process.Start(Path, "\"" + url + "\"");
        }
    }

    public class BrowserCommand: ICommand {
        private readonly Action<string> _callback;
        public event EventHandler CanExecuteChanged;
        public BrowserCommand(Action<string> callback) {
            _callback = callback;
        }

        /// <summary>
        /// Always executable, and CanExecuteChanged is never raised.
        /// </summary>
        public bool CanExecute(object parameter) {
            return true;
        }

        public void Execute(object parameter) {
            if (_callback != null)
                _callback(parameter.ToString());
        }
    }

    public static class WebBrowserExtensions {
        public static void SuppressScriptErrors(this WebBrowser webBrowser, bool hide) {
            FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2",
                BindingFlags.Instance | BindingFlags.NonPublic);

            // Either lookup can yield null, and both cases leave the control unchanged.
            if (fiComWebBrowser == null)
                return;

            object objComWebBrowser = fiComWebBrowser.GetValue(webBrowser);
            if (objComWebBrowser == null)
                return;
            objComWebBrowser.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, objComWebBrowser,
                new object[] { hide });
        }
    }

}
