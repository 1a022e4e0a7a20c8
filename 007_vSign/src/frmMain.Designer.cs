namespace vSign
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarSign = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarVerify = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarSignEnc = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarVerifyDecrypt = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarCertMan = new DevExpress.XtraNavBar.NavBarItem();
            this.lstMain = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.toolStripSaveFiles = new System.Windows.Forms.ToolStrip();
            this.toolStripbtnSaveFiles = new System.Windows.Forms.ToolStripButton();
            this.toolStripSearchCerts = new System.Windows.Forms.ToolStrip();
            this.tool_lbltitle = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_cbselect = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tool_txtbox = new System.Windows.Forms.ToolStripTextBox();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAddCert = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDelCert = new System.Windows.Forms.ToolStripButton();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barBtnConfig = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnSignEnc = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnVerifyDecrypt = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnSign = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnVerify = new DevExpress.XtraBars.BarButtonItem();
            this.barBtnCertMan = new DevExpress.XtraBars.BarButtonItem();
            this.barState = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
            this.splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.toolStripSaveFiles.SuspendLayout();
            this.toolStripSearchCerts.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.CausesValidation = false;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 48);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.labelControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainerControl2);
            this.splitContainer1.Size = new System.Drawing.Size(782, 424);
            this.splitContainer1.SplitterDistance = 71;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 8;
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::vSign.Properties.Resources.logo;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Location = new System.Drawing.Point(620, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(162, 66);
            this.panel1.TabIndex = 2;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Appearance.Options.UseForeColor = true;
            this.labelControl1.Location = new System.Drawing.Point(87, 17);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(480, 33);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "Xác thực và bảo mật tài liệu điện tử";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            // 
            // splitContainerControl2.Panel1
            // 
            this.splitContainerControl2.Panel1.Controls.Add(this.navBarControl1);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            // 
            // splitContainerControl2.Panel2
            // 
            this.splitContainerControl2.Panel2.Controls.Add(this.lstMain);
            this.splitContainerControl2.Panel2.Controls.Add(this.toolStripSaveFiles);
            this.splitContainerControl2.Panel2.Controls.Add(this.toolStripSearchCerts);
            this.splitContainerControl2.Panel2.Text = "Kết quả";
            this.splitContainerControl2.Size = new System.Drawing.Size(782, 351);
            this.splitContainerControl2.SplitterPosition = 198;
            this.splitContainerControl2.TabIndex = 3;
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup3,
            this.navBarGroup2});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.navBarSignEnc,
            this.navBarVerifyDecrypt,
            this.navBarSign,
            this.navBarVerify,
            this.navBarCertMan});
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.LookAndFeel.SkinName = "Black";
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 214;
            this.navBarControl1.Size = new System.Drawing.Size(194, 354);
            this.navBarControl1.TabIndex = 1;
            this.navBarControl1.Text = "Bảo Mật";
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.StandardSkinExplorerBarViewInfoRegistrator("Black");
            // 
            // navBarGroup1
            // 
            this.navBarGroup1.Caption = "Xác thực";
            this.navBarGroup1.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarSign),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarVerify)});
            this.navBarGroup1.Name = "navBarGroup1";
            // 
            // navBarSign
            // 
            this.navBarSign.Caption = "Ký số";
            this.navBarSign.Name = "navBarSign";
            this.navBarSign.SmallImage = global::vSign.Properties.Resources.signature2;
            this.navBarSign.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarSign_LinkClicked);
            // 
            // navBarVerify
            // 
            this.navBarVerify.Caption = "Xác thực chữ ký";
            this.navBarVerify.Name = "navBarVerify";
            this.navBarVerify.SmallImage = global::vSign.Properties.Resources.txt32;
            this.navBarVerify.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarVerify_LinkClicked);
            // 
            // navBarGroup3
            // 
            this.navBarGroup3.Caption = "Bảo mật";
            this.navBarGroup3.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarGroup3.Expanded = true;
            this.navBarGroup3.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarSignEnc),
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarVerifyDecrypt)});
            this.navBarGroup3.Name = "navBarGroup3";
            // 
            // navBarSignEnc
            // 
            this.navBarSignEnc.Caption = "Ký số/bảo mật";
            this.navBarSignEnc.Name = "navBarSignEnc";
            this.navBarSignEnc.SmallImage = global::vSign.Properties.Resources.file_locked32;
            this.navBarSignEnc.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarSignEnc_LinkClicked);
            // 
            // navBarVerifyDecrypt
            // 
            this.navBarVerifyDecrypt.Caption = "Xác thực chữ ký/giải mã";
            this.navBarVerifyDecrypt.Name = "navBarVerifyDecrypt";
            this.navBarVerifyDecrypt.SmallImage = global::vSign.Properties.Resources.encrypted;
            this.navBarVerifyDecrypt.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarVerifyDecrypt_LinkClicked);
            // 
            // navBarGroup2
            // 
            this.navBarGroup2.Caption = "Chứng thư số";
            this.navBarGroup2.DragDropFlags = DevExpress.XtraNavBar.NavBarDragDrop.None;
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.navBarCertMan)});
            this.navBarGroup2.Name = "navBarGroup2";
            // 
            // navBarCertMan
            // 
            this.navBarCertMan.Caption = "Danh sách";
            this.navBarCertMan.Name = "navBarCertMan";
            this.navBarCertMan.SmallImage = global::vSign.Properties.Resources.notes_edit;
            this.navBarCertMan.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.navBarCertMan_LinkClicked);
            // 
            // lstMain
            // 
            this.lstMain.BackgroundImage = global::vSign.Properties.Resources.logobg2;
            this.lstMain.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lstMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMain.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstMain.ForeColor = System.Drawing.Color.Black;
            this.lstMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstMain.Location = new System.Drawing.Point(0, 0);
            this.lstMain.Name = "lstMain";
            this.lstMain.Size = new System.Drawing.Size(574, 347);
            this.lstMain.SmallImageList = this.imageListTree;
            this.lstMain.TabIndex = 4;
            this.lstMain.UseCompatibleStateImageBehavior = false;
            this.lstMain.View = System.Windows.Forms.View.Details;
            this.lstMain.DoubleClick += new System.EventHandler(this.lstMain_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Giới thiệu";
            this.columnHeader1.Width = 570;
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageListTree.Images.SetKeyName(0, "");
            this.imageListTree.Images.SetKeyName(1, "new16.gif");
            this.imageListTree.Images.SetKeyName(2, "open16.gif");
            this.imageListTree.Images.SetKeyName(3, "Ok.png");
            this.imageListTree.Images.SetKeyName(4, "delete16.gif");
            this.imageListTree.Images.SetKeyName(5, "GioiThieu.png");
            this.imageListTree.Images.SetKeyName(6, "ResStateIcon.png");
            this.imageListTree.Images.SetKeyName(7, "alert2.png");
            // 
            // toolStripSaveFiles
            // 
            this.toolStripSaveFiles.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripSaveFiles.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripbtnSaveFiles});
            this.toolStripSaveFiles.Location = new System.Drawing.Point(0, 326);
            this.toolStripSaveFiles.Name = "toolStripSaveFiles";
            this.toolStripSaveFiles.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSaveFiles.Size = new System.Drawing.Size(578, 25);
            this.toolStripSaveFiles.TabIndex = 5;
            this.toolStripSaveFiles.Text = "Mở rộng";
            this.toolStripSaveFiles.Visible = false;
            // 
            // toolStripbtnSaveFiles
            // 
            this.toolStripbtnSaveFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripbtnSaveFiles.Image = global::vSign.Properties.Resources.goforward16;
            this.toolStripbtnSaveFiles.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripbtnSaveFiles.Name = "toolStripbtnSaveFiles";
            this.toolStripbtnSaveFiles.Size = new System.Drawing.Size(194, 22);
            this.toolStripbtnSaveFiles.Text = "Lưu các tệp vào thư mục...";
            this.toolStripbtnSaveFiles.ToolTipText = "Lấy tệp ra từ tệp ký số";
            this.toolStripbtnSaveFiles.Click += new System.EventHandler(this.toolStripbtnSaveFiles_Click);
            // 
            // toolStripSearchCerts
            // 
            this.toolStripSearchCerts.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripSearchCerts.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tool_lbltitle,
            this.toolStripSeparator1,
            this.tool_cbselect,
            this.toolStripSeparator2,
            this.tool_txtbox,
            this.tsbtnSearch,
            this.tsbtnAddCert,
            this.tsbtnDelCert});
            this.toolStripSearchCerts.Location = new System.Drawing.Point(0, 326);
            this.toolStripSearchCerts.Name = "toolStripSearchCerts";
            this.toolStripSearchCerts.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripSearchCerts.Size = new System.Drawing.Size(578, 25);
            this.toolStripSearchCerts.TabIndex = 3;
            this.toolStripSearchCerts.Text = "Danh sách";
            this.toolStripSearchCerts.Visible = false;
            this.toolStripSearchCerts.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tool_lbltitle
            // 
            this.tool_lbltitle.Name = "tool_lbltitle";
            this.tool_lbltitle.Size = new System.Drawing.Size(52, 22);
            this.tool_lbltitle.Text = "Tìm theo:";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tool_cbselect
            // 
            this.tool_cbselect.Items.AddRange(new object[] {
            "Tên",
            "Email",
            "Tất cả"});
            this.tool_cbselect.Name = "tool_cbselect";
            this.tool_cbselect.Size = new System.Drawing.Size(75, 25);
            this.tool_cbselect.Text = "Tất cả";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tool_txtbox
            // 
            this.tool_txtbox.Name = "tool_txtbox";
            this.tool_txtbox.Size = new System.Drawing.Size(160, 25);
            this.tool_txtbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tool_txtbox_KeyPress);
            this.tool_txtbox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tool_txtbox_KeyUp);
            // 
            // tsbtnSearch
            // 
            this.tsbtnSearch.Image = global::vSign.Properties.Resources.lookup16;
            this.tsbtnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSearch.Name = "tsbtnSearch";
            this.tsbtnSearch.Size = new System.Drawing.Size(67, 22);
            this.tsbtnSearch.Text = "Tìm kiếm";
            this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
            // 
            // tsbtnAddCert
            // 
            this.tsbtnAddCert.Image = global::vSign.Properties.Resources.new32;
            this.tsbtnAddCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAddCert.Name = "tsbtnAddCert";
            this.tsbtnAddCert.Size = new System.Drawing.Size(53, 22);
            this.tsbtnAddCert.Text = "Thêm";
            this.tsbtnAddCert.Click += new System.EventHandler(this.tsbtnAddCert_Click);
            // 
            // tsbtnDelCert
            // 
            this.tsbtnDelCert.Image = global::vSign.Properties.Resources.delete16;
            this.tsbtnDelCert.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDelCert.Name = "tsbtnDelCert";
            this.tsbtnDelCert.Size = new System.Drawing.Size(60, 22);
            this.tsbtnDelCert.Text = "Xóa bỏ";
            this.tsbtnDelCert.Click += new System.EventHandler(this.tsbtnDelCert_Click);
            // 
            // ribbon
            // 
            this.ribbon.ApplicationButtonKeyTip = "";
            this.ribbon.ApplicationIcon = global::vSign.Properties.Resources.logo3;
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barBtnConfig,
            this.barBtnHelp,
            this.barBtnSignEnc,
            this.barBtnVerifyDecrypt,
            this.barBtnSign,
            this.barBtnVerify,
            this.barBtnCertMan,
            this.barState,
            this.barStaticItem2});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 27;
            this.ribbon.Name = "ribbon";
            this.ribbon.PageHeaderItemLinks.Add(this.barBtnConfig);
            this.ribbon.PageHeaderItemLinks.Add(this.barBtnHelp);
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(782, 48);
            this.ribbon.StatusBar = this.ribbonStatusBar;
            this.ribbon.Toolbar.ItemLinks.Add(this.barBtnSign);
            this.ribbon.Toolbar.ItemLinks.Add(this.barBtnVerify);
            this.ribbon.Toolbar.ItemLinks.Add(this.barBtnSignEnc);
            this.ribbon.Toolbar.ItemLinks.Add(this.barBtnVerifyDecrypt);
            this.ribbon.Toolbar.ItemLinks.Add(this.barBtnCertMan);
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ApplicationButtonClick += new System.EventHandler(this.ribbon_ApplicationButtonClick);
            this.ribbon.Click += new System.EventHandler(this.ribbon_Click);
            // 
            // barBtnConfig
            // 
            this.barBtnConfig.Caption = "barButtonItem7";
            this.barBtnConfig.Glyph = global::vSign.Properties.Resources._configuration;
            this.barBtnConfig.Id = 9;
            this.barBtnConfig.Name = "barBtnConfig";
            toolTipTitleItem7.Text = "Cấu hình";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Thiết lập cấu hình hệ thống";
            superToolTip7.Items.Add(toolTipTitleItem7);
            superToolTip7.Items.Add(toolTipItem7);
            this.barBtnConfig.SuperTip = superToolTip7;
            this.barBtnConfig.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnConfig_ItemClick);
            // 
            // barBtnHelp
            // 
            this.barBtnHelp.Caption = "barButtonItem8";
            this.barBtnHelp.Glyph = global::vSign.Properties.Resources.HelpIcon;
            this.barBtnHelp.Id = 10;
            this.barBtnHelp.Name = "barBtnHelp";
            toolTipTitleItem8.Text = "Trợ giúp";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Hướng dẫn sử dụng";
            superToolTip8.Items.Add(toolTipTitleItem8);
            superToolTip8.Items.Add(toolTipItem8);
            this.barBtnHelp.SuperTip = superToolTip8;
            this.barBtnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnHelp_ItemClick);
            // 
            // barBtnSignEnc
            // 
            this.barBtnSignEnc.Caption = "Mã hóa";
            this.barBtnSignEnc.Glyph = global::vSign.Properties.Resources.file_locked32;
            this.barBtnSignEnc.Id = 11;
            this.barBtnSignEnc.Name = "barBtnSignEnc";
            toolTipTitleItem9.Text = "Ký số/bảo mật";
            superToolTip9.Items.Add(toolTipTitleItem9);
            this.barBtnSignEnc.SuperTip = superToolTip9;
            this.barBtnSignEnc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSignEnc_ItemClick);
            // 
            // barBtnVerifyDecrypt
            // 
            this.barBtnVerifyDecrypt.Caption = "barButtonItem10";
            this.barBtnVerifyDecrypt.Glyph = global::vSign.Properties.Resources.encrypted;
            this.barBtnVerifyDecrypt.Id = 12;
            this.barBtnVerifyDecrypt.Name = "barBtnVerifyDecrypt";
            toolTipTitleItem10.Text = "Xác thực chữ ký/giải mã";
            superToolTip10.Items.Add(toolTipTitleItem10);
            this.barBtnVerifyDecrypt.SuperTip = superToolTip10;
            this.barBtnVerifyDecrypt.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnVerifyDecrypt_ItemClick);
            // 
            // barBtnSign
            // 
            this.barBtnSign.Caption = "barButtonItem11";
            this.barBtnSign.Glyph = global::vSign.Properties.Resources.signature2;
            this.barBtnSign.Id = 13;
            this.barBtnSign.Name = "barBtnSign";
            toolTipTitleItem11.Text = "Ký số";
            superToolTip11.Items.Add(toolTipTitleItem11);
            this.barBtnSign.SuperTip = superToolTip11;
            this.barBtnSign.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnSign_ItemClick);
            // 
            // barBtnVerify
            // 
            this.barBtnVerify.Caption = "barButtonItem12";
            this.barBtnVerify.Glyph = global::vSign.Properties.Resources.txt32;
            this.barBtnVerify.Id = 14;
            this.barBtnVerify.Name = "barBtnVerify";
            toolTipTitleItem12.Text = "Xác thực chữ ký";
            superToolTip12.Items.Add(toolTipTitleItem12);
            this.barBtnVerify.SuperTip = superToolTip12;
            this.barBtnVerify.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnVerify_ItemClick);
            // 
            // barBtnCertMan
            // 
            this.barBtnCertMan.Caption = "barButtonItem3";
            this.barBtnCertMan.Glyph = global::vSign.Properties.Resources.notes_edit;
            this.barBtnCertMan.Id = 17;
            this.barBtnCertMan.Name = "barBtnCertMan";
            toolTipTitleItem13.Text = "Danh sách chứng thư số";
            superToolTip13.Items.Add(toolTipTitleItem13);
            this.barBtnCertMan.SuperTip = superToolTip13;
            this.barBtnCertMan.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barBtnCertMan_ItemClick);
            // 
            // barState
            // 
            this.barState.Caption = ".....";
            this.barState.Id = 23;
            this.barState.Name = "barState";
            this.barState.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.barStaticItem2.Caption = "Công ty Ví dụ";
            this.barStaticItem2.Id = 25;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // ribbonStatusBar
            // 
            this.ribbonStatusBar.ItemLinks.Add(this.barState);
            this.ribbonStatusBar.ItemLinks.Add(this.barStaticItem2);
            this.ribbonStatusBar.Location = new System.Drawing.Point(0, 472);
            this.ribbonStatusBar.Name = "ribbonStatusBar";
            this.ribbonStatusBar.Ribbon = this.ribbon;
            this.ribbonStatusBar.Size = new System.Drawing.Size(782, 25);
            // 
            // frmMain
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.Appearance.ForeColor = System.Drawing.Color.Cyan;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseForeColor = true;
            this.AutoHideRibbon = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(782, 497);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(790, 498);
            this.MinimumSize = new System.Drawing.Size(790, 498);
            this.Name = "frmMain";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar;
            this.Text = "vSign - F";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
            this.splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.toolStripSaveFiles.ResumeLayout(false);
            this.toolStripSaveFiles.PerformLayout();
            this.toolStripSearchCerts.ResumeLayout(false);
            this.toolStripSearchCerts.PerformLayout();
            this.ResumeLayout(false);

        }


       

        #endregion
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar;
        private frmVerify verifyFrm = null;
        private frmDecrypt decryptFrm = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem navBarSignEnc;
        private DevExpress.XtraNavBar.NavBarItem navBarVerifyDecrypt;
        private DevExpress.XtraNavBar.NavBarItem navBarSign;
        private DevExpress.XtraNavBar.NavBarItem navBarVerify;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem navBarCertMan;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem barBtnConfig;
        private DevExpress.XtraBars.BarButtonItem barBtnHelp;
        private DevExpress.XtraBars.BarButtonItem barBtnSignEnc;
        private DevExpress.XtraBars.BarButtonItem barBtnVerifyDecrypt;
        private DevExpress.XtraBars.BarButtonItem barBtnSign;
        private DevExpress.XtraBars.BarButtonItem barBtnVerify;
        private DevExpress.XtraBars.BarButtonItem barBtnCertMan;
        private DevExpress.XtraBars.BarStaticItem barState;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private System.Windows.Forms.ListView lstMain;
        public System.Windows.Forms.ImageList imageListTree;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ToolStrip toolStripSearchCerts;
        private System.Windows.Forms.ToolStripLabel tool_lbltitle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox tool_cbselect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripTextBox tool_txtbox;
        private System.Windows.Forms.ToolStrip toolStripSaveFiles;
        private System.Windows.Forms.ToolStripButton toolStripbtnSaveFiles;
        private System.Windows.Forms.ToolStripButton tsbtnSearch;
        private System.Windows.Forms.ToolStripButton tsbtnDelCert;
        private System.Windows.Forms.ToolStripButton tsbtnAddCert;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
    }
}
