// Stand-in for MetroFramework (MetroFramework.Controls), written from the callers, deriving from WinForms controls.
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroButton : Button
    {
        /// <summary>Whether the button can take the focus.</summary>
        public bool UseSelectable
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }
    }

    public class MetroLabel : Label
    {
    }

    public class MetroProgressBar : ProgressBar
    {
    }
}
