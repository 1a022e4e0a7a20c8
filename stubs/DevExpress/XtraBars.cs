// Stand-in for the DevExpress controls (DevExpress.XtraBars, .XtraBars.Ribbon), written from the callers, deriving from WinForms controls (items shown on ToolStrips).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public enum BarItemLinkAlignment { Default, Left, Right }

    /// <summary>A command shown wherever it is linked; changes to it show at once.</summary>
    public abstract class BarItem : Component
    {
        string caption = "";
        Image glyph;
        SuperToolTip superTip;
        BarItemLinkAlignment alignment;

        public string Caption { get { return caption; } set { caption = value ?? ""; OnChanged(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; OnChanged(); } }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; OnChanged(); } }
        public BarItemLinkAlignment Alignment { get { return alignment; } set { alignment = value; OnChanged(); } }
        public int Id { get; set; }
        public string Name { get; set; }

        public event ItemClickEventHandler ItemClick;

        /// <summary>The ribbon whose Items hold this item; its ItemClick is raised after the item's.</summary>
        internal RibbonControl Ribbon { get; set; }
        internal event EventHandler Changed;

        void OnChanged() { var h = Changed; if (h != null) h(this, EventArgs.Empty); }

        public void PerformClick() { PerformClick(null); }

        internal void PerformClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            var h = ItemClick;
            if (h != null) h(this, e);
            if (Ribbon != null) Ribbon.RaiseItemClick(e);
        }
    }

    public class BarButtonItem : BarItem { }

    /// <summary>Shown as a text label.</summary>
    public class BarStaticItem : BarItem
    {
        /// <summary>
        /// Stored only: the ToolStripLabel that shows the item keeps its default text alignment,
        /// whereas DevExpress aligns the caption within the item by this value.
        /// </summary>
        public StringAlignment TextAlignment { get; set; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public string Caption { get { return Item.Caption; } }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        readonly Action changed;
        internal BarItemLinkCollection(Action changed) { this.changed = changed; }

        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            Add(link);
            return link;
        }

        protected override void InsertItem(int index, BarItemLink item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, BarItemLink item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    public class BarItems : Collection<BarItem>
    {
        readonly RibbonControl owner;
        internal BarItems(RibbonControl owner) { this.owner = owner; }

        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }

        protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); item.Ribbon = owner; }
        protected override void SetItem(int index, BarItem item) { base.SetItem(index, item); item.Ribbon = owner; }
    }

    /// <summary>A ToolStrip showing item links: buttons raise the item's click, static items are labels.</summary>
    internal sealed class LinkStrip : ToolStrip
    {
        readonly List<Action> unhook = new List<Action>();

        public LinkStrip(int imageSize)
        {
            Dock = DockStyle.Fill;
            GripStyle = ToolStripGripStyle.Hidden;
            ImageScalingSize = new Size(imageSize, imageSize);
            ShowItemToolTips = true;
        }

        public void ClearLinks()
        {
            foreach (var u in unhook) u();
            unhook.Clear();
            Items.Clear();
        }

        /// <summary>Right-aligned items run from the right edge inwards: add them last-first.</summary>
        public void AddLink(BarItemLink link, bool right, bool glyphOnly)
        {
            var item = link.Item;
            ToolStripItem view = item is BarStaticItem ? (ToolStripItem)new ToolStripLabel() : new ToolStripButton();
            EventHandler update = (s, e) => OnUiThread(() =>
            {
                view.Alignment = right || item.Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
                view.Text = item.Caption;
                view.Image = item.Glyph;
                view.DisplayStyle = item.Glyph == null ? ToolStripItemDisplayStyle.Text
                    : glyphOnly ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                string tip = item.SuperTip == null ? "" : item.SuperTip.Text;
                view.ToolTipText = tip.Length > 0 ? tip : item.Caption;
            });
            update(null, EventArgs.Empty);
            item.Changed += update;
            unhook.Add(() => item.Changed -= update);
            if (view is ToolStripButton) view.Click += (s, e) => item.PerformClick(link);
            Items.Add(view);
        }

        void OnUiThread(Action a)
        {
            if (IsHandleCreated && InvokeRequired) BeginInvoke(a);
            else a();
        }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    using DevExpress.XtraEditors;

    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

    public class RibbonQuickAccessToolbar
    {
        internal RibbonQuickAccessToolbar(Action changed) { ItemLinks = new BarItemLinkCollection(changed); }
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>
        /// Stored only: no customize button is added to the strip, unlike the DevExpress quick
        /// access toolbar, which shows one when this is true.
        /// </summary>
        public bool ShowCustomizeItem { get; set; }
    }

    /// <summary>
    /// A bar docked at the top: the application button (when ApplicationIcon is set) and the quick
    /// access toolbar's links on the left, the page header links on the right; a click raises the
    /// item's ItemClick and then the ribbon's.
    /// </summary>
    public class RibbonControl : Control
    {
        readonly LinkStrip strip = new LinkStrip(32);
        readonly ToolStripButton applicationButton = new ToolStripButton { Text = "Application", DisplayStyle = ToolStripItemDisplayStyle.Image };
        Image applicationIcon;
        RibbonQuickAccessToolbarLocation toolbarLocation;

        public RibbonControl()
        {
            Items = new BarItems(this);
            PageHeaderItemLinks = new BarItemLinkCollection(ShowLinks);
            Toolbar = new RibbonQuickAccessToolbar(ShowLinks);
            Dock = DockStyle.Top;
            Height = 48;
            strip.Click += (s, e) => OnClick(e);
            applicationButton.Click += (s, e) => { var h = ApplicationButtonClick; if (h != null) h(this, EventArgs.Empty); };
            Controls.Add(strip);
            ShowLinks();
        }

        public BarItems Items { get; private set; }
        public BarItemLinkCollection PageHeaderItemLinks { get; private set; }
        public RibbonQuickAccessToolbar Toolbar { get; private set; }
        public RibbonStatusBar StatusBar { get; set; }
        public Image ApplicationIcon { get { return applicationIcon; } set { applicationIcon = value; ShowLinks(); } }
        /// <summary>
        /// Stored only: no key tips appear when Alt is pressed, unlike DevExpress, which shows this
        /// key tip on the application button.
        /// </summary>
        public string ApplicationButtonKeyTip { get; set; }
        public int MaxItemId { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public bool ShowCategoryInCaption { get; set; }
        /// <summary>
        /// Only Hidden has an effect here: Below puts the toolbar's links in the same top strip as
        /// Above or Default, whereas DevExpress shows the toolbar under the ribbon.
        /// </summary>
        public RibbonQuickAccessToolbarLocation ToolbarLocation
        {
            get { return toolbarLocation; }
            set { toolbarLocation = value; ShowLinks(); }
        }

        public event EventHandler ApplicationButtonClick;
        public event ItemClickEventHandler ItemClick;

        internal void RaiseItemClick(ItemClickEventArgs e) { var h = ItemClick; if (h != null) h(this, e); }

        void ShowLinks()
        {
            if (Items == null || PageHeaderItemLinks == null || Toolbar == null) return;
            strip.SuspendLayout();
            strip.ClearLinks();
            if (applicationIcon != null)
            {
                applicationButton.Image = applicationIcon;
                strip.Items.Add(applicationButton);
            }
            if (toolbarLocation != RibbonQuickAccessToolbarLocation.Hidden)
                foreach (var link in Toolbar.ItemLinks) strip.AddLink(link, false, true);
            for (int i = PageHeaderItemLinks.Count - 1; i >= 0; i--) strip.AddLink(PageHeaderItemLinks[i], true, true);
            strip.ResumeLayout();
        }
    }

    /// <summary>A bar docked at the bottom showing its links; static items' captions as labels.</summary>
    public class RibbonStatusBar : Control
    {
        readonly LinkStrip strip = new LinkStrip(16);

        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection(ShowLinks);
            Dock = DockStyle.Bottom;
            Height = 25;
            Controls.Add(strip);
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public RibbonControl Ribbon { get; set; }

        void ShowLinks()
        {
            strip.SuspendLayout();
            strip.ClearLinks();
            var right = new List<BarItemLink>();
            foreach (var link in ItemLinks)
                if (link.Item.Alignment == BarItemLinkAlignment.Right) right.Insert(0, link);
                else strip.AddLink(link, false, false);
            foreach (var link in right) strip.AddLink(link, true, false);
            strip.ResumeLayout();
        }
    }

    /// <summary>A plain form; the ribbon and status bar are the controls the designer adds.</summary>
    public class RibbonForm : XtraForm
    {
        RibbonStatusBar statusBar;

        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar
        {
            get { return statusBar; }
            set { statusBar = value; if (value != null && value.Ribbon == null) value.Ribbon = Ribbon; }
        }
        public DefaultBoolean AllowFormGlass { get; set; }
        public bool AutoHideRibbon { get; set; }
    }
}
