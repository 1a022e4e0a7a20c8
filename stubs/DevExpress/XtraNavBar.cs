// Stand-in for the DevExpress controls (DevExpress.XtraNavBar), written from the callers, deriving from WinForms controls (a panel of group headers and LinkLabels).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar.ViewInfo
{
    /// <summary>The paint style; recorded only.</summary>
    public abstract class BaseViewInfoRegistrator { }

    public class StandardSkinExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator
    {
        public StandardSkinExplorerBarViewInfoRegistrator(string skinName) { SkinName = skinName; }
        public string SkinName { get; private set; }
    }
}

namespace DevExpress.XtraNavBar
{
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    public enum NavBarDragDrop { None, Default }

    public class NavPaneOptions
    {
        public int ExpandedWidth { get; set; }
    }

    public class NavBarItem : Component
    {
        string caption = "";
        Image smallImage;

        public string Caption { get { return caption; } set { caption = value ?? ""; Relayout(); } }
        public Image SmallImage { get { return smallImage; } set { smallImage = value; Relayout(); } }
        public string Name { get; set; }

        public event NavBarLinkEventHandler LinkClicked;

        internal NavBarControl NavBar { get; set; }
        void Relayout() { if (NavBar != null) NavBar.Relayout(); }

        internal void RaiseLinkClicked(NavBarLinkEventArgs e) { var h = LinkClicked; if (h != null) h(this, e); }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class NavBarItemLinkCollection : Collection<NavBarItemLink>
    {
        readonly NavBarGroup group;
        internal NavBarItemLinkCollection(NavBarGroup group) { this.group = group; }

        public NavBarItemLink Add(NavBarItem item)
        {
            var link = new NavBarItemLink(item);
            Add(link);
            return link;
        }

        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) Add(l); }

        protected override void InsertItem(int index, NavBarItemLink item) { item.Group = group; base.InsertItem(index, item); group.Relayout(); }
        protected override void SetItem(int index, NavBarItemLink item) { item.Group = group; base.SetItem(index, item); group.Relayout(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); group.Relayout(); }
        protected override void ClearItems() { base.ClearItems(); group.Relayout(); }
    }

    /// <summary>A caption header; clicking it folds or unfolds its links.</summary>
    public class NavBarGroup : Component
    {
        string caption = "";
        bool expanded;

        public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }

        public string Caption { get { return caption; } set { caption = value ?? ""; Relayout(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Relayout(); } }
        public NavBarItemLinkCollection ItemLinks { get; private set; }
        public NavBarDragDrop DragDropFlags { get; set; }
        public string Name { get; set; }

        internal NavBarControl NavBar { get; set; }
        internal void Relayout() { if (NavBar != null) NavBar.Relayout(); }
    }

    public class NavBarGroupCollection : Collection<NavBarGroup>
    {
        readonly NavBarControl owner;
        internal NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }

        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }

        protected override void InsertItem(int index, NavBarGroup item) { item.NavBar = owner; base.InsertItem(index, item); owner.Relayout(); }
        protected override void SetItem(int index, NavBarGroup item) { item.NavBar = owner; base.SetItem(index, item); owner.Relayout(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); owner.Relayout(); }
        protected override void ClearItems() { base.ClearItems(); owner.Relayout(); }
    }

    public class NavBarItemCollection : Collection<NavBarItem>
    {
        readonly NavBarControl owner;
        internal NavBarItemCollection(NavBarControl owner) { this.owner = owner; }

        public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); }

        protected override void InsertItem(int index, NavBarItem item) { item.NavBar = owner; base.InsertItem(index, item); }
        protected override void SetItem(int index, NavBarItem item) { item.NavBar = owner; base.SetItem(index, item); }
    }

    /// <summary>
    /// A panel listing its groups as caption headers and, under each expanded group, its links as
    /// LinkLabels (with the item's SmallImage); a click raises the item's LinkClicked, then the control's.
    /// </summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        const int HeaderHeight = 24, LinkHeight = 24, ImageSize = 16;
        int initializing;
        bool relayoutPending;

        public NavBarControl()
        {
            Groups = new NavBarGroupCollection(this);
            Items = new NavBarItemCollection(this);
            // A look-and-feel of its own that nothing reads: the panel always paints headers and
            // links with system colours whatever skin is set, unlike DevExpress, which paints with
            // the chosen skin.
            LookAndFeel = new UserLookAndFeel();
            OptionsNavPane = new NavPaneOptions();
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public NavBarGroupCollection Groups { get; private set; }
        public NavBarItemCollection Items { get; private set; }
        public NavBarGroup ActiveGroup { get; set; }
        public string ContentButtonHint { get; set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public NavPaneOptions OptionsNavPane { get; private set; }
        public BaseViewInfoRegistrator View { get; set; }

        public event NavBarLinkEventHandler LinkClicked;

        void ISupportInitialize.BeginInit() { initializing++; }
        void ISupportInitialize.EndInit() { if (initializing > 0) initializing--; Relayout(); }

        void OnLinkClicked(NavBarItemLink link)
        {
            var e = new NavBarLinkEventArgs(link);
            link.Item.RaiseLinkClicked(e);
            var h = LinkClicked;
            if (h != null) h(this, e);
        }

        /// <summary>Once shown, rebuilt after the current event returns (a handler may change a link it was raised by).</summary>
        internal void Relayout()
        {
            if (initializing > 0 || Groups == null || relayoutPending) return;
            if (!IsHandleCreated) { Rebuild(); return; }
            relayoutPending = true;
            BeginInvoke((Action)(() => { relayoutPending = false; Rebuild(); }));
        }

        void Rebuild()
        {
            SuspendLayout();
            var old = Controls.Cast<Control>().ToArray();
            Controls.Clear();
            foreach (var c in old) c.Dispose();

            int y = 0, width = ClientSize.Width;
            foreach (var group in Groups)
            {
                var g = group;
                var header = new Label
                {
                    Text = (g.Expanded ? "\u25BE " : "\u25B8 ") + g.Caption,
                    Font = new Font(Font, FontStyle.Bold),
                    BackColor = SystemColors.ControlDark,
                    ForeColor = SystemColors.ControlLightLight,
                    TextAlign = ContentAlignment.MiddleLeft,
                    Cursor = Cursors.Hand,
                    Bounds = new Rectangle(0, y, width, HeaderHeight),
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                };
                header.Click += (s, e) => g.Expanded = !g.Expanded;
                Controls.Add(header);
                y += HeaderHeight;
                if (!g.Expanded) continue;

                foreach (var itemLink in g.ItemLinks)
                {
                    var link = itemLink;
                    link.Item.NavBar = this;
                    int x = 8;
                    if (link.Item.SmallImage != null)
                    {
                        var picture = new PictureBox
                        {
                            Image = new Bitmap(link.Item.SmallImage, ImageSize, ImageSize),
                            SizeMode = PictureBoxSizeMode.CenterImage,
                            Bounds = new Rectangle(x, y + (LinkHeight - ImageSize) / 2, ImageSize, ImageSize),
                            Cursor = Cursors.Hand,
                        };
                        picture.Click += (s, e) => OnLinkClicked(link);
                        Controls.Add(picture);
                        x += ImageSize + 4;
                    }
                    var label = new LinkLabel
                    {
                        Text = link.Item.Caption,
                        AutoSize = false,
                        // Top-aligned: Mono's LinkLabel clips the accents of vertically centred text.
                        TextAlign = ContentAlignment.TopLeft,
                        LinkBehavior = LinkBehavior.HoverUnderline,
                        Bounds = new Rectangle(x, y + 4, Math.Max(width - x, 40), LinkHeight - 4),
                        Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    };
                    label.LinkClicked += (s, e) => OnLinkClicked(link);
                    Controls.Add(label);
                    y += LinkHeight;
                }
                y += 4;
            }
            ResumeLayout();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Relayout();
        }
    }
}
