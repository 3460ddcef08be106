// Stand-in for the commercial AqiStar.TextBox code-editor control, which no registry serves.
// It holds only the members the program uses: a WPF TextBox with a static LicenseKey. Like a
// licence server, it accepts no key, so every editor it would make is refused.
using System.ComponentModel;

namespace AqiStar {
    public class TextBox: System.Windows.Controls.TextBox {
        public static string LicenseKey { get; set; }

        public TextBox() {
            throw new LicenseException(typeof(TextBox), this,
                "The licence key \"" + LicenseKey + "\" is refused.");
        }
    }
}
