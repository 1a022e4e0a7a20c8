// Stand-in for the DevExpress controls (DevExpress.Utils, .LookAndFeel, .Skins, .UserSkins), written from the callers; skins and look-and-feel are no-ops.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    /// <summary>Colours and font the callers set on controls and tool tip items.</summary>
    public class AppearanceObject
    {
        Color backColor, backColor2, foreColor;
        Font font;
        Image image;

        public AppearanceObject() { Options = new AppearanceOptions(); }

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; OnChanged(); } }
        public AppearanceOptions Options { get; private set; }

        internal event EventHandler Changed;
        void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
    }

    public abstract class BaseToolTipItem
    {
        protected BaseToolTipItem() { Appearance = new AppearanceObject(); }
        public string Text { get; set; }
        public Image Image { get; set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem { }

    public class ToolTipItem : BaseToolTipItem
    {
        public int LeftIndent { get; set; }
    }

    public class ToolTipItemCollection : Collection<BaseToolTipItem> { }

    /// <summary>A tool tip made of a title and text lines; shown as a plain WinForms tool tip.</summary>
    public class SuperToolTip
    {
        public SuperToolTip() { Items = new ToolTipItemCollection(); }
        public ToolTipItemCollection Items { get; private set; }

        /// <summary>The items' texts, one a line, for a plain tool tip.</summary>
        internal string Text
        {
            get { return string.Join(Environment.NewLine, Items.Where(i => !string.IsNullOrEmpty(i.Text)).Select(i => i.Text)); }
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin settings: recorded, never drawn.</summary>
    public class UserLookAndFeel
    {
        static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

        public string SkinName { get; set; }
        public void SetSkinStyle(string skinName) { SkinName = skinName; }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins() { }
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register() { }
    }
}
