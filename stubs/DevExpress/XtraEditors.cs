// Stand-in for the DevExpress controls (DevExpress.XtraEditors), written from the callers, deriving from WinForms controls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Style3D }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.XtraEditors.Controls;

    /// <summary>A plain form; its skin and appearance are recorded only.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel();
            Appearance = new AppearanceObject();
        }

        [Browsable(false)] public UserLookAndFeel LookAndFeel { get; private set; }
        [Browsable(false)] public AppearanceObject Appearance { get; private set; }
    }

    public class SimpleButton : Button
    {
        static ToolTip tips;
        SuperToolTip superTip;

        /// <summary>Shown as a plain tool tip with the items' texts.</summary>
        public SuperToolTip SuperTip
        {
            get { return superTip; }
            set
            {
                superTip = value;
                if (tips == null) tips = new ToolTip();
                tips.SetToolTip(this, value == null ? null : value.Text);
            }
        }
    }

    /// <summary>A label that sizes itself to its text and takes the font and colours of its appearance.</summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) =>
            {
                if (Appearance.Font != null) Font = Appearance.Font;
                if (!Appearance.ForeColor.IsEmpty) ForeColor = Appearance.ForeColor;
                if (!Appearance.BackColor.IsEmpty) BackColor = Appearance.BackColor;
            };
        }

        [Browsable(false)] public AppearanceObject Appearance { get; private set; }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle = BorderStyles.Default;

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                // NoBorder gives no border and Style3D a 3D one, while Default and Simple both
                // give a single flat line; DevExpress draws Default with the current skin's border
                // instead.
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D
                    : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>
    /// A SplitContainer whose SplitterPosition is the first panel's size; the position is kept and
    /// applied once the control is wide (or tall) enough to hold it.
    /// </summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        int splitterPosition = -1;
        SplitFixedPanel fixedPanel = SplitFixedPanel.None;

        public SplitContainerControl()
        {
            // Only a user's drag (SplitterMoving first) moves the kept position; resizing doesn't.
            bool dragging = false;
            SplitterMoving += (s, e) => dragging = true;
            SplitterMoved += (s, e) => { if (dragging) splitterPosition = SplitterDistance; dragging = false; };
        }

        /// <summary>
        /// Always measured as the first panel's size, whatever FixedPanel is; DevExpress measures
        /// it from the fixed panel, so with Panel2 fixed its value is the second panel's size.
        /// </summary>
        public int SplitterPosition
        {
            get { return splitterPosition < 0 ? SplitterDistance : splitterPosition; }
            set { splitterPosition = value; ApplySplitterPosition(); }
        }

        public new SplitFixedPanel FixedPanel
        {
            get { return fixedPanel; }
            set
            {
                fixedPanel = value;
                base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1
                    : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2
                    : System.Windows.Forms.FixedPanel.None;
            }
        }

        void ApplySplitterPosition()
        {
            if (splitterPosition < 0) return;
            int length = Orientation == Orientation.Vertical ? Width : Height;
            if (splitterPosition >= Panel1MinSize && splitterPosition + SplitterWidth + Panel2MinSize <= length
                && SplitterDistance != splitterPosition)
                SplitterDistance = splitterPosition;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ApplySplitterPosition();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            ApplySplitterPosition();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { ApplySplitterPosition(); }
    }
}
