// Stand-in for Microsoft.WindowsCE.Forms' input modes. A Pocket PC switches its soft keypad to
// digits for a Numeric box; a desktop keyboard has no input mode to switch, so this does nothing.
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public enum InputMode
    {
        Numeric
    }

    public static class InputModeEditor
    {
        public static void SetInputMode(Control control, InputMode mode)
        {
        }
    }
}
