/*
 * Checks that Browser.Open starts the browser with the page path as exactly one argument, using a
 * shell script that records its argument count and arguments.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace jQueryPad__.Tests {
    public class BrowserTests {
        [Fact]
        public void OpenStartsTheBrowserWithThePageAsOneArgument() {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("n"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "browser.sh");
            string record = Path.Combine(dir, "args.txt");
            // The script writes a temporary file and renames it, so the record appears whole.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$#\" \"$@\" > \"$0.tmp\"\nmv \"$0.tmp\" \"" + record + "\"\n");
            File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            // The space in the name means a path split on whitespace would make the recorded count
            // 2.
            string page = Path.Combine(dir, "my page.html");

            new Browser("Test", script).Open.Execute(page);

            // Polls up to 100 times at 100 ms, about ten seconds, for the record to appear.
            for (int i = 0; i < 100 && !File.Exists(record); i++)
                Thread.Sleep(100);
            // The record holds the count, then one argument per line.
            Assert.Equal(new[] { "1", page }, File.ReadAllLines(record));
        }
    }
}
