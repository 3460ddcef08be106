/*
 * Lets the user edit an HTML fragment and a JavaScript snippet, merges them into a template,
 * writes the page to disk and previews it in the embedded browser. F5, the Run button and Save,
 * including Ctrl+S, all end in LoadHtml. The template text, the temporary page path and the save
 * path are cached in fields. Once a save path is chosen, later runs write there instead of the
 * temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls;

namespace jQueryPad__ {
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow: Window {
        /// <summary>
        /// Temporary page path, created on the first run and reused by later runs.
        /// </summary>
        protected string temp = "";
        /// <summary>
        /// Empty until the save dialog returns a file name.
        /// </summary>
        protected string savePath = "";
        /// <summary>
        /// Template text, read from disk only while this is empty.
        /// </summary>
        protected string tpl = "";

        public MainWindow() {
            InitializeComponent();
            // GetBrowsers is an iterator, so the registry is read each time Browsers is
            // enumerated, not here.
            Browsers = GetBrowsers();

            // Bindings in the window resolve against its own properties, such as Browsers.
            this.DataContext = this;

        }

        public IEnumerable<Browser> Browsers { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            txtHtml.Text = @"<div id=""hello"">
    当前版本:1.12.31.36
</div>";
            txtJs.Text = @"$(function(){
     $(""#hello"").html(""Hello World"");
});";
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            if (e.Key == Key.F5) {
                LoadHtml();
            }

            // The mask test also accepts extra modifiers, so Ctrl+Shift+S saves too.
            if (e.Key == Key.S
                && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
                btnSave_Click(sender, e);
            }
        }

        private void btnRun_Click(object sender, RoutedEventArgs e) {
            LoadHtml();
        }

        protected void LoadHtml() {
            string currentDir = Environment.CurrentDirectory;
            // A directory like C:\app becomes C:\app\ before Templates\index.tpl is appended.
            if (!currentDir.EndsWith(@"\")) {
                currentDir = currentDir + @"\";
            }

            // Checked on every run, even when the template is already cached.
            if (!File.Exists(currentDir + @"Templates\index.tpl")) {
                MessageBox.Show("模板文件不存在，请检查index.tpl文件。");
                return;
            }

            if (this.tpl.Length == 0) {
                StreamReader streamReader = new StreamReader(currentDir + @"Templates\index.tpl");
                this.tpl = streamReader.ReadToEnd();
                streamReader.Close();
                streamReader.Dispose();
            }


            // HTML is substituted first, so a $JavascriptBody inside the HTML text is also
            // replaced with the script.
            string htmlStr = this.tpl
                                .Replace("$HtmlBody", txtHtml.Text)
                                .Replace("$JavascriptBody", txtJs.Text);

            if (temp.Length == 0) {
                // The name is a GUID in "n" format, 32 hex digits without hyphens, plus .html.
                this.temp = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache)
                            + @"\"
                            + Guid.NewGuid().ToString("n")
                            + ".html";
            }

            string pagePath = this.savePath.Length > 0 ? this.savePath : this.temp;
            // Overwrites any existing file and writes UTF-8.
            StreamWriter sw = new StreamWriter(pagePath, false, System.Text.Encoding.UTF8);
            sw.Write(htmlStr);
            sw.Close();
            sw.Dispose();

            // For C:\out\page.html this gives C:\out, and jquery.js is copied there, overwriting
            // any copy.
            string toCopyDir = pagePath.Substring(0, pagePath.LastIndexOf(@"\"));
            File.Copy(currentDir + @"Templates\jquery.js", toCopyDir + @"\jquery.js", true);

            previewPage.SuppressScriptErrors(true);
            previewPage.Navigate(new Uri(pagePath));

            txtFile.Text = pagePath;
        }

        protected IEnumerable<Browser> GetBrowsers() {
            // Each App Paths subkey whose name starts with one of these prefixes,
            // case-insensitively, yields one Browser. Its default value is the executable path.
            // The keys are closed when the enumeration ends or is abandoned.
            using (RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths")) {
                foreach (string s in rk.GetSubKeyNames()) {
                    // Each match ends with continue, so a subkey yields at most one Browser.
                    if (s.StartsWith("Firefox", StringComparison.InvariantCultureIgnoreCase)) {
                        using (RegistryKey sub = rk.OpenSubKey(s))
                            yield return new Browser("Firefox", sub.GetValue("").ToString());
                        continue;
                    }
                    if (s.StartsWith("chrome", StringComparison.InvariantCultureIgnoreCase)) {
                        using (RegistryKey sub = rk.OpenSubKey(s))
                            yield return new Browser("Chrome", sub.GetValue("").ToString());
                        continue;
                    }
                    if (s.StartsWith("IExplor", StringComparison.InvariantCultureIgnoreCase)) {
                        using (RegistryKey sub = rk.OpenSubKey(s))
                            yield return new Browser("Internet Explorer", sub.GetValue("").ToString());
                        continue;
                    }
                }
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e) {
            // The dialog appears only while no save path is set, and cancelling keeps the
            // temporary file as the target.
            if (this.savePath.Length == 0) {
                SaveFileDialog saveDlgFile = new SaveFileDialog();
                saveDlgFile.Filter = "网页(*.html)|*.html|所有文件(*.*)|*.*";
                saveDlgFile.OverwritePrompt = true;
                saveDlgFile.Title = "选择文件保存路径";

                if (saveDlgFile.ShowDialog() == true) {
                    this.savePath = saveDlgFile.FileName;
                }
            }

            // Runs whether or not a path was chosen.
            LoadHtml();
        }
    }
}
