// Stand-in for MetroFramework (MetroFramework.Forms), written from the callers, deriving from the WinForms Form.
using System.Windows.Forms;

namespace MetroFramework.Forms
{
    public enum MetroFormBorderStyle
    {
        FixedSingle
    }

    /// <summary>A Form with the system's frame: Resizable picks a sizable or a fixed frame.</summary>
    public class MetroForm : Form
    {
        private bool resizable = true;

        /// <summary>Kept for the callers; the system frame is drawn whatever its value.</summary>
        public MetroFormBorderStyle BorderStyle { get; set; }

        public bool Resizable
        {
            get { return resizable; }
            set
            {
                resizable = value;
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
            }
        }
    }
}
