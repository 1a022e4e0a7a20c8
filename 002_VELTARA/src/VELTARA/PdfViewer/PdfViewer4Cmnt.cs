/*
 * Shows a PDF one page at a time in a single PictureBox inside a WinForms user control, with
 * paging, zoom and rotation, a tree that lists and verifies the document's digital signatures, and
 * a drag gesture that marks where a new signature should go. OpenFile, GoToPage and Rotate all
 * follow the same loading path: read page sizes through PdfRenderer, build PageMetrics rows and a
 * ThumbnailBuilder whose Settings.Scale holds the zoom, read signature widget positions with
 * iText, build a fresh canvas, then call RefreshPage. Navigation saves the old page in
 * _previousPage, changes _currentPage and calls RefreshPage, which renders only when the two
 * differ and places a clickable label over each signature on that page. VerifySignatures fills the
 * tree from PdfVerifier and PdfSuspectFinder and raises SignatureVerified. A finished drag raises
 * SignatureAdded with coordinates converted to page units.
 */
using iText.Forms;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Annot;
using iText.Signatures;
using Paging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VELTARACrypto;

namespace VELTARA.PdfViewer
{
    public class PdfViewer4Cmnt : UserControl
    {
        /// <summary>
        /// Created again by every open or rotate. Its Settings.Scale is the one zoom value: ZoomIn,
        /// ZoomOut, Zoom and LoadImage read and write it. It is null after Close or ClearView, and
        /// then CurrentZoom returns its fallback value.
        /// </summary>
        private ThumbnailBuilder _PagesViewer;
        /// <summary>
        /// Checked by the public Goto methods, the mouse wheel handler, the resize handler and the
        /// collapse button. Navigation and zoom requests made while it is false do nothing.
        /// </summary>
        private bool _fileLoaded;
        /// <summary>
        /// Set by the create-signature button. The picture box mouse and paint handlers act only
        /// while it is set. RefreshPage and the finally block of picImage_MouseUp both reset it.
        /// </summary>
        private bool _isSignatureMode;
        /// <summary>
        /// Drag rectangle in picture box pixels. Its Size is the current point minus the start
        /// point, so it is negative when the user drags up or left; picImage_Paint normalizes it
        /// only for drawing.
        /// </summary>
        private Rectangle _selectedArea;
        /// <summary>
        /// The page shown before the last navigation. RefreshPage compares it with _currentPage to
        /// decide whether to render a new bitmap or only re-fit the current one.
        /// </summary>
        private int _previousPage;
        private float _zoomStep;
        private float _minZoomFactor;
        private float _maxZoomFactor;
        /// <summary>
        /// Panel2 width recorded by CreateNewCanvas and at the end of each resize. It is the
        /// denominator when the resize handler rescales a free zoom in proportion to the width
        /// change.
        /// </summary>
        private int posWidth;
        /// <summary>
        /// Count wheel events that arrive while the view sits at the bottom (down) or top (up) of
        /// its scroll range. A successful page change resets the matching counter.
        /// </summary>
        private int nMouseDownCount;
        private int nMouseUpCount;
        /// <summary>
        /// Start point of the signature drag. picImage_MouseUp uses it for the origin and extent of
        /// the selected area.
        /// </summary>
        private int _newRec_x;
        private int _newRec_y;
        /// <summary>
        /// Passed to PdfVerifier in VerifySignatures and to each frmVerifier opened from a
        /// signature label.
        /// </summary>
        private bool _AllowedOnlineChecking;
        private bool _AllowedOCSPChecking;
        /// <summary>
        /// CRL URLs, exposed as AdditionalCRLs and handed to PdfVerifier.CrlURLs and frmVerifier.
        /// </summary>
        private string[] _Urls;
        private System.Security.Cryptography.X509Certificates.X509Certificate2[] _Certificates;
        private string _CurrentFilename;
        private ImageRotation _ImageRotate;
        private int _TotalPages;
        /// <summary>
        /// One PageMetrics per display row, built by CreatePageSizeArray. The zoom-to-fit methods
        /// and GetPageSize index it by page number minus an offset read from EmbeddedNumbers.
        /// </summary>
        private PageMetrics[] _Pages;
        private ViewType _ViewType;
        private Padding _pageMargin;
        private float _zoomFactor;
        private int _currentPage;
        private ZoomType _ZoomType;
        /// <summary>
        /// Name, page and widget rectangle of each signature, filled by GetSignatureMap.
        /// CreateNewCanvas uses it to create the overlay labels and RefreshPage uses it to place
        /// them.
        /// </summary>
        private List<PdfSignatureInfo> _PdfSignatures;

        private System.ComponentModel.IContainer components;
        private Panel toolBar;
        private Button _btnNextPage;
        private Button _btnPriorPage;
        private TextBox tbPage;
        private Label lbTotalPages;
        private Label lbSeparator4;
        private Label lbSeparator1;
        private Button btnZoomIn;
        private Button btnZoomOut;
        private Button btnZoomToWidth;
        private Button btnZoomToHeight;
        private Label lbSeparator3;
        private Panel pnlViewer;
        private SplitContainer splitContainer;
        private Button cmdCreateSignature;
        private Label lbSeparator2;
        private Panel pnlSignatures;
        private ImageList imageList;
        private Button btnRotate;
        private Label lbSignatureInfo;
        private Panel pnlSignatureHeader;
        private Label lbSignatureTitle;
        private Button btnCollapse;
        private TreeView tvSignatures;
        private Button btnVerify;
        private Button btnLastPage;

        /// <summary>
        /// Reads default page, zoom step, zoom bounds and page margin, then builds the controls.
        /// EnableFunctions and the splitContainer lines must come after InitializeComponent because
        /// they touch controls created there. The wheel handler is attached here, not in
        /// InitializeComponent.
        /// </summary>
        public PdfViewer4Cmnt()
        {
            _selectedArea = Rectangle.Empty;
            this._previousPage = EmbeddedNumbers.ReadInt32(4175);
            this._zoomStep = EmbeddedNumbers.ReadSingle(4179);
            this._minZoomFactor = EmbeddedNumbers.ReadSingle(4183);
            this._maxZoomFactor = EmbeddedNumbers.ReadSingle(4187);
            this._pageMargin = new Padding(EmbeddedNumbers.ReadInt32(4191), EmbeddedNumbers.ReadInt32(4195), EmbeddedNumbers.ReadInt32(4199), EmbeddedNumbers.ReadInt32(4203));
            this._PdfSignatures = new List<PdfSignatureInfo>();
            InitializeComponent();
            EnableFunctions(EmbeddedNumbers.ReadInt32(4207) != 0);
            this.BackColor = System.Drawing.SystemColors.Control;
            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(4211) != 0;
            splitContainer.Panel2.MouseWheel += new MouseEventHandler(splitContainer_Panel2_MouseWheel);
        }

        #region Event Handler

        /// <summary>
        /// FileLoaded is raised by OpenFile and GoToPage after the first page is shown. FileClosed
        /// is raised by Close. ZoomTypeChanged is raised by the ZoomType setter, and only when the
        /// value actually changes.
        /// </summary>
        public event EventHandler FileLoaded;
        public event EventHandler FileClosed;
        public event EventHandler ZoomTypeChanged;
        /// <summary>
        /// SignatureAdded comes from picImage_MouseUp after a drag. SignatureVerified comes at the
        /// end of a VerifySignatures run that found at least one signature, and carries the
        /// aggregated result nRes.
        /// </summary>
        public event AddSignatureEventHandler SignatureAdded;
        public event SignatureVerifiedEventHandler SignatureVerified;

        #endregion Event Handler

        #region Public Properties

        /// <summary>
        /// Cho phep kiem tra ban quyen chung thu so
        /// </summary>
        public bool AllowedOnlineChecking
        {
            // Read each time VerifySignatures or a signature label click starts a verification, so
            // a change affects only later checks.
            get { return _AllowedOnlineChecking; }
            set { _AllowedOnlineChecking = value; }
        }

        /// <summary>
        /// Cho phep kiem tra ban quyen chung thu so thong qua giao thuc OCSP
        /// </summary>
        public bool AllowedOCSPeChecking
        {
            // Copied into PdfVerifier.OCSPCheckingAllowed and into the frmVerifier constructor at
            // verification time.
            get { return _AllowedOCSPChecking; }
            set { _AllowedOCSPChecking = value; }
        }

        /// <summary>
        /// Cac duong dan toi tep danh sach thu hoi khac
        /// </summary>
        public string[] AdditionalCRLs
        {
            // Passed through unchanged, null included, as PdfVerifier.CrlURLs and as the last
            // frmVerifier argument.
            get { return this._Urls; }
            set { this._Urls = value; }
        }

        public System.Security.Cryptography.X509Certificates.X509Certificate2[] AdditionalCerts
        {
            get { return this._Certificates; }
            set { this._Certificates = value; }
        }

        //Tên file đang mở
        public String CurrentFilename
        {
            // Set by OpenFile and GoToPage and cleared to empty by Close and ClearView.
            // PdfRenderer, PdfVerifier and PdfSuspectFinder receive this path on every render or
            // check.
            get { return _CurrentFilename; }
            private set { this._CurrentFilename = value; }
        }

        public ImageRotation Rotation
        {
            get
            {
                return _ImageRotate;
            }
            set
            {
                // Only stores the value. Pages are measured and rendered with it the next time
                // Rotate, OpenFile or GoToPage runs, and the picture box mouse handlers read it to
                // map coordinates.
                _ImageRotate = value;
            }
        }

        //Tổng số trang
        public int TotalPages
        {
            // Number of page sizes PdfRenderer returned for the open file. It is the upper bound
            // for every navigation check.
            get { return _TotalPages; }
            private set { this._TotalPages = value; }
        }

        internal PageMetrics[] PageLayoutInfo
        {
            // Null while no file is open. The zoom-to-fit methods index it with the current page.
            get { return _Pages; }
        }

        public ViewType ViewType
        {
            get
            {
                // No setter is shown. GetPagesPerRow and CreatePageSizeArray branch on this value
                // to choose one page per row or grouped rows.
                return _ViewType;
            }
        }

        /// <summary>
        /// Padding of the page.
        /// </summary>
        public Padding PageMargin
        {
            get { return _pageMargin; }
            set { _pageMargin = value; }
        }

        //Margin of the page.
        public int HorizontalMargin
        {
            // Returns the right margin only, not the sum of left and right.
            get { return this.PageMargin.Right; }
        }

        //Trang hiện tại
        public int CurrentPageIndex
        {
            // The number shown in tbPage, which GotoPage, the text box and the tree page nodes
            // use.
            get { return _currentPage; }
        }

        //Kiểu phóng to thu nhỏ
        public ZoomType ZoomType
        {
            get { return _ZoomType; }
            // Raises ZoomTypeChanged only when the value changes. Code that assigns _ZoomType
            // directly skips the event.
            private set
            {
                if (_ZoomType != value)
                {
                    _ZoomType = value;
                    if (this.ZoomTypeChanged != null)
                    {
                        this.ZoomTypeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Tỉ lệ phóng to thu nhỏ trang hiện tại
        /// </summary>
        public float CurrentZoom
        {
            get
            {
                // Returns the viewer's scale, or a fixed value from EmbeddedNumbers when no viewer
                // exists.
                return (this._PagesViewer != null ? this._PagesViewer.Settings.Scale : EmbeddedNumbers.ReadSingle(2251));
            }
        }

        public float ZoomStep
        {
            // Amount added or subtracted by each ZoomIn or ZoomOut call.
            get { return _zoomStep; }
            set { _zoomStep = value; }
        }

        public float MinZoomFactor
        {
            // Lower clamp for ZoomOut. Zoom(float) and the fit-to-width and fit-to-height methods
            // do not check it.
            get { return _minZoomFactor; }
            set { _minZoomFactor = value; }
        }

        public float MaxZoomFactor
        {
            // Upper clamp for ZoomIn. Other zoom paths do not check it.
            get { return _maxZoomFactor; }
            set { _maxZoomFactor = value; }
        }

        #endregion Public Properties

        /// <summary>
        /// Turns wheel scrolling past the end of a page into page changes. While the scrollbar is
        /// at its bottom, downward events are counted, and at its top, upward events are counted.
        /// Once the wheel direction threshold or the counter limit is reached, it goes to the next
        /// or previous page and resets that counter.
        /// </summary>
        private void splitContainer_Panel2_MouseWheel(object sender, MouseEventArgs e)
        {
            // Pending messages run first, so the scroll position read below includes scrolling
            // that was already queued.
            Application.DoEvents();
            if (e.Delta == 0)
            {
                return;
            }
            if (!this._fileLoaded)
            {
                return;
            }
            bool mouseDown = EmbeddedNumbers.ReadInt32(2255) != 0;
            bool mouseUp = EmbeddedNumbers.ReadInt32(2259) != 0;
            // With a visible scrollbar only one end is checked per event, so between the ends
            // neither flag changes from its initial value.
            if (splitContainer.Panel2.VerticalScroll.Visible)
            {
                // Bottom test, e.g. Maximum 2000 and LargeChange 500 count as the bottom once
                // Value is 1500 or more.
                if (splitContainer.Panel2.VerticalScroll.Value >= Math.Abs(splitContainer.Panel2.VerticalScroll.Maximum - splitContainer.Panel2.VerticalScroll.LargeChange))
                {
                    nMouseDownCount = nMouseDownCount + EmbeddedNumbers.ReadInt32(2263);
                    // When Delta reaches the direction threshold the flag takes a fixed value.
                    // Otherwise it depends on whether nMouseDownCount has passed its limit, so
                    // several wheel notches at the bottom may be needed before the page turns.
                    mouseDown = (e.Delta >= EmbeddedNumbers.ReadInt32(2267) ? EmbeddedNumbers.ReadInt32(2279) : ((nMouseDownCount < EmbeddedNumbers.ReadInt32(2271) ? 1 : 0) == EmbeddedNumbers.ReadInt32(2275) ? 1 : 0)) != 0;
                }
                else if (splitContainer.Panel2.VerticalScroll.Value <= EmbeddedNumbers.ReadInt32(2283))
                {
                    // Top of the range: the same counting and threshold test as the bottom branch,
                    // applied to upward events and nMouseUpCount.
                    nMouseUpCount = nMouseUpCount + EmbeddedNumbers.ReadInt32(2287);
                    mouseUp = (e.Delta <= EmbeddedNumbers.ReadInt32(2291) ? EmbeddedNumbers.ReadInt32(2303) : ((nMouseUpCount < EmbeddedNumbers.ReadInt32(2295) ? 1 : 0) == EmbeddedNumbers.ReadInt32(2299) ? 1 : 0)) != 0;
                }
            }
            else
            {
                // Without a vertical scrollbar the page fits the panel, so every event advances
                // both counters and both directions are tested.
                nMouseDownCount = nMouseDownCount + EmbeddedNumbers.ReadInt32(2307);
                nMouseUpCount = nMouseUpCount + EmbeddedNumbers.ReadInt32(2311);
                mouseDown = (e.Delta >= EmbeddedNumbers.ReadInt32(2315) ? EmbeddedNumbers.ReadInt32(2327) : ((nMouseDownCount < EmbeddedNumbers.ReadInt32(2319) ? 1 : 0) == EmbeddedNumbers.ReadInt32(2323) ? 1 : 0)) != 0;
                mouseUp = (e.Delta <= EmbeddedNumbers.ReadInt32(2331) ? EmbeddedNumbers.ReadInt32(2343) : ((nMouseUpCount < EmbeddedNumbers.ReadInt32(2335) ? 1 : 0) == EmbeddedNumbers.ReadInt32(2339) ? 1 : 0)) != 0;
            }
            if (mouseDown)
            {
                try
                {
                    // Exceptions from paging are swallowed; in that case the counter keeps its
                    // value and the next event tests it again.
                    GotoNextPage();
                    nMouseDownCount = EmbeddedNumbers.ReadInt32(2347);
                }
                catch
                {
                }
            }
            if (mouseUp)
            {
                try
                {
                    // Same pattern as the downward case. The up counter resets only after
                    // GotoPreviousPage returns normally.
                    GotoPreviousPage();
                    nMouseUpCount = EmbeddedNumbers.ReadInt32(2351);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Đóng file
        /// </summary>
        public void Close()
        {
            // Resets the same fields as ClearView. It also removes every control from Panel2,
            // which are the picture box and the signature labels, resets AutoScroll, disables the
            // toolbar and raises FileClosed.
            this._CurrentFilename = string.Empty;
            this._currentPage = EmbeddedNumbers.ReadInt32(2355);
            // With no viewer, CurrentZoom returns its fallback until the next file is opened.
            this._PagesViewer = null;
            this._TotalPages = EmbeddedNumbers.ReadInt32(2359);
            this._previousPage = EmbeddedNumbers.ReadInt32(2363);
            this._Pages = null;
            this._ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2367);
            this._fileLoaded = EmbeddedNumbers.ReadInt32(2371) != 0;

            tbPage.Text = EmbeddedStrings.ReadString(3620);
            lbTotalPages.Text = EmbeddedStrings.ReadString(3623);

            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(2375) != 0;
            // After this, FindPictureBox finds no canvas until CreateNewCanvas runs again.
            splitContainer.Panel2.Controls.Clear();
            splitContainer.Panel2.AutoScroll = EmbeddedNumbers.ReadInt32(2379) != 0;

            // Disable toolbar
            this.EnableFunctions(EmbeddedNumbers.ReadInt32(2383) != 0);

            // Notify file closed
            if (this.FileClosed != null)
            {
                this.FileClosed(this, EventArgs.Empty);
            }

            // Dọn bộ nhớ
            GC.Collect();
        }

        #region move page

        // Đến trang đầu
        public void GotoFirstPage()
        {
            // Goes through the text box and the focus-lost handler, so the same range check
            // applies as for typed input.
            if (this._fileLoaded)
            {
                tbPage.Text = EmbeddedStrings.ReadString(3630);
                ep_tbPage_LostFocus(null, null);
            }
        }

        // Đến trang cuối
        public void GotoLastPage()
        {
            if (this._fileLoaded)
            {
                // Writes the total into the text box and applies it through ep_tbPage_LostFocus.
                // With no pages the range check rejects it.
                tbPage.Text = this._TotalPages.ToString();
                ep_tbPage_LostFocus(null, null);
            }
        }

        // Đến trang sau
        public void GotoNextPage()
        {
            if (this._fileLoaded)
            {
                // Delegates to the toolbar handler, which stops at the last page.
                ep_NextPage(null, null);
            }
        }

        // Nhảy đến trang nào đó
        public void GotoPage(int page)
        {
            if (this._fileLoaded)
            {
                // A page outside the range is ignored. For example, with 10 pages GotoPage(12)
                // leaves _currentPage unchanged.
                tbPage.Text = page.ToString();
                ep_tbPage_LostFocus(null, null);
            }
        }

        // Đến trang trước
        public void GotoPreviousPage()
        {
            if (this._fileLoaded)
            {
                // Delegates to the toolbar handler, which stops at its lower bound.
                ep_PriorPage(null, null);
            }
        }

        #endregion move page

        #region zoom page

        public void ZoomToWidth()
        {
            Application.DoEvents();
            // Fits the current page's padded width into Panel2. The first pass uses the current
            // scrollbar state.
            int vScrollWidth = splitContainer.Panel2.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : EmbeddedNumbers.ReadInt32(2387);
            float zoom = (splitContainer.Panel2.ClientSize.Width - vScrollWidth) / this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2391)].PaddedSize.Width;
            PageMetrics page = this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2395)];
            // No scrollbar yet. If the page at the first zoom, plus its vertical gap, would be
            // taller than the panel, a scrollbar will appear, so its width is reserved before the
            // final pass.
            if (vScrollWidth == 0)
            {
                // chua xuat hien thanh cuon doc
                if ((page.BaseSize.Height * zoom) + page.VerticalGap >= splitContainer.Panel2.ClientSize.Height)
                {
                    vScrollWidth += SystemInformation.VerticalScrollBarWidth;
                }
            }
            // A fixed allowance from EmbeddedNumbers is added in every case, so the page never
            // fills the full client width.
            vScrollWidth += EmbeddedNumbers.ReadInt32(2399);
            // Final ratio of the remaining width to the page's padded width. It replaces the first
            // estimate.
            zoom = (splitContainer.Panel2.ClientSize.Width - vScrollWidth) / this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2403)].PaddedSize.Width;
            this.Zoom(zoom);
            // Assigned after Zoom, which has set its own zoom type, so the fit-to-width type is
            // what remains and what the resize handler sees.
            this.ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2407);
        }

        public void ZoomToHeight()
        {
            // Mirrors ZoomToWidth along the other axis: it reserves a horizontal scrollbar height
            // when the scaled page would be wider than the panel. No extra fixed allowance is
            // added here.
            int hScrollHeight = splitContainer.Panel2.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : EmbeddedNumbers.ReadInt32(2411);
            float zoom = (splitContainer.Panel2.ClientSize.Height - hScrollHeight) / this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2415)].PaddedSize.Height;
            PageMetrics page = this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2419)];
            if (hScrollHeight == 0)
            {
                // chua xuat hien thanh cuon ngang
                if ((page.BaseSize.Width * zoom) + page.HorizontalGap >= splitContainer.Panel2.ClientSize.Width)
                {
                    hScrollHeight += SystemInformation.HorizontalScrollBarHeight;
                }
            }
            zoom = (splitContainer.Panel2.ClientSize.Height - hScrollHeight) / this.PageLayoutInfo[_currentPage - EmbeddedNumbers.ReadInt32(2423)].PaddedSize.Height;
            this.Zoom(zoom);
            // Overrides the type that Zoom just set, so later resizes fit to height again.
            this.ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2427);
        }

        // Zoom in 1 step
        public void ZoomIn()
        {
            Application.DoEvents();
            // Steps the shared scale and clamps it to MaxZoomFactor. For example, with step 0.25
            // and max 3, a scale of 2.9 becomes 3.
            this._PagesViewer.Settings.Scale += this._zoomStep;
            if (this._PagesViewer.Settings.Scale > this._maxZoomFactor)
            {
                this._PagesViewer.Settings.Scale = this._maxZoomFactor;
            }
            PictureBox pic = FindPictureBox(this._currentPage.ToString());
            ImageUtil.PictureBoxZoomIn(ref pic);
            pic.Refresh();
            RefreshPage();
            // Assigns the field, not the property, so no ZoomTypeChanged event is raised here.
            // ZoomOut uses the property.
            this._ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2431);
        }

        // Zoom out 1 step
        public void ZoomOut()
        {
            Application.DoEvents();
            // Steps down and clamps to MinZoomFactor.
            this._PagesViewer.Settings.Scale -= this._zoomStep;
            if (this._PagesViewer.Settings.Scale < this._minZoomFactor)
            {
                this._PagesViewer.Settings.Scale = this._minZoomFactor;
            }
            PictureBox pic = FindPictureBox(this._currentPage.ToString());
            ImageUtil.PictureBoxZoomOut(ref pic);
            pic.Refresh();
            RefreshPage();
            this.ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2435);
        }

        /// <summary>
        /// Zoom to a factor
        /// </summary>
        /// <param name="zoomFactor"></param>
        public void Zoom(float zoomFactor)
        {
            // Sets the scale without clamping. Because _currentPage does not change, RefreshPage
            // takes its re-fit branch, and the ImageUtil call is the one step here that works on
            // the picture box first.
            Application.DoEvents();
            this._PagesViewer.Settings.Scale = zoomFactor;
            PictureBox pic = FindPictureBox(this._currentPage.ToString());
            ImageUtil.PictureBoxZoomActual(ref pic);
            pic.Refresh();
            RefreshPage();
            this.ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2439);
        }

        #endregion zoom page

        /// <summary>
        /// Doc danh sach chu ky va vi tri cua chung trong file PDF
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private List<PdfSignatureInfo> GetSignatureMap(String filename)
        {
            // Opens the file with iText and, for each signature field, records its name, whether
            // it covers the whole document, and the page and rectangle of its first widget.
            // CreateNewCanvas and RefreshPage use these values to overlay clickable labels.
            List<PdfSignatureInfo> result = new List<PdfSignatureInfo>();

            try
            {
                // The using block disposes the document, and the reader with it, before the list
                // is returned.
                using (PdfDocument pdfDoc = new PdfDocument(new PdfReader(filename)))
                {
                    // Tao doi tuong AcroForm de quan ly cac truong trong file PDF
                    PdfAcroForm pdfAcroForm = PdfAcroForm.GetAcroForm(pdfDoc, EmbeddedNumbers.ReadInt32(2443) != 0);

                    // Tao doi tuong de doc danh sach cac chu ky trong file PDF
                    SignatureUtil signUtil = new SignatureUtil(pdfDoc);

                    // Doc danh sac chu ky trong file PDF
                    IList<String> names = signUtil.GetSignatureNames();
                    // One entry per name, in the order SignatureUtil returns them. A document
                    // without signatures yields an empty list.
                    for (int sigCount = EmbeddedNumbers.ReadInt32(2447); sigCount < names.Count; sigCount += EmbeddedNumbers.ReadInt32(2483))
                    {
                        PdfSignatureInfo sigInfo = new PdfSignatureInfo();

                        // Doc ten cua chu ky
                        String name = names[sigCount];

                        // Luu ten chu ky
                        sigInfo.SignatureName = name;

                        // Kiem tra chu ky co chong day toan bo van ban khong
                        sigInfo.CoverWholeDocument = signUtil.SignatureCoversWholeDocument(name);

                        // The widgets of the form field that carries the signature name.
                        IList<PdfWidgetAnnotation> widgets = pdfAcroForm.GetField(name).GetWidgets();

                        if (widgets != null)
                        {
                            if (widgets.Count > EmbeddedNumbers.ReadInt32(2451))
                            {
                                // Only the first widget is used. Any further appearances of the
                                // same signature are ignored.
                                iText.Kernel.Geom.Rectangle rect = widgets[EmbeddedNumbers.ReadInt32(2455)].GetRectangle().ToRectangle();
                                // iText's page number for the page that holds the widget, stored
                                // so RefreshPage shows the label only on that page.
                                Int32 page = pdfDoc.GetPageNumber(widgets[EmbeddedNumbers.ReadInt32(2459)].GetPage());
                                sigInfo.Page = page;
                                // Left, top, width and height of the widget rectangle in PDF
                                // units, stored at slots read from EmbeddedNumbers. RefreshPage
                                // and CreateNewCanvas read it back.
                                float[] position = new float[EmbeddedNumbers.ReadInt32(2463)];
                                position[EmbeddedNumbers.ReadInt32(2467)] = rect.GetLeft();
                                position[EmbeddedNumbers.ReadInt32(2471)] = rect.GetTop();
                                position[EmbeddedNumbers.ReadInt32(2475)] = rect.GetWidth();
                                position[EmbeddedNumbers.ReadInt32(2479)] = rect.GetHeight();
                                sigInfo.Position = position;
                            }
                        }

                        // Added even when there is no widget; Page and Position then keep the
                        // values PdfSignatureInfo starts with.
                        result.Add(sigInfo);
                    }

                    return result;
                }
            }
            catch (Exception e)
            {
                // Any failure is rethrown with a message prefix and the original exception as
                // InnerException.
                throw new Exception(EmbeddedStrings.ReadString(3633) + e.Message, e);
            }
        }

        /// <summary>
        /// Xoay tài liệu
        /// </summary>
        /// <param name="rot"></param>
        public void Rotate(ImageRotation rot)
        {
            // Reloads the open file with a new rotation. It re-measures pages, rebuilds rows and
            // the viewer, re-reads signature positions and creates a fresh canvas. _currentPage is
            // not reset.
            Rotation = rot;
            SizeF[] PSizes = PdfRenderer.GetPageSizes(_CurrentFilename, Rotation);
            this._Pages = CreatePageSizeArray(PSizes, this._ViewType);
            this._TotalPages = PSizes.Length;
            // The scale argument is the fixed value read from EmbeddedNumbers, not CurrentZoom, so
            // rotating replaces the current zoom.
            this._PagesViewer = new ThumbnailBuilder(this._CurrentFilename, this._TotalPages, new PageSettings(GetPagesPerRow(), this.ViewType, this._zoomFactor, Rotation, EmbeddedNumbers.ReadSingle(2487)), EmbeddedNumbers.ReadInt32(2491) != 0);
            this._PdfSignatures = GetSignatureMap(this._CurrentFilename);
            CreateNewCanvas();

            // Fetched by the fixed canvas name that CreateNewCanvas has just assigned.
            PictureBox pic = FindPictureBox(EmbeddedStrings.ReadString(3664));
            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();
            RefreshPage();
        }

        private void EnableFunctions(bool enable)
        {
            // Enables or disables every direct child of the toolbar together, including the page
            // box and the separators.
            foreach (Control tool in toolBar.Controls)
            {
                tool.Enabled = enable;
            }
        }

        private void ClearView()
        {
            // Resets page, viewer, zoom type and loaded flag, restores the page box texts, empties
            // the signature tree and disables the toolbar. Unlike Close, it leaves the Panel2
            // controls in place and raises no event.
            Application.DoEvents();
            this._CurrentFilename = string.Empty;
            this._currentPage = EmbeddedNumbers.ReadInt32(2495);
            this._PagesViewer = null;
            this._TotalPages = EmbeddedNumbers.ReadInt32(2499);
            this._previousPage = EmbeddedNumbers.ReadInt32(2503);
            this._Pages = null;
            this._ZoomType = (ZoomType)EmbeddedNumbers.ReadInt32(2507);
            this._fileLoaded = EmbeddedNumbers.ReadInt32(2511) != 0;

            tbPage.Text = EmbeddedStrings.ReadString(3620);
            lbTotalPages.Text = EmbeddedStrings.ReadString(3623);

            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(2515) != 0;
            tvSignatures.Nodes.Clear();

            this.EnableFunctions(EmbeddedNumbers.ReadInt32(2519) != 0);

            System.GC.Collect();
        }

        //event handler for tool strip

        private void tbOpen_Click(object sender, EventArgs e)
        {
            // Opens the chosen file without verification. Exceptions from OpenFile are not caught
            // here.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = EmbeddedNumbers.ReadInt32(2891) != 0;
            ofd.Filter = EmbeddedStrings.ReadString(4188);
            if ((int)ofd.ShowDialog() == EmbeddedNumbers.ReadInt32(2895))
            {
                this.OpenFile(ofd.FileName, EmbeddedNumbers.ReadInt32(2899) != 0);
            }
        }

        private void ep_NextPage(object sender, EventArgs e)
        {
            // Stops at the last page. The page being left is copied to _previousPage so
            // RefreshPage renders the new one.
            Application.DoEvents();
            if (this._currentPage >= this._TotalPages)
            {
                return;
            }
            this._previousPage = this._currentPage;
            this._currentPage += EmbeddedNumbers.ReadInt32(2903);
            RefreshPage();
        }

        private void ep_PriorPage(object sender, EventArgs e)
        {
            // Stops at the lower bound read from EmbeddedNumbers, then steps back one page and
            // re-renders.
            Application.DoEvents();
            if (this._currentPage <= EmbeddedNumbers.ReadInt32(2907))
            {
                return;
            }
            this._previousPage = this._currentPage;
            this._currentPage -= EmbeddedNumbers.ReadInt32(2911);
            RefreshPage();
        }

        private void ep_tbPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == EmbeddedNumbers.ReadInt32(2915))
            {
                // TryParse reads the typed number into a local, so _currentPage is only changed by
                // the focus-lost handler after its range check.
                int typedPage;
                bool res = int.TryParse(tbPage.Text, out typedPage);
                if (this._currentPage <= EmbeddedNumbers.ReadInt32(2919))
                {
                    this._currentPage = EmbeddedNumbers.ReadInt32(2923);
                }
                // Moving focus away raises tbPage.Leave, which is wired to ep_tbPage_LostFocus, so
                // the typed number is applied there.
                bool focused = splitContainer.Panel2.Focus();
                e.Handled = EmbeddedNumbers.ReadInt32(2927) != 0;
            }
            // Printable characters that are not digits are rejected. Control characters such as
            // Backspace pass through.
            if (!char.IsControl(e.KeyChar))
            {
                if (!char.IsNumber(e.KeyChar))
                {
                    e.Handled = EmbeddedNumbers.ReadInt32(2931) != 0;
                }
            }
        }

        /// <summary>
        /// Applies the page typed in tbPage and is also the shared path for GotoFirstPage,
        /// GotoLastPage and GotoPage. Text that is not a number, or a page outside the range,
        /// leaves the view unchanged; with 10 pages, "0" and "11" are both ignored.
        /// </summary>
        private void ep_tbPage_LostFocus(object sender, EventArgs e)
        {
            Application.DoEvents();

            int page = this._currentPage;
            if (int.TryParse(tbPage.Text, out page))
            {
                if (page > EmbeddedNumbers.ReadInt32(2935) && page <= this._TotalPages)
                {
                    this._previousPage = this._currentPage;
                    this._currentPage = page;
                    RefreshPage();
                }
            }
        }

        private void tbZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void tbZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void tbZoomToHeight_Click(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        private void tbZoomToWidth_Click(object sender, EventArgs e)
        {
            ZoomToWidth();
        }

        /// <summary>
        /// Enters signature mode with a cleared selection and disables the button. picImage_MouseUp
        /// or the next RefreshPage re-enables it.
        /// </summary>
        private void tbSignature_Click(object sender, EventArgs e)
        {
            this._selectedArea = Rectangle.Empty;
            this._isSignatureMode = EmbeddedNumbers.ReadInt32(2939) != 0;
            cmdCreateSignature.Enabled = EmbeddedNumbers.ReadInt32(2943) != 0;
        }

        /// <summary>
        /// Re-applies the active zoom mode after a resize. Fit modes fit again, and a free zoom is
        /// scaled by the ratio of the new Panel2 width to the width recorded last time.
        /// </summary>
        private void PdfViewer4Cmnt_Resize(object sender, EventArgs e)
        {
            if (this._fileLoaded)
            {
                PictureBox pic = FindPictureBox(EmbeddedStrings.ReadString(3664));
                if ((int)this.ZoomType == EmbeddedNumbers.ReadInt32(2947))
                {
                    ZoomToHeight();
                }
                else if ((int)this.ZoomType == EmbeddedNumbers.ReadInt32(2951) && pic.Image != null)
                {
                    ZoomToWidth();
                }
                else if ((int)this.ZoomType == 0 && pic.Image != null)
                {
                    // For example, scale 1.2 with the width going from 800 to 1000 gives 1.2 ×
                    // 1000 / 800 = 1.5.
                    float zoom = this._PagesViewer.Settings.Scale * splitContainer.Panel2.Width / this.posWidth;
                    Zoom(zoom);
                }
            }
            // Recorded even when no file is loaded, so the first rescale after opening compares
            // against the latest width.
            this.posWidth = splitContainer.Panel2.Width;
        }

        private void viewRotationButton_Click(object sender, EventArgs e)
        {
            // Advances to the next rotation value while the current one is below the number of
            // ImageRotation members, and otherwise wraps to a fixed value. Rotate then reloads
            // with it.
            if ((int)Rotation < Enum.GetValues(typeof(ImageRotation)).Length)
            {
                Rotation = (ImageRotation)((int)Rotation + EmbeddedNumbers.ReadInt32(2955));
            }
            else
            {
                Rotation = (ImageRotation)EmbeddedNumbers.ReadInt32(2959);
            }
            Rotate(Rotation);
        }

        private void viewsignatureButton_Click(object sender, EventArgs e)
        {
            VerifySignatures();
        }

        private void viewThumbButton_Click(object sender, EventArgs e)
        {
            // Sets the pane's collapsed state to a fixed value rather than toggling it.
            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(2963) != 0;
            if (this._fileLoaded)
            {
                ZoomType zoomType = this._ZoomType;
                // Re-applies the current scale so the page fits the changed panel, then restores
                // the saved type so a fit mode survives the Zoom call.
                Zoom(CurrentZoom);
                this._ZoomType = zoomType;
            }
        }

        /// <summary>
        /// Double-click handler for the signature tree, wired through NodeMouseDoubleClick. A node
        /// tagged with a CertInfo opens the certificate dialog and returns. For a page node tagged
        /// with an int, the as cast gives null, the property access throws, the empty catch takes
        /// it, and control falls through to the page jump.
        /// </summary>
        private void tvSignatures_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null)
            {
                return;
            }

            // Open signer certificate
            try
            {
                ((Form)this.Parent).TopMost = EmbeddedNumbers.ReadInt32(2967) != 0;
                // The dialog is owned by this control's handle. The finally block runs after both
                // the normal and the exception path.
                System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate((e.Node.Tag as CertInfo).X509, this.Handle);
                return;
            }
            catch
            {
            }
            finally
            {
                ((Form)this.Parent).TopMost = EmbeddedNumbers.ReadInt32(2971) != 0;
            }
            // Go to the page stored in the node tag
            try
            {
                Application.DoEvents();
                int page = this._currentPage;
                // The tag's text is parsed as a page and checked against the page range, like
                // typed input, before _previousPage and _currentPage change.
                if (int.TryParse(e.Node.Tag.ToString(), out page))
                {
                    if (page > EmbeddedNumbers.ReadInt32(2975) && page <= this._TotalPages)
                    {
                        this._previousPage = this._currentPage;
                        this._currentPage = page;
                        RefreshPage();
                    }
                }
            }
            catch { }
        }

        private void tbLastPage_Click(object sender, EventArgs e)
        {
            // Jumps straight to the last page without going through the text box; RefreshPage then
            // updates tbPage through DisplayCurrentPage.
            Application.DoEvents();
            if (this._currentPage >= this._TotalPages)
            {
                return;
            }
            this._previousPage = this._currentPage;
            this._currentPage = this._TotalPages;
            RefreshPage();
        }

        /// <summary>
        /// Kiểm tra chữ ký trên tài liệu
        /// </summary>
        private void VerifySignatures()
        {
            // Opens the signature pane, re-applies the current zoom for the narrower viewer while
            // keeping ZoomType, and rebuilds the tree from scratch. Each signature becomes one
            // root with an integrity group, a signer group, an optional timestamp group and a page
            // node.
            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(2979) != 0;
            ZoomType zoomType = this._ZoomType;
            Zoom(CurrentZoom);
            this._ZoomType = zoomType;
            tvSignatures.Nodes.Clear();

            // Dat con tro chuot thanh dong ho cat
            this.Cursor = Cursors.WaitCursor;

            try
            {
                Application.DoEvents();
                // Runs the verifier with the current CRL list and online and OCSP settings, and
                // returns one result per signature.
                List<PdfSignatureInfo> verifList = new PdfVerifier(_CurrentFilename)
                {
                    CrlURLs = this._Urls,
                    OnlineCheckingAllowed = this._AllowedOnlineChecking,
                    OCSPCheckingAllowed = this._AllowedOCSPChecking
                }.VerifySignature();

                // Kiểm tra nếu không có chữ ký nào trên tài liệu
                if (verifList.Count <= EmbeddedNumbers.ReadInt32(2983))
                {
                    // With no signatures the tree holds one informational node and the method
                    // returns before SignatureVerified is raised.
                    tvSignatures.Nodes.Add(new TreeNode(EmbeddedStrings.ReadString(4235), EmbeddedNumbers.ReadInt32(2987), EmbeddedNumbers.ReadInt32(2991)));
                    return;
                }

                // Phát hiện tài liệu giả mạo
                Dictionary<PDFSuspectType, string> susDict = PdfSuspectFinder.SuspectCheck(_CurrentFilename);
                // Forgery checks run separately. Any findings are shown as one root node
                // containing the dictionary serialized as JSON, placed ahead of the signature
                // entries.
                if (susDict != null)
                {
                    if (susDict.Count > EmbeddedNumbers.ReadInt32(2995))
                    {
                        tvSignatures.Nodes.Add(new TreeNode(EmbeddedStrings.ReadString(4284) + iText.Commons.Utils.JsonUtil.SerializeToString(susDict), EmbeddedNumbers.ReadInt32(2999), EmbeddedNumbers.ReadInt32(3003)));
                    }
                }
                // Overall result for the SignatureVerified event. The branches below may only set
                // or raise it.
                Int32 nRes = EmbeddedNumbers.ReadInt32(3007);
                foreach (PdfSignatureInfo info in verifList)
                {
                    // Kiểm tra nếu có sự kiện xảy ra
                    Application.DoEvents();

                    // The parent is one root per signature. Each grandson is a group under it, and
                    // each child is a result line inside a group.
                    TreeNode parent = new TreeNode();
                    TreeNode child = null;
                    TreeNode grandson = null;
                    string certName = string.Empty;
                    string timeStamp = string.Empty;
                    CertInfo cert = null;

                    Boolean bSigValid = EmbeddedNumbers.ReadInt32(3011) != 0, bDocValid = EmbeddedNumbers.ReadInt32(3015) != 0;

                    try
                    {
                        cert = new CertInfo(info.SignerCertificate);
                        certName = cert.ToString();
                    }
                    catch
                    {
                        certName = EmbeddedStrings.ReadString(4353);
                    }
                    var parentText = string.Format(EmbeddedStrings.ReadString(4360), info.SignatureName, certName);

                    parent.Text = parentText;

                    // set tinh nguyen ven, tinh toan ven
                    grandson = new TreeNode(EmbeddedStrings.ReadString(4395), EmbeddedNumbers.ReadInt32(3019), EmbeddedNumbers.ReadInt32(3023));

                    // check ket qua chu ky toan ven
                    if (info.SignatureValidity.ContainsKey((PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3027)))
                    {
                        // The message stored under this validity key becomes the node text, and
                        // the signature flag is updated.
                        child = new TreeNode(info.SignatureValidity[(PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3031)], EmbeddedNumbers.ReadInt32(3035), EmbeddedNumbers.ReadInt32(3039));
                        grandson.Nodes.Add(child);
                        bSigValid = EmbeddedNumbers.ReadInt32(3043) != 0;
                    }
                    else
                    {
                        child = new TreeNode(EmbeddedStrings.ReadString(610), EmbeddedNumbers.ReadInt32(3047), EmbeddedNumbers.ReadInt32(3051));
                        grandson.Nodes.Add(child);
                    }

                    // Check ket qua tai lieu toan ven
                    if (info.SignatureValidity.ContainsKey((PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3055)))
                    {
                        // The document integrity result is shown with a prefix. Its presence also
                        // writes bSigValid.
                        child = new TreeNode(EmbeddedStrings.ReadString(920) + info.SignatureValidity[(PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3059)], EmbeddedNumbers.ReadInt32(3063), EmbeddedNumbers.ReadInt32(3067));
                        grandson.Nodes.Add(child);
                        bSigValid = EmbeddedNumbers.ReadInt32(3071) != 0;
                    }
                    else
                    {
                        child = new TreeNode(EmbeddedStrings.ReadString(873), EmbeddedNumbers.ReadInt32(3075), EmbeddedNumbers.ReadInt32(3079));
                        grandson.Nodes.Add(child);
                    }

                    // check ket qua cua timestamp server
                    if (info.TSACertificate == null)
                    {
                        // Without a TSA certificate there is no timestamp line from the authority,
                        // and bDocValid is set to its fixed value.
                        child = new TreeNode(EmbeddedStrings.ReadString(1048), EmbeddedNumbers.ReadInt32(3083), EmbeddedNumbers.ReadInt32(3087));
                        grandson.Nodes.Add(child);
                        bDocValid = EmbeddedNumbers.ReadInt32(3091) != 0;
                    }
                    else if (info.SignatureValidity.ContainsKey((PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3095)))
                    {
                        child = new TreeNode(EmbeddedStrings.ReadString(4434) + info.SignatureValidity[(PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3099)], EmbeddedNumbers.ReadInt32(3103), EmbeddedNumbers.ReadInt32(3107));
                        int newNodeIndex = grandson.Nodes.Add(child);
                        bDocValid = EmbeddedNumbers.ReadInt32(3111) != 0;
                    }
                    else
                    {
                        child = new TreeNode(EmbeddedStrings.ReadString(981), EmbeddedNumbers.ReadInt32(3115), EmbeddedNumbers.ReadInt32(3119));
                        int newNodeIndex = grandson.Nodes.Add(child);
                    }

                    parent.Nodes.Add(grandson);

                    // Chooses the root icon and group title from the two flags. When both are
                    // false the group is titled as such, and the icon is changed only if it is not
                    // already that one.
                    if (!bSigValid && !bDocValid)
                    {
                        if (parent.ImageIndex != EmbeddedNumbers.ReadInt32(3123))
                        {
                            parent.ImageIndex = EmbeddedNumbers.ReadInt32(3127);
                            parent.SelectedImageIndex = EmbeddedNumbers.ReadInt32(3131);
                        }

                        grandson.Text = EmbeddedStrings.ReadString(4515);
                    }
                    else if (bSigValid)
                    {
                        // A set signature flag writes nRes directly. In the remaining case nRes is
                        // only raised to the threshold if it is below it, so an earlier valid
                        // signature's result is not lowered here.
                        nRes = EmbeddedNumbers.ReadInt32(3135);
                        parent.ImageIndex = EmbeddedNumbers.ReadInt32(3139);
                        parent.SelectedImageIndex = EmbeddedNumbers.ReadInt32(3143);

                        grandson.Text = EmbeddedStrings.ReadString(4588);
                    }
                    else
                    {
                        if (nRes < EmbeddedNumbers.ReadInt32(3147))
                        {
                            nRes = EmbeddedNumbers.ReadInt32(3151);
                        }

                        parent.ImageIndex = EmbeddedNumbers.ReadInt32(3155);
                        parent.SelectedImageIndex = EmbeddedNumbers.ReadInt32(3159);

                        grandson.Text = EmbeddedStrings.ReadString(4671);
                    }
                    // Second group: signing time, or a fixed note for timestamp tokens, plus the
                    // signer.
                    grandson = new TreeNode(EmbeddedStrings.ReadString(1528), EmbeddedNumbers.ReadInt32(3163), EmbeddedNumbers.ReadInt32(3167));

                    if (!info.IsTsp)
                    {
                        try
                        {
                            // DateTime.MinValue means no signing date. The fallback text is shown,
                            // as it is when formatting throws.
                            if (info.SignDate != DateTime.MinValue)
                            {
                                timeStamp = info.SignDate.ToString(EmbeddedStrings.ReadString(1237));
                            }
                            else
                            {
                                timeStamp = EmbeddedStrings.ReadString(4353);
                            }
                        }
                        catch
                        {
                            timeStamp = EmbeddedStrings.ReadString(4353);
                        }
                        child = new TreeNode(string.Format(EmbeddedStrings.ReadString(1202), timeStamp), EmbeddedNumbers.ReadInt32(3171), EmbeddedNumbers.ReadInt32(3175));
                        grandson.Nodes.Add(child);
                    }
                    else
                    {
                        child = new TreeNode(EmbeddedStrings.ReadString(4770), EmbeddedNumbers.ReadInt32(3179), EmbeddedNumbers.ReadInt32(3183));
                        grandson.Nodes.Add(child);
                    }

                    child = new TreeNode(string.Format(EmbeddedStrings.ReadString(4825), certName), EmbeddedNumbers.ReadInt32(3187), EmbeddedNumbers.ReadInt32(3191));
                    // The signer node is tagged with its CertInfo so a double-click opens the
                    // certificate. When the name is the fallback text the tag stays null and the
                    // tree handler ignores the node.
                    child.Tag = (certName.Equals(EmbeddedStrings.ReadString(4353), (StringComparison)EmbeddedNumbers.ReadInt32(3195))) ? null : cert;
                    grandson.Nodes.Add(child);
                    parent.Nodes.Add(grandson);

                    // The timestamp group is added only when the result lacks this validity key.
                    if (!info.SignatureValidity.ContainsKey((PdfSignatureValidity)EmbeddedNumbers.ReadInt32(3199)))
                    {
                        grandson = new TreeNode(EmbeddedStrings.ReadString(2451), EmbeddedNumbers.ReadInt32(3203), EmbeddedNumbers.ReadInt32(3207));
                        try
                        {
                            if (info.TimestampDate != DateTime.MinValue)
                            {
                                timeStamp = info.TimestampDate.ToString(EmbeddedStrings.ReadString(1237));
                            }
                            else
                            {
                                // Thrown so that a missing timestamp date takes the same fallback
                                // text as a formatting failure.
                                throw new Exception();
                            }
                        }
                        catch
                        {
                            timeStamp = EmbeddedStrings.ReadString(4353);
                        }

                        child = new TreeNode(string.Format(EmbeddedStrings.ReadString(1331), timeStamp), EmbeddedNumbers.ReadInt32(3211), EmbeddedNumbers.ReadInt32(3215));
                        grandson.Nodes.Add(child);

                        // For ordinary signatures the TSA certificate gets its own tagged node.
                        // The shared cert and certName variables are overwritten here.
                        if (!info.IsTsp)
                        {
                            try
                            {
                                cert = new CertInfo(info.TSACertificate);
                                certName = cert.ToString();
                            }
                            catch
                            {
                                certName = EmbeddedStrings.ReadString(4353);
                            }
                            child = new TreeNode(string.Format(EmbeddedStrings.ReadString(4848), certName), EmbeddedNumbers.ReadInt32(3219), EmbeddedNumbers.ReadInt32(3223));
                            child.Tag = (certName.Equals(EmbeddedStrings.ReadString(4353), (StringComparison)EmbeddedNumbers.ReadInt32(3227))) ? null : cert;
                            grandson.Nodes.Add(child);
                        }

                        parent.Nodes.Add(grandson);
                    }

                    try
                    {
                        // The page node's Tag is the page number as an int, which the tree handler
                        // parses to jump to that page. If reading it fails, the node is skipped.
                        grandson = new TreeNode(string.Format(EmbeddedStrings.ReadString(4891), info.Page.ToString()), EmbeddedNumbers.ReadInt32(3231), EmbeddedNumbers.ReadInt32(3235));
                        grandson.Tag = info.Page;
                        parent.Nodes.Add(grandson);
                    }
                    catch { }

                    tvSignatures.Nodes.Add(parent);
                }

                // Gui sự kiện tai liệu đã được xác thực
                if (this.SignatureVerified != null)
                {
                    // Raised once after all roots are added, with the highest result the loop
                    // reached.
                    this.SignatureVerified(this, new SignatureVerifiedEventArgs(nRes));
                }
                return;
            }
            catch (Exception)
            {
                // Any failure while verifying or building the tree shows a message box and raises
                // no event. The finally block restores the cursor on every path.
                DialogResult result = MessageBox.Show(EmbeddedStrings.ReadString(4934), EmbeddedStrings.ReadString(2839), (MessageBoxButtons)EmbeddedNumbers.ReadInt32(3239), (MessageBoxIcon)EmbeddedNumbers.ReadInt32(3243));
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Dispose đối tượng
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which holds the ImageList, when called from
            // Dispose().
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ends a signature drag. It converts the selected rectangle from picture box pixels to
        /// page units and raises SignatureAdded. The finally block leaves signature mode, clears
        /// the selection and re-enables the button whatever happened.
        /// </summary>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._isSignatureMode)
            {
                try
                {
                    // Base size of the current page's row, used as the unscaled reference for both
                    // axes.
                    SizeF originalPageSize = GetPageSize(_currentPage);
                    PictureBox pic = sender as PictureBox;
                    if (pic == null)
                    {
                        return;
                    }

                    if (this._selectedArea.IsEmpty)
                    {
                        return;
                    }
                    // Pixels per page unit. For example, a 1200-pixel-wide image of a 600-unit
                    // page gives zoomw 2.
                    float zoomw = pic.Image.Width / originalPageSize.Width;
                    float zoomh = pic.Image.Height / originalPageSize.Height;

                    int x = EmbeddedNumbers.ReadInt32(2775);
                    int y = EmbeddedNumbers.ReadInt32(2779);
                    int width = EmbeddedNumbers.ReadInt32(2783);
                    int height = EmbeddedNumbers.ReadInt32(2787);

                    // Maps the drag according to the rotation offset. Three cases swap or mirror
                    // the axes, and every other value takes the default branch.
                    switch ((int)this._ImageRotate - EmbeddedNumbers.ReadInt32(2791))
                    {
                        case 0:
                            y = (int)(_newRec_x / zoomw);
                            x = (int)(this._newRec_y / zoomh);
                            height = (int)((e.X - _newRec_x) / zoomw);
                            width = (int)((e.Y - this._newRec_y) / zoomh);
                            break;

                        case 1:
                            x = (int)((pic.Image.Width - e.X) / zoomw);
                            y = (int)(this._newRec_y / zoomh);
                            width = (int)((e.X - _newRec_x) / zoomw);
                            height = (int)((e.Y - this._newRec_y) / zoomh);
                            break;

                        case 2:
                            y = (int)((pic.Image.Width - e.X) / zoomw);
                            x = (int)((pic.Image.Height - e.Y) / zoomh);
                            height = (int)((e.X - _newRec_x) / zoomw);
                            width = (int)((e.Y - this._newRec_y) / zoomh);
                            break;

                        default:
                            x = (int)(this._newRec_x / zoomw);
                            // The default keeps x and flips y from the bottom edge, as PDF
                            // coordinates run upward. With page height 800, e.Y 400 and zoomh 2, y
                            // = 800 − 200 = 600. A drag from x 100 to 300 at zoomw 2 gives width
                            // 100.
                            y = (int)(originalPageSize.Height - e.Y / zoomh);
                            width = (int)((e.X - _newRec_x) / zoomw);
                            height = (int)((e.Y - this._newRec_y) / zoomh);
                            break;
                    }

                    if (SignatureAdded != null)
                    {
                        // A null parent Tag skips the event. A Tag that differs from the expected
                        // string throws, and only the finally block then runs.
                        if (this.Parent.Tag != null)
                        {
                            if (!((string)this.Parent.Tag).Equals(EmbeddedStrings.ReadString(4121))) throw new Exception(EmbeddedStrings.ReadString(4178));
                            SignatureAdded(this, new AddSignatureEventArgs(_currentPage, x, y, width, height, (int)_ImageRotate));
                        }
                    }
                }
                finally
                {
                    // Reset here so the next drag starts clean, even if the event handler threw.
                    _selectedArea = Rectangle.Empty;
                    this.Cursor = Cursors.Default;
                    _isSignatureMode = EmbeddedNumbers.ReadInt32(2795) != 0;
                    cmdCreateSignature.Enabled = EmbeddedNumbers.ReadInt32(2799) != 0;
                    ((PictureBox)sender).Invalidate();
                    splitContainer.Panel2.Focus();
                }
            }
        }

        #region Draw

        /// <summary>
        /// Records the drag start in both the rectangle and the _newRec fields. Focus then moves to
        /// Panel2 so it gets the following wheel events.
        /// </summary>
        private void picImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._isSignatureMode)
            {
                this._selectedArea.Location = e.Location;
                this._newRec_x = e.X;
                this._newRec_y = e.Y;
            }
            // WinForms sends MouseWheel to the focused control, and Panel2's handler is where
            // wheel paging happens.
            splitContainer.Panel2.Select();
            bool res = splitContainer.Panel2.Focus();
        }

        /// <summary>
        /// Shows a cross cursor in signature mode and grows the rectangle while the button read
        /// from EmbeddedNumbers is held. The box is repainted on every move.
        /// </summary>
        private void picImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._isSignatureMode)
            {
                Cursor = Cursors.Cross;
                if ((int)e.Button == EmbeddedNumbers.ReadInt32(2803))
                {
                    // The size is the current point minus the start, so dragging up or left gives
                    // negative values, which the Paint handler normalizes.
                    this._selectedArea.Size = new System.Drawing.Size(e.X - _selectedArea.X, e.Y - _selectedArea.Y);
                }
            }
            ((PictureBox)sender).Invalidate();
        }

        //Draw signature
        private void picImage_Paint(object sender, PaintEventArgs e)
        {
            // Draws the selection in red while signature mode is active.
            if (this._isSignatureMode)
            {
                if (!this._selectedArea.IsEmpty)
                {
                    int left = this._selectedArea.X;
                    int top = this._selectedArea.Y;

                    int width = this._selectedArea.Width;
                    int height = this._selectedArea.Height;
                    // A negative extent is turned into a positive one by moving the origin. A drag
                    // from x 200 back to x 120 gives width −80, which becomes left 120 and width
                    // 80.
                    if (width < EmbeddedNumbers.ReadInt32(2807))
                    {
                        left += width;
                        width = -width;
                    }

                    if (height < EmbeddedNumbers.ReadInt32(2811))
                    {
                        top += height;
                        height = -height;
                    }

                    e.Graphics.DrawRectangle(Pens.Red,
                        new Rectangle(left, top, width, height));
                }
            }
        }

        #endregion

        /// <summary>
        /// Looks up the canvas by the fixed name that CreateNewCanvas assigns and returns the
        /// element at an index read from EmbeddedNumbers. When Panel2 holds no such control, as
        /// after Close, the indexer throws.
        /// </summary>
        PictureBox FindPictureBox(string nameFilter)
        {
            return (PictureBox)splitContainer.Panel2.Controls.Find(EmbeddedStrings.ReadString(3664), EmbeddedNumbers.ReadInt32(2815) != 0)[EmbeddedNumbers.ReadInt32(2819)];
        }

        /// <summary>
        /// Tim kiem chu ky theo ten
        /// </summary>
        /// <param name="nameFilter"></param>
        /// <returns></returns>
        Label FindLabelSignature(string nameFilter)
        {
            // Finds a signature overlay label by the signature name that CreateNewCanvas gave it,
            // or returns null when the lookup fails.
            try
            {
                return (Label)splitContainer.Panel2.Controls.Find(nameFilter, EmbeddedNumbers.ReadInt32(2823) != 0)[EmbeddedNumbers.ReadInt32(2827)];
            }
            catch
            {
                return null;
            }
        }

        #region Xử lý tỉ lệ các trang

        /// <summary>
        /// Tạo ra mảng tỉ lệ hiện thị của tài liệu theo kiểu hiển thị
        /// </summary>
        private PageMetrics[] CreatePageSizeArray(SizeF[] originalPSizes, ViewType _viewType)
        {
            // Builds one PageMetrics per display row. Rows never hold more pages than the document
            // has.
            int nbrPageSize = Math.Min(GetPagesPerRow(), originalPSizes.Length);
            List<PageMetrics> pageSizeList = new List<PageMetrics>();
            // Top plus bottom margin. For example, margins of 5 and 5 give 10 units of vertical
            // padding per row.
            int verticalPadding = _pageMargin.Top + _pageMargin.Bottom;

            // View type 0 puts one page per row, so the row size is the page size with a fixed
            // horizontal gap.
            if ((int)_viewType == 0)
            {
                foreach (SizeF size in originalPSizes)
                {
                    PageMetrics cPage = new PageMetrics(size, verticalPadding, EmbeddedNumbers.ReadSingle(2835));
                    pageSizeList.Add(cPage);
                }
            }
            else
            {
                // Horizontal gap per page boundary, with _zoomFactor truncated to an integer.
                int padding = (int)this._zoomFactor;
                for (int i = EmbeddedNumbers.ReadInt32(2843); i < originalPSizes.Length; i += EmbeddedNumbers.ReadInt32(2879))
                {
                    // In one view type the first page stands alone in its row instead of being
                    // grouped.
                    if ((i == 0) && ((int)_viewType == EmbeddedNumbers.ReadInt32(2847)))
                    {
                        pageSizeList.Add(new PageMetrics(originalPSizes[EmbeddedNumbers.ReadInt32(2851)], verticalPadding, EmbeddedNumbers.ReadSingle(2855)));
                    }
                    else
                    {
                        float w = EmbeddedNumbers.ReadSingle(2859);
                        float h = EmbeddedNumbers.ReadSingle(2863);
                        List<SizeF> sizeBuffer = new List<SizeF>();
                        // A row's width is the sum of its page widths and its height is the
                        // tallest page. For pages 600×800 and 612×792, 1212 is added to the width
                        // and 800 is kept as the height.
                        for (int j = i; j < i + nbrPageSize; j += EmbeddedNumbers.ReadInt32(2867))
                        {
                            sizeBuffer.Add(originalPSizes[j]);
                            w += originalPSizes[j].Width;
                            if (originalPSizes[j].Height >= h)
                            {
                                h = originalPSizes[j].Height;
                            }
                        }
                        // The gap grows with the number of pages in the row minus an offset read
                        // from EmbeddedNumbers.
                        pageSizeList.Add(new PageMetrics(new SizeF(w, h), verticalPadding, padding * (sizeBuffer.Count - EmbeddedNumbers.ReadInt32(2871))));
                        // Together with the loop step, this jumps to the first page of the next
                        // row.
                        i += nbrPageSize - EmbeddedNumbers.ReadInt32(2875);
                    }
                }
            }
            return pageSizeList.ToArray();
        }

        internal int GetPagesPerRow()
        {
            // Any view type other than 0 returns the grouped count; type 0 returns the single-page
            // count. CreatePageSizeArray and PageSettings both use it.
            if ((int)_ViewType != 0)
            {
                return EmbeddedNumbers.ReadInt32(2883);
            }
            return EmbeddedNumbers.ReadInt32(2887);
        }

        /// <summary>
        /// Hiển thị số trang hiện tại và tổng số trang
        /// </summary>
        private void DisplayCurrentPage()
        {
            // Writes the total with a prefix and the current page number into the toolbar.
            lbTotalPages.Text = EmbeddedStrings.ReadString(4183) + this._TotalPages.ToString();
            tbPage.Text = (this._currentPage).ToString();
        }

        #endregion Xử lý tỉ lệ các trang

        #region Open/Refresh PDF file

        /// <summary>
        /// Shows the current page. It leaves signature mode first, then either renders the page
        /// with its signature overlays and scrolls to the top, or only re-fits the existing image.
        /// </summary>
        private void RefreshPage()
        {
            this._isSignatureMode = EmbeddedNumbers.ReadInt32(2551) != 0;
            this.cmdCreateSignature.Enabled = EmbeddedNumbers.ReadInt32(2555) != 0;
            this._selectedArea = Rectangle.Empty;

            PictureBox pic = FindPictureBox(this._currentPage.ToString());
            // This is the only check that decides whether a page is re-rendered. The navigation
            // handlers copy the page being left into _previousPage before they change
            // _currentPage, so a real page change fails this test and goes through LoadImage. If
            // the two values are equal, only the existing image is re-fitted at the end of the
            // method and the renderer is not called.
            if (this._previousPage != this._currentPage)
            {
                // Clamps the page and sets the arrow buttons before the number is shown and
                // rendered, so an out-of-range value is corrected first.
                MinMax();
                DisplayCurrentPage();

                // Renders at the viewer's current scale.
                Image img = LoadImage(this._currentPage, ref pic);
                // Rotation is applied to the rendered bitmap, so overlay math below works on the
                // rotated image size.
                ImageUtil.ApplyRotation(ref img, (int)this.Rotation);
                // Sizes the box to the new image, places it and disposes the previous bitmap.
                CheckSuitable(img, ref pic);

                // Refresh imange
                pic.Refresh();

                // Show sigature
                foreach (PdfSignatureInfo sign in this._PdfSignatures)
                {
                    // Labels exist for every signature. Only those on this page are positioned,
                    // and the rest are hidden.
                    Label lb = FindLabelSignature(sign.SignatureName);
                    if (this._currentPage == sign.Page)
                    {
                        try
                        {
                            //Kích thước chữ ký
                            SizeF size = GetPageSize(this._currentPage);
                            // Pixels per page unit on each axis. For example, an image of 1600
                            // pixels for an 800-unit page gives 2.
                            float zoomw = pic.Image.Width / size.Width;
                            float zoomh = pic.Image.Height / size.Height;
                            int Left = EmbeddedNumbers.ReadInt32(2559);
                            int Top = EmbeddedNumbers.ReadInt32(2563);
                            int Width = EmbeddedNumbers.ReadInt32(2567);
                            int Height = EmbeddedNumbers.ReadInt32(2571);
                            Rectangle actualRect = new Rectangle((int)sign.Position[EmbeddedNumbers.ReadInt32(2575)],
                                            (int)sign.Position[EmbeddedNumbers.ReadInt32(2579)],
                                            (int)sign.Position[EmbeddedNumbers.ReadInt32(2583)],
                                            (int)sign.Position[EmbeddedNumbers.ReadInt32(2587)]);

                            // Converts the stored PDF rectangle to image pixels for the current
                            // rotation. The three cases swap or mirror axes, and every other value
                            // takes the default branch.
                            switch ((int)_ImageRotate - EmbeddedNumbers.ReadInt32(2591))
                            {
                                case 0:
                                    Top = (int)(zoomh * actualRect.Left);
                                    Left = (int)(zoomw * actualRect.Top);
                                    Width = (int)(zoomw * actualRect.Height);
                                    Height = (int)(zoomh * actualRect.Width);
                                    Left -= Width;
                                    break;

                                case 1:
                                    Left = (int)(zoomw * actualRect.Left);
                                    Top = (int)(zoomh * actualRect.Top);
                                    Width = (int)(zoomw * actualRect.Width);
                                    Height = (int)(zoomw * actualRect.Height);
                                    Left = pic.Image.Width - Width - Left;
                                    Top -= Height;
                                    break;

                                case 2:
                                    Top = (int)(zoomh * actualRect.Left);
                                    Left = (int)(zoomw * actualRect.Top);
                                    Width = (int)(zoomw * actualRect.Height);
                                    Height = (int)(zoomh * actualRect.Width);
                                    Top = pic.Image.Height - Height - Top;
                                    Left = pic.Image.Width - Left;
                                    break;

                                default:
                                    // The default scales and flips y, since PDF measures from the
                                    // bottom. With image height 1600, zoomh 2 and top 700, Top =
                                    // 1600 − 1400 = 200.
                                    Left = (int)(zoomw * actualRect.Left);
                                    Top = (int)(zoomh * actualRect.Top);
                                    Width = (int)(zoomw * actualRect.Width);
                                    Height = (int)(zoomw * actualRect.Height);
                                    Top = pic.Image.Height - Top;
                                    break;
                            }

                            lb.AutoSize = EmbeddedNumbers.ReadInt32(2595) != 0;
                            lb.Visible = EmbeddedNumbers.ReadInt32(2599) != 0;
                            // Moving the label into the picture box makes its Location relative to
                            // the image, and the transparent background then shows the page behind
                            // it.
                            lb.Parent = pic;
                            lb.BackColor = Color.Transparent;
                            lb.Width = Width;
                            lb.Height = Height;
                            lb.Location = new Point(Left, Top);
                            lb.Cursor = Cursors.Hand;
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // Hidden so overlays from other pages do not stay on screen.
                        lb.Visible = EmbeddedNumbers.ReadInt32(2603) != 0;
                    }
                }

                // Set page view
                bool res = splitContainer.Panel2.Focus();
                // Each newly rendered page starts scrolled to the position read from
                // EmbeddedNumbers.
                splitContainer.Panel2.VerticalScroll.Value = EmbeddedNumbers.ReadInt32(2607);
                return;
            }

            // Same page as before: the existing image is re-fitted without rendering again.
            CheckSuitable(pic.Image, ref pic);
        }

        /// <summary>
        /// Renders page p at the viewer's scale with a wait cursor. Cursor changes are marshalled
        /// through Invoke when the call comes from another thread. The result is a new Bitmap that
        /// CheckSuitable later places in the picture box.
        /// </summary>
        private Image LoadImage(int p, ref PictureBox pic)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { this.Cursor = Cursors.WaitCursor; }));
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
            }

            Bitmap img = PdfRenderer.GetPage(_CurrentFilename, p, _PagesViewer.Settings.Scale);

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { this.Cursor = Cursors.Default; }));
                return img;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }

            return img;
        }

        /// <summary>
        /// Clamps _currentPage to the lower bound and _TotalPages, and sets the enabled state of
        /// the next and previous buttons. Later checks override earlier ones, so the final state
        /// depends on all of them.
        /// </summary>
        private void MinMax()
        {
            if (this._currentPage >= this._TotalPages)
            {
                this._currentPage = this._TotalPages;
                this._btnNextPage.Enabled = EmbeddedNumbers.ReadInt32(2611) != 0;
            }
            else if (this._currentPage <= EmbeddedNumbers.ReadInt32(2615))
            {
                this._currentPage = EmbeddedNumbers.ReadInt32(2619);
                this._btnPriorPage.Enabled = EmbeddedNumbers.ReadInt32(2623) != 0;
            }

            if (this._currentPage < this._TotalPages && this._TotalPages > EmbeddedNumbers.ReadInt32(2627) && this._currentPage > EmbeddedNumbers.ReadInt32(2631))
            {
                this._btnNextPage.Enabled = EmbeddedNumbers.ReadInt32(2635) != 0;
                this._btnPriorPage.Enabled = EmbeddedNumbers.ReadInt32(2639) != 0;
            }

            if (this._currentPage == this._TotalPages && this._TotalPages > EmbeddedNumbers.ReadInt32(2643) && this._currentPage > EmbeddedNumbers.ReadInt32(2647))
            {
                this._btnPriorPage.Enabled = EmbeddedNumbers.ReadInt32(2651) != 0;
            }

            if (this._currentPage == EmbeddedNumbers.ReadInt32(2655) && this._TotalPages > EmbeddedNumbers.ReadInt32(2659))
            {
                this._btnNextPage.Enabled = EmbeddedNumbers.ReadInt32(2663) != 0;
            }

            if (this._TotalPages == EmbeddedNumbers.ReadInt32(2667))
            {
                this._btnNextPage.Enabled = EmbeddedNumbers.ReadInt32(2671) != 0;
                this._btnPriorPage.Enabled = EmbeddedNumbers.ReadInt32(2675) != 0;
            }
        }

        /// <summary>
        /// Fits the picture box to a new image and swaps it in. A null image leaves the box
        /// untouched.
        /// </summary>
        private static void CheckSuitable(Image image, ref PictureBox pic)
        {
            if (image != null)
            {
                SetImageSuitable(ref pic, image);
                ResizePictureBoxControl(ref pic, image);
                ImageUtil.RecalcPageLocation(ref pic);
                // The replaced bitmap is disposed unless it is the same object, which is the case
                // when RefreshPage re-fits the current image.
                Image oldImage = pic.Image;
                pic.Image = image;
                if (oldImage != null && oldImage != image)
                {
                    oldImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Makes the box exactly the image size. Without an image it uses the box's current image.
        /// </summary>
        private static void ResizePictureBoxControl(ref PictureBox pic, Image image)
        {
            if (image != null)
            {
                pic.Width = image.Width;
                pic.Height = image.Height;
            }
            else
            {
                pic.Width = pic.Image.Width;
                pic.Height = pic.Image.Height;
            }
        }

        /// <summary>
        /// Swaps the box's width and height when orientation changes between the old box and the
        /// new image. For example, an 800×600 box receiving a 600×900 image becomes 600×800 before
        /// ResizePictureBoxControl sets 600×900.
        /// </summary>
        private static void SetImageSuitable(ref PictureBox pic, Image image)
        {
            int currentPictureBoxHeight = pic.Height;
            int currentPictureBoxWidth = pic.Width;
            int newImageHeight = image.Height;
            int newImageWidth = image.Width;
            if ((currentPictureBoxWidth > currentPictureBoxHeight && newImageWidth < newImageHeight) || (currentPictureBoxWidth < currentPictureBoxHeight && newImageWidth > newImageHeight))
            {
                pic.Width = currentPictureBoxHeight;
                pic.Height = currentPictureBoxWidth;
            }
        }

        /// <summary>
        /// Replaces everything in Panel2 with one fresh picture box and one hidden label per
        /// signature. Handlers for drag selection and label clicks are wired here, and the width
        /// baseline for proportional resizing is recorded.
        /// </summary>
        private void CreateNewCanvas()
        {
            this.splitContainer.Panel2.SuspendLayout();
            // The controls are copied to a list first, because disposing a control removes it from
            // the collection being enumerated.
            List<Control> oldControls = new List<Control>();
            foreach (Control oldControl in this.splitContainer.Panel2.Controls)
            {
                oldControls.Add(oldControl);
            }
            this.splitContainer.Panel2.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                PictureBox oldPic = oldControl as PictureBox;
                // The image is read before its control is disposed, then disposed separately.
                Image oldImage = oldPic != null ? oldPic.Image : null;
                oldControl.Dispose();
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
            PictureBox _pictureBox = new PictureBox();
            // Fixed name that FindPictureBox looks up.
            _pictureBox.Name = EmbeddedStrings.ReadString(3664);
            this.splitContainer.Panel2.Controls.Add(_pictureBox);
            _pictureBox.SizeMode = (PictureBoxSizeMode)EmbeddedNumbers.ReadInt32(2679);
            _pictureBox.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(2683);
            _pictureBox.Height = this.splitContainer.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            _pictureBox.Width = this.splitContainer.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            _pictureBox.Location = new System.Drawing.Point(EmbeddedNumbers.ReadInt32(2687), EmbeddedNumbers.ReadInt32(2691));
            // These four handlers carry the signature-drag gesture from press to release.
            _pictureBox.MouseUp += new MouseEventHandler(picImage_MouseUp);
            _pictureBox.Paint += new PaintEventHandler(picImage_Paint);
            _pictureBox.MouseDown += new MouseEventHandler(picImage_MouseDown);
            _pictureBox.MouseMove += new MouseEventHandler(picImage_MouseMove);

            // Labels are named after their signature so FindLabelSignature can find them.
            // RefreshPage later sets their size, position and parent for the current page.
            foreach (PdfSignatureInfo sign in this._PdfSignatures)
            {
                Label lbSignature = new Label();
                lbSignature.Name = sign.SignatureName;
                lbSignature.AutoSize = EmbeddedNumbers.ReadInt32(2695) != 0;
                lbSignature.Visible = EmbeddedNumbers.ReadInt32(2699) != 0;
                lbSignature.BackColor = Color.Transparent;
                // Initial size in unscaled page units. RefreshPage resizes it once the zoom is
                // known.
                lbSignature.Width = (int)sign.Position[EmbeddedNumbers.ReadInt32(2703)];
                lbSignature.Height = (int)sign.Position[EmbeddedNumbers.ReadInt32(2707)];
                lbSignature.Location = new System.Drawing.Point(EmbeddedNumbers.ReadInt32(2711), EmbeddedNumbers.ReadInt32(2715));
                lbSignature.Cursor = Cursors.Hand;
                lbSignature.MouseMove += new MouseEventHandler(lbSignature_MouseMove);
                lbSignature.MouseLeave += new EventHandler(lbSignature_MouseLeave);
                lbSignature.MouseClick += new MouseEventHandler(lbSignature_MouseClick);
                this.splitContainer.Panel2.Controls.Add(lbSignature);
            }

            this.splitContainer.Panel2.ResumeLayout();
            // New baseline for the proportional rescale in the resize handler.
            this.posWidth = this.splitContainer.Panel2.Width;
        }

        /// <summary>
        /// Shows a border while the pointer is over a signature, as a hover cue.
        /// </summary>
        private void lbSignature_MouseMove(object sender, MouseEventArgs e)
        {
            ((Label)sender).BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(2719);
        }

        /// <summary>
        /// Removes the hover border when the pointer leaves.
        /// </summary>
        private void lbSignature_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(2723);
        }

        /// <summary>
        /// Verifies the clicked signature in its own dialog. Any exception is shown in a message
        /// box instead of propagating.
        /// </summary>
        private void lbSignature_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string signName = ((Label)sender).Name;
                ShowVerifedResult(signName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, EmbeddedStrings.ReadString(2839), (MessageBoxButtons)EmbeddedNumbers.ReadInt32(2727), (MessageBoxIcon)EmbeddedNumbers.ReadInt32(2731));
            }
        }

        /// <summary>
        /// hien thi ket qua xac tinh chu ky
        /// </summary>
        /// <param name="signName"></param>
        private void ShowVerifedResult(string signName)
        {
            ((Form)this.Parent).TopMost = EmbeddedNumbers.ReadInt32(2735) != 0;
            // Runs a modal verification of the named signature with the same online, OCSP and CRL
            // settings as VerifySignatures. The parent's TopMost state is changed before the
            // dialog and after it closes.
            frmVerifier frmV = new frmVerifier(_CurrentFilename, signName, this._AllowedOnlineChecking, this._AllowedOCSPChecking, this._Urls);
            frmV.ShowDialog();
            ((Form)this.Parent).TopMost = EmbeddedNumbers.ReadInt32(2739) != 0;
        }

        /// <summary>
        /// Tìm kiếm kích thước trang
        /// </summary>
        /// <param name="page">Trang</param>
        /// <returns></returns>
        private SizeF GetPageSize(int page)
        {
            // Returns the BaseSize of the row at the page's index. With one page per row, that is
            // the page's own size.
            return this._Pages[page - EmbeddedNumbers.ReadInt32(2743)].BaseSize;
        }

        /// <summary>
        /// Đi tới một trang
        /// </summary>
        /// <param name="page">Trang</param>
        private void GoToPage(String filename, int page, float zoom, ZoomType zoomType)
        {
            // Closes the current file and reopens the given one at a given page and zoom. Unlike
            // OpenFile, errors are shown in a message box and not rethrown.
            Close();

            // refresh
            try
            {
                this._CurrentFilename = filename;
                SizeF[] PSizes = PdfRenderer.GetPageSizes(filename, Rotation);
                this._Pages = CreatePageSizeArray(PSizes, this._ViewType);
                this._TotalPages = PSizes.Length;
                // Uses the zoom argument as the initial scale, so the caller's zoom is kept across
                // the reload.
                this._PagesViewer = new ThumbnailBuilder(filename, this._TotalPages, new PageSettings(GetPagesPerRow(), this.ViewType, this._zoomFactor, Rotation, zoom), EmbeddedNumbers.ReadInt32(2747) != 0);
                this._PdfSignatures = GetSignatureMap(filename);
                this._currentPage = page;
                CreateNewCanvas();

                PictureBox pic = FindPictureBox(EmbeddedStrings.ReadString(3664));
                ImageUtil.RecalcPageLocation(ref pic);
                pic.Refresh();
                RefreshPage();

                EnableFunctions(EmbeddedNumbers.ReadInt32(2751) != 0);
                if (this.FileLoaded != null)
                {
                    this.FileLoaded(this, EventArgs.Empty);
                }
                // The flag is written after FileLoaded handlers run.
                this._fileLoaded = EmbeddedNumbers.ReadInt32(2755) != 0;
            }
            catch (AccessViolationException)
            {
                // Access violations from the renderer get their own message. Any other failure
                // gets a general one.
                DialogResult result = MessageBox.Show(EmbeddedStrings.ReadString(3748), EmbeddedStrings.ReadString(3970), (MessageBoxButtons)EmbeddedNumbers.ReadInt32(2759), (MessageBoxIcon)EmbeddedNumbers.ReadInt32(2763));
            }
            catch (Exception)
            {
                DialogResult result = MessageBox.Show(EmbeddedStrings.ReadString(3989), EmbeddedStrings.ReadString(3970), (MessageBoxButtons)EmbeddedNumbers.ReadInt32(2767), (MessageBoxIcon)EmbeddedNumbers.ReadInt32(2771));
            }
        }

        public void OpenFile(string pdfFilename, bool verify = false)
        {
            // The file must exist before the view is cleared, so a bad path leaves the current
            // document showing.
            if (!System.IO.File.Exists(pdfFilename))
            {
                throw new Exception(EmbeddedStrings.ReadString(3689));
            }
            try
            {
                ClearView();

                this._CurrentFilename = pdfFilename;

                // Written before loading and again after FileLoaded, so code that runs during
                // loading sees the first value.
                this._fileLoaded = EmbeddedNumbers.ReadInt32(2523) != 0;
                OpenPdf(pdfFilename);
                this.EnableFunctions(EmbeddedNumbers.ReadInt32(2527) != 0);

                // Notify loaded file event
                if (this.FileLoaded != null)
                {
                    this.FileLoaded(this, EventArgs.Empty);
                }

                this._fileLoaded = EmbeddedNumbers.ReadInt32(2531) != 0;

                // Verify
                if (verify)
                {
                    // Optionally runs verification right away through the verify button's handler
                    // and then changes the visibility of the create-signature button.
                    viewsignatureButton_Click(null, null);
                    cmdCreateSignature.Visible = EmbeddedNumbers.ReadInt32(2535) != 0;
                }
            }
            catch (AccessViolationException ave)
            {
                // Rewrapped with a message from EmbeddedStrings and the original as
                // InnerException.
                throw new Exception(EmbeddedStrings.ReadString(3748), ave);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        // Mở file PDF
        private void OpenPdf(string pdfFilename)
        {
            // Measures pages with the current rotation, builds rows and a viewer at a fixed
            // initial scale, reads signature positions, sets the first page and shows it on a
            // fresh canvas.
            SizeF[] PSizes = PdfRenderer.GetPageSizes(pdfFilename, Rotation);
            this._Pages = CreatePageSizeArray(PSizes, this._ViewType);
            this._TotalPages = PSizes.Length;

            // Create viewer
            this._PagesViewer = new ThumbnailBuilder(pdfFilename, this._TotalPages, new PageSettings(GetPagesPerRow(), this.ViewType, this._zoomFactor, Rotation, EmbeddedNumbers.ReadSingle(2539)), EmbeddedNumbers.ReadInt32(2543) != 0);

            this._PdfSignatures = GetSignatureMap(pdfFilename);

            // Set after ClearView has reset _previousPage, so RefreshPage treats this as a page
            // change and renders.
            this._currentPage = EmbeddedNumbers.ReadInt32(2547);

            CreateNewCanvas();

            PictureBox pic = FindPictureBox(EmbeddedStrings.ReadString(3664));

            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();
            RefreshPage();
        }

        #endregion Open/Refresh PDF file

        /// <summary>
        /// Builds the toolbar, viewer and signature pane. Wiring to note: tbPage.Leave goes to
        /// ep_tbPage_LostFocus, the tree's NodeMouseDoubleClick goes to
        /// tvSignatures_NodeMouseClick, and btnCollapse goes to viewThumbButton_Click. The
        /// ImageList supplies the icon indexes used for tree nodes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewer4Cmnt));
            this.toolBar = new Panel();
            this.btnVerify = new Button();
            this.lbSeparator1 = new Label();
            this.lbSeparator2 = new Label();
            this.lbSeparator3 = new Label();
            this.lbSeparator4 = new Label();
            this.lbTotalPages = new Label();
            this.tbPage = new TextBox();
            this.cmdCreateSignature = new Button();
            this.btnRotate = new Button();
            this.btnZoomToWidth = new Button();
            this.btnZoomToHeight = new Button();
            this.btnZoomIn = new Button();
            this.btnZoomOut = new Button();
            this._btnPriorPage = new Button();
            this.btnLastPage = new Button();
            this._btnNextPage = new Button();
            this.pnlViewer = new Panel();
            this.splitContainer = new SplitContainer();
            this.pnlSignatures = new Panel();
            this.lbSignatureInfo = new Label();
            this.pnlSignatureHeader = new Panel();
            this.lbSignatureTitle = new Label();
            this.btnCollapse = new Button();
            this.tvSignatures = new TreeView();
            this.imageList = new ImageList(this.components);
            this.toolBar.SuspendLayout();
            this.pnlViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.pnlSignatures.SuspendLayout();
            this.pnlSignatureHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(3247);
            this.toolBar.Controls.Add(this.btnVerify);
            this.toolBar.Controls.Add(this.lbSeparator1);
            this.toolBar.Controls.Add(this.lbSeparator2);
            this.toolBar.Controls.Add(this.lbSeparator3);
            this.toolBar.Controls.Add(this.lbSeparator4);
            this.toolBar.Controls.Add(this.lbTotalPages);
            this.toolBar.Controls.Add(this.tbPage);
            this.toolBar.Controls.Add(this.cmdCreateSignature);
            this.toolBar.Controls.Add(this.btnRotate);
            this.toolBar.Controls.Add(this.btnZoomToWidth);
            this.toolBar.Controls.Add(this.btnZoomToHeight);
            this.toolBar.Controls.Add(this.btnZoomIn);
            this.toolBar.Controls.Add(this.btnZoomOut);
            this.toolBar.Controls.Add(this._btnPriorPage);
            this.toolBar.Controls.Add(this.btnLastPage);
            this.toolBar.Controls.Add(this._btnNextPage);
            this.toolBar.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3251);
            this.toolBar.Location = new Point(EmbeddedNumbers.ReadInt32(3255), EmbeddedNumbers.ReadInt32(3259));
            this.toolBar.Name = EmbeddedStrings.ReadString(5051);
            this.toolBar.Size = new Size(EmbeddedNumbers.ReadInt32(3263), EmbeddedNumbers.ReadInt32(3267));
            this.toolBar.TabIndex = EmbeddedNumbers.ReadInt32(3271);
            // 
            // btnVerify
            // 
            this.btnVerify.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(3275);
            this.btnVerify.FlatAppearance.BorderColor = Color.Silver;
            this.btnVerify.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnVerify.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnVerify.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3279);
            this.btnVerify.Font = new Font(EmbeddedStrings.ReadString(5076), EmbeddedNumbers.ReadSingle(3283), (FontStyle)EmbeddedNumbers.ReadInt32(3287), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3291), (byte)EmbeddedNumbers.ReadInt32(3295));
            this.btnVerify.Image = Properties.Resources.verify;
            this.btnVerify.ImageAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(3299);
            this.btnVerify.Location = new Point(EmbeddedNumbers.ReadInt32(3303), EmbeddedNumbers.ReadInt32(3307));
            this.btnVerify.Name = EmbeddedStrings.ReadString(5089);
            this.btnVerify.Size = new Size(EmbeddedNumbers.ReadInt32(3311), EmbeddedNumbers.ReadInt32(3315));
            this.btnVerify.TabIndex = EmbeddedNumbers.ReadInt32(3319);
            this.btnVerify.Text = EmbeddedStrings.ReadString(5108);
            this.btnVerify.TextAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(3323);
            this.btnVerify.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3327) != 0;
            this.btnVerify.Click += new EventHandler(this.viewsignatureButton_Click);
            // 
            // lbSeparator1
            // 
            this.lbSeparator1.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3331), (FontStyle)EmbeddedNumbers.ReadInt32(3335), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3339), (byte)EmbeddedNumbers.ReadInt32(3343));
            this.lbSeparator1.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5125));
            this.lbSeparator1.Location = new Point(EmbeddedNumbers.ReadInt32(3347), EmbeddedNumbers.ReadInt32(3351));
            this.lbSeparator1.Name = EmbeddedStrings.ReadString(5150);
            this.lbSeparator1.Size = new Size(EmbeddedNumbers.ReadInt32(3355), EmbeddedNumbers.ReadInt32(3359));
            this.lbSeparator1.TabIndex = EmbeddedNumbers.ReadInt32(3363);
            // 
            // lbSeparator2
            // 
            this.lbSeparator2.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3367), (FontStyle)EmbeddedNumbers.ReadInt32(3371), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3375), (byte)EmbeddedNumbers.ReadInt32(3379));
            this.lbSeparator2.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5163));
            this.lbSeparator2.Location = new Point(EmbeddedNumbers.ReadInt32(3383), EmbeddedNumbers.ReadInt32(3387));
            this.lbSeparator2.Name = EmbeddedStrings.ReadString(2572);
            this.lbSeparator2.Size = new Size(EmbeddedNumbers.ReadInt32(3391), EmbeddedNumbers.ReadInt32(3395));
            this.lbSeparator2.TabIndex = EmbeddedNumbers.ReadInt32(3399);
            // 
            // lbSeparator3
            // 
            this.lbSeparator3.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3403), (FontStyle)EmbeddedNumbers.ReadInt32(3407), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3411), (byte)EmbeddedNumbers.ReadInt32(3415));
            this.lbSeparator3.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5188));
            this.lbSeparator3.Location = new Point(EmbeddedNumbers.ReadInt32(3419), EmbeddedNumbers.ReadInt32(3423));
            this.lbSeparator3.Name = EmbeddedStrings.ReadString(5213);
            this.lbSeparator3.Size = new Size(EmbeddedNumbers.ReadInt32(3427), EmbeddedNumbers.ReadInt32(3431));
            this.lbSeparator3.TabIndex = EmbeddedNumbers.ReadInt32(3435);
            // 
            // lbSeparator4
            // 
            this.lbSeparator4.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3439), (FontStyle)EmbeddedNumbers.ReadInt32(3443), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3447), (byte)EmbeddedNumbers.ReadInt32(3451));
            this.lbSeparator4.Image = (Image)resources.GetObject(EmbeddedStrings.ReadString(5226));
            this.lbSeparator4.Location = new Point(EmbeddedNumbers.ReadInt32(3455), EmbeddedNumbers.ReadInt32(3459));
            this.lbSeparator4.Name = EmbeddedStrings.ReadString(5251);
            this.lbSeparator4.Size = new Size(EmbeddedNumbers.ReadInt32(3463), EmbeddedNumbers.ReadInt32(3467));
            this.lbSeparator4.TabIndex = EmbeddedNumbers.ReadInt32(3471);
            // 
            // lbTotalPages
            // 
            this.lbTotalPages.AutoSize = EmbeddedNumbers.ReadInt32(3475) != 0;
            this.lbTotalPages.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3479), (FontStyle)EmbeddedNumbers.ReadInt32(3483), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3487), (byte)EmbeddedNumbers.ReadInt32(3491));
            this.lbTotalPages.Location = new Point(EmbeddedNumbers.ReadInt32(3495), EmbeddedNumbers.ReadInt32(3499));
            this.lbTotalPages.Name = EmbeddedStrings.ReadString(5264);
            this.lbTotalPages.Size = new Size(EmbeddedNumbers.ReadInt32(3503), EmbeddedNumbers.ReadInt32(3507));
            this.lbTotalPages.TabIndex = EmbeddedNumbers.ReadInt32(3511);
            this.lbTotalPages.Text = EmbeddedStrings.ReadString(3623);
            // 
            // tbPage
            // 
            this.tbPage.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(3515);
            this.tbPage.Font = new Font(EmbeddedStrings.ReadString(5287), EmbeddedNumbers.ReadSingle(3519), (FontStyle)EmbeddedNumbers.ReadInt32(3523), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3527), (byte)EmbeddedNumbers.ReadInt32(3531));
            this.tbPage.Location = new Point(EmbeddedNumbers.ReadInt32(3535), EmbeddedNumbers.ReadInt32(3539));
            this.tbPage.Multiline = EmbeddedNumbers.ReadInt32(3543) != 0;
            this.tbPage.Name = EmbeddedStrings.ReadString(5318);
            this.tbPage.Size = new Size(EmbeddedNumbers.ReadInt32(3547), EmbeddedNumbers.ReadInt32(3551));
            this.tbPage.TabIndex = EmbeddedNumbers.ReadInt32(3555);
            this.tbPage.Text = EmbeddedStrings.ReadString(3620);
            this.tbPage.TextAlign = (HorizontalAlignment)EmbeddedNumbers.ReadInt32(3559);
            this.tbPage.KeyPress += new KeyPressEventHandler(this.ep_tbPage_KeyPress);
            this.tbPage.Leave += new EventHandler(this.ep_tbPage_LostFocus);
            // 
            // cmdCreateSignature
            // 
            this.cmdCreateSignature.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(3563);
            this.cmdCreateSignature.FlatAppearance.BorderColor = Color.Silver;
            this.cmdCreateSignature.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.cmdCreateSignature.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.cmdCreateSignature.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3567);
            this.cmdCreateSignature.Font = new Font(EmbeddedStrings.ReadString(5076), EmbeddedNumbers.ReadSingle(3571), (FontStyle)EmbeddedNumbers.ReadInt32(3575), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3579), (byte)EmbeddedNumbers.ReadInt32(3583));
            this.cmdCreateSignature.Image = Properties.Resources.sign;
            this.cmdCreateSignature.ImageAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(3587);
            this.cmdCreateSignature.Location = new Point(EmbeddedNumbers.ReadInt32(3591), EmbeddedNumbers.ReadInt32(3595));
            this.cmdCreateSignature.Name = EmbeddedStrings.ReadString(5347);
            this.cmdCreateSignature.Size = new Size(EmbeddedNumbers.ReadInt32(3599), EmbeddedNumbers.ReadInt32(3603));
            this.cmdCreateSignature.TabIndex = EmbeddedNumbers.ReadInt32(3607);
            this.cmdCreateSignature.Text = EmbeddedStrings.ReadString(5362);
            this.cmdCreateSignature.TextAlign = (ContentAlignment)EmbeddedNumbers.ReadInt32(3611);
            this.cmdCreateSignature.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3615) != 0;
            this.cmdCreateSignature.Click += new EventHandler(this.tbSignature_Click);
            // 
            // btnRotate
            // 
            this.btnRotate.FlatAppearance.BorderColor = Color.Silver;
            this.btnRotate.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnRotate.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnRotate.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3619);
            this.btnRotate.Image = Properties.Resources.ic_rotation;
            this.btnRotate.Location = new Point(EmbeddedNumbers.ReadInt32(3623), EmbeddedNumbers.ReadInt32(3627));
            this.btnRotate.Name = EmbeddedStrings.ReadString(5385);
            this.btnRotate.Size = new Size(EmbeddedNumbers.ReadInt32(3631), EmbeddedNumbers.ReadInt32(3635));
            this.btnRotate.TabIndex = EmbeddedNumbers.ReadInt32(3639);
            this.btnRotate.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3643) != 0;
            this.btnRotate.Click += new EventHandler(this.viewRotationButton_Click);
            // 
            // btnZoomToWidth
            // 
            this.btnZoomToWidth.FlatAppearance.BorderColor = Color.Silver;
            this.btnZoomToWidth.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnZoomToWidth.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnZoomToWidth.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3647);
            this.btnZoomToWidth.Image = Properties.Resources.fitwidth;
            this.btnZoomToWidth.Location = new Point(EmbeddedNumbers.ReadInt32(3651), EmbeddedNumbers.ReadInt32(3655));
            this.btnZoomToWidth.Name = EmbeddedStrings.ReadString(5408);
            this.btnZoomToWidth.Size = new Size(EmbeddedNumbers.ReadInt32(3659), EmbeddedNumbers.ReadInt32(3663));
            this.btnZoomToWidth.TabIndex = EmbeddedNumbers.ReadInt32(3667);
            this.btnZoomToWidth.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3671) != 0;
            this.btnZoomToWidth.Click += new EventHandler(this.tbZoomToWidth_Click);
            // 
            // btnZoomToHeight
            // 
            this.btnZoomToHeight.FlatAppearance.BorderColor = Color.Silver;
            this.btnZoomToHeight.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnZoomToHeight.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnZoomToHeight.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3675);
            this.btnZoomToHeight.Image = Properties.Resources.fitpage;
            this.btnZoomToHeight.Location = new Point(EmbeddedNumbers.ReadInt32(3679), EmbeddedNumbers.ReadInt32(3683));
            this.btnZoomToHeight.Name = EmbeddedStrings.ReadString(5431);
            this.btnZoomToHeight.Size = new Size(EmbeddedNumbers.ReadInt32(3687), EmbeddedNumbers.ReadInt32(3691));
            this.btnZoomToHeight.TabIndex = EmbeddedNumbers.ReadInt32(3695);
            this.btnZoomToHeight.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3699) != 0;
            this.btnZoomToHeight.Click += new EventHandler(this.tbZoomToHeight_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.FlatAppearance.BorderColor = Color.Silver;
            this.btnZoomIn.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnZoomIn.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnZoomIn.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3703);
            this.btnZoomIn.Image = Properties.Resources.zoomin;
            this.btnZoomIn.Location = new Point(EmbeddedNumbers.ReadInt32(3707), EmbeddedNumbers.ReadInt32(3711));
            this.btnZoomIn.Name = EmbeddedStrings.ReadString(5452);
            this.btnZoomIn.Size = new Size(EmbeddedNumbers.ReadInt32(3715), EmbeddedNumbers.ReadInt32(3719));
            this.btnZoomIn.TabIndex = EmbeddedNumbers.ReadInt32(3723);
            this.btnZoomIn.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3727) != 0;
            this.btnZoomIn.Click += new EventHandler(this.tbZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.FlatAppearance.BorderColor = Color.Silver;
            this.btnZoomOut.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnZoomOut.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnZoomOut.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3731);
            this.btnZoomOut.Image = Properties.Resources.zoomout;
            this.btnZoomOut.Location = new Point(EmbeddedNumbers.ReadInt32(3735), EmbeddedNumbers.ReadInt32(3739));
            this.btnZoomOut.Name = EmbeddedStrings.ReadString(5471);
            this.btnZoomOut.Size = new Size(EmbeddedNumbers.ReadInt32(3743), EmbeddedNumbers.ReadInt32(3747));
            this.btnZoomOut.TabIndex = EmbeddedNumbers.ReadInt32(3751);
            this.btnZoomOut.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3755) != 0;
            this.btnZoomOut.Click += new EventHandler(this.tbZoomOut_Click);
            // 
            // _btnPriorPage
            // 
            this._btnPriorPage.FlatAppearance.BorderColor = Color.Silver;
            this._btnPriorPage.FlatAppearance.MouseDownBackColor = Color.Gray;
            this._btnPriorPage.FlatAppearance.MouseOverBackColor = Color.Gray;
            this._btnPriorPage.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3759);
            this._btnPriorPage.Image = Properties.Resources.arrowup32;
            this._btnPriorPage.Location = new Point(EmbeddedNumbers.ReadInt32(3763), EmbeddedNumbers.ReadInt32(3767));
            this._btnPriorPage.Name = EmbeddedStrings.ReadString(5492);
            this._btnPriorPage.Size = new Size(EmbeddedNumbers.ReadInt32(3771), EmbeddedNumbers.ReadInt32(3775));
            this._btnPriorPage.TabIndex = EmbeddedNumbers.ReadInt32(3779);
            this._btnPriorPage.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3783) != 0;
            this._btnPriorPage.Click += new EventHandler(this.ep_PriorPage);
            // 
            // btnLastPage
            // 
            this.btnLastPage.FlatAppearance.BorderColor = Color.Silver;
            this.btnLastPage.FlatAppearance.MouseDownBackColor = Color.Gray;
            this.btnLastPage.FlatAppearance.MouseOverBackColor = Color.Gray;
            this.btnLastPage.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3787);
            this.btnLastPage.Image = Properties.Resources.icon_last_page;
            this.btnLastPage.Location = new Point(EmbeddedNumbers.ReadInt32(3791), EmbeddedNumbers.ReadInt32(3795));
            this.btnLastPage.Name = EmbeddedStrings.ReadString(5511);
            this.btnLastPage.Size = new Size(EmbeddedNumbers.ReadInt32(3799), EmbeddedNumbers.ReadInt32(3803));
            this.btnLastPage.TabIndex = EmbeddedNumbers.ReadInt32(3807);
            this.btnLastPage.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3811) != 0;
            this.btnLastPage.Click += new EventHandler(this.tbLastPage_Click);
            // 
            // _btnNextPage
            // 
            this._btnNextPage.FlatAppearance.BorderColor = Color.Silver;
            this._btnNextPage.FlatAppearance.MouseDownBackColor = Color.Gray;
            this._btnNextPage.FlatAppearance.MouseOverBackColor = Color.Gray;
            this._btnNextPage.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(3815);
            this._btnNextPage.Image = Properties.Resources.arrowdown32;
            this._btnNextPage.Location = new Point(EmbeddedNumbers.ReadInt32(3819), EmbeddedNumbers.ReadInt32(3823));
            this._btnNextPage.Name = EmbeddedStrings.ReadString(5542);
            this._btnNextPage.Size = new Size(EmbeddedNumbers.ReadInt32(3827), EmbeddedNumbers.ReadInt32(3831));
            this._btnNextPage.TabIndex = EmbeddedNumbers.ReadInt32(3835);
            this._btnNextPage.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(3839) != 0;
            this._btnNextPage.Click += new EventHandler(this.ep_NextPage);
            // 
            // pnlViewer
            // 
            this.pnlViewer.BackColor = SystemColors.ControlDark;
            this.pnlViewer.Controls.Add(this.splitContainer);
            this.pnlViewer.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3843);
            this.pnlViewer.Location = new Point(EmbeddedNumbers.ReadInt32(3847), EmbeddedNumbers.ReadInt32(3851));
            this.pnlViewer.Name = EmbeddedStrings.ReadString(5565);
            this.pnlViewer.Size = new Size(EmbeddedNumbers.ReadInt32(3855), EmbeddedNumbers.ReadInt32(3859));
            this.pnlViewer.TabIndex = EmbeddedNumbers.ReadInt32(3863);
            // 
            // splitContainer
            // 
            this.splitContainer.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(3867);
            this.splitContainer.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3871);
            this.splitContainer.FixedPanel = (FixedPanel)EmbeddedNumbers.ReadInt32(3875);
            this.splitContainer.Location = new Point(EmbeddedNumbers.ReadInt32(3879), EmbeddedNumbers.ReadInt32(3883));
            this.splitContainer.Name = EmbeddedStrings.ReadString(5588);
            this.splitContainer.Panel1.Controls.Add(this.pnlSignatures);
            this.splitContainer.Panel2.AutoScroll = EmbeddedNumbers.ReadInt32(3887) != 0;
            this.splitContainer.Size = new Size(EmbeddedNumbers.ReadInt32(3891), EmbeddedNumbers.ReadInt32(3895));
            this.splitContainer.SplitterDistance = EmbeddedNumbers.ReadInt32(3899);
            this.splitContainer.TabIndex = EmbeddedNumbers.ReadInt32(3903);
            // 
            // pnlSignatures
            // 
            this.pnlSignatures.Controls.Add(this.lbSignatureInfo);
            this.pnlSignatures.Controls.Add(this.pnlSignatureHeader);
            this.pnlSignatures.Controls.Add(this.tvSignatures);
            this.pnlSignatures.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3907);
            this.pnlSignatures.Location = new Point(EmbeddedNumbers.ReadInt32(3911), EmbeddedNumbers.ReadInt32(3915));
            this.pnlSignatures.Name = EmbeddedStrings.ReadString(5617);
            this.pnlSignatures.Size = new Size(EmbeddedNumbers.ReadInt32(3919), EmbeddedNumbers.ReadInt32(3923));
            this.pnlSignatures.TabIndex = EmbeddedNumbers.ReadInt32(3927);
            // 
            // lbSignatureInfo
            // 
            this.lbSignatureInfo.BackColor = Color.Ivory;
            this.lbSignatureInfo.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3931);
            this.lbSignatureInfo.Location = new Point(EmbeddedNumbers.ReadInt32(3935), EmbeddedNumbers.ReadInt32(3939));
            this.lbSignatureInfo.Name = EmbeddedStrings.ReadString(5654);
            this.lbSignatureInfo.Size = new Size(EmbeddedNumbers.ReadInt32(3943), EmbeddedNumbers.ReadInt32(3947));
            this.lbSignatureInfo.TabIndex = EmbeddedNumbers.ReadInt32(3951);
            this.lbSignatureInfo.Text = EmbeddedStrings.ReadString(5667);
            // 
            // pnlSignatureHeader
            // 
            this.pnlSignatureHeader.BackColor = SystemColors.Control;
            this.pnlSignatureHeader.Controls.Add(this.lbSignatureTitle);
            this.pnlSignatureHeader.Controls.Add(this.btnCollapse);
            this.pnlSignatureHeader.Dock = (DockStyle)EmbeddedNumbers.ReadInt32(3955);
            this.pnlSignatureHeader.Location = new Point(EmbeddedNumbers.ReadInt32(3959), EmbeddedNumbers.ReadInt32(3963));
            this.pnlSignatureHeader.Name = EmbeddedStrings.ReadString(6065);
            this.pnlSignatureHeader.Size = new Size(EmbeddedNumbers.ReadInt32(3967), EmbeddedNumbers.ReadInt32(3971));
            this.pnlSignatureHeader.TabIndex = EmbeddedNumbers.ReadInt32(3975);
            // 
            // lbSignatureTitle
            // 
            this.lbSignatureTitle.AutoSize = EmbeddedNumbers.ReadInt32(3979) != 0;
            this.lbSignatureTitle.Font = new Font(EmbeddedStrings.ReadString(1561), EmbeddedNumbers.ReadSingle(3983), (FontStyle)EmbeddedNumbers.ReadInt32(3987), (GraphicsUnit)EmbeddedNumbers.ReadInt32(3991), (byte)EmbeddedNumbers.ReadInt32(3995));
            this.lbSignatureTitle.ForeColor = SystemColors.ControlText;
            this.lbSignatureTitle.Location = new Point(EmbeddedNumbers.ReadInt32(3999), EmbeddedNumbers.ReadInt32(4003));
            this.lbSignatureTitle.Name = EmbeddedStrings.ReadString(6100);
            this.lbSignatureTitle.Size = new Size(EmbeddedNumbers.ReadInt32(4007), EmbeddedNumbers.ReadInt32(4011));
            this.lbSignatureTitle.TabIndex = EmbeddedNumbers.ReadInt32(4015);
            this.lbSignatureTitle.Text = EmbeddedStrings.ReadString(6113);
            // 
            // btnCollapse
            // 
            this.btnCollapse.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(4019);
            this.btnCollapse.FlatAppearance.BorderSize = EmbeddedNumbers.ReadInt32(4023);
            this.btnCollapse.FlatStyle = (FlatStyle)EmbeddedNumbers.ReadInt32(4027);
            this.btnCollapse.Image = Properties.Resources.collapse;
            this.btnCollapse.Location = new Point(EmbeddedNumbers.ReadInt32(4031), EmbeddedNumbers.ReadInt32(4035));
            this.btnCollapse.Name = EmbeddedStrings.ReadString(6146);
            this.btnCollapse.Size = new Size(EmbeddedNumbers.ReadInt32(4039), EmbeddedNumbers.ReadInt32(4043));
            this.btnCollapse.TabIndex = EmbeddedNumbers.ReadInt32(4047);
            this.btnCollapse.UseVisualStyleBackColor = EmbeddedNumbers.ReadInt32(4051) != 0;
            this.btnCollapse.Click += new EventHandler(this.viewThumbButton_Click);
            // 
            // tvSignatures
            // 
            this.tvSignatures.Anchor = (AnchorStyles)EmbeddedNumbers.ReadInt32(4055);
            this.tvSignatures.BackColor = Color.WhiteSmoke;
            this.tvSignatures.BorderStyle = (BorderStyle)EmbeddedNumbers.ReadInt32(4059);
            this.tvSignatures.ImageIndex = EmbeddedNumbers.ReadInt32(4063);
            this.tvSignatures.ImageList = this.imageList;
            this.tvSignatures.Indent = EmbeddedNumbers.ReadInt32(4067);
            this.tvSignatures.Location = new Point(EmbeddedNumbers.ReadInt32(4071), EmbeddedNumbers.ReadInt32(4075));
            this.tvSignatures.Name = EmbeddedStrings.ReadString(6181);
            this.tvSignatures.SelectedImageIndex = EmbeddedNumbers.ReadInt32(4079);
            this.tvSignatures.ShowLines = EmbeddedNumbers.ReadInt32(4083) != 0;
            this.tvSignatures.ShowRootLines = EmbeddedNumbers.ReadInt32(4087) != 0;
            this.tvSignatures.Size = new Size(EmbeddedNumbers.ReadInt32(4091), EmbeddedNumbers.ReadInt32(4095));
            this.tvSignatures.TabIndex = EmbeddedNumbers.ReadInt32(4099);
            this.tvSignatures.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.tvSignatures_NodeMouseClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(EmbeddedStrings.ReadString(6208));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(EmbeddedNumbers.ReadInt32(4103), EmbeddedStrings.ReadString(6253));
            this.imageList.Images.SetKeyName(EmbeddedNumbers.ReadInt32(4107), EmbeddedStrings.ReadString(6274));
            this.imageList.Images.SetKeyName(EmbeddedNumbers.ReadInt32(4111), EmbeddedStrings.ReadString(6291));
            this.imageList.Images.SetKeyName(EmbeddedNumbers.ReadInt32(4115), EmbeddedStrings.ReadString(6310));
            // 
            // PdfViewer4Cmnt
            // 
            this.AutoScaleDimensions = new SizeF(EmbeddedNumbers.ReadSingle(4119), EmbeddedNumbers.ReadSingle(4123));
            this.AutoScaleMode = (AutoScaleMode)EmbeddedNumbers.ReadInt32(4127);
            this.Controls.Add(this.pnlViewer);
            this.Controls.Add(this.toolBar);
            this.MinimumSize = new Size(EmbeddedNumbers.ReadInt32(4131), EmbeddedNumbers.ReadInt32(4135));
            this.Name = EmbeddedStrings.ReadString(6331);
            this.Size = new Size(EmbeddedNumbers.ReadInt32(4139), EmbeddedNumbers.ReadInt32(4143));
            this.Resize += new EventHandler(this.PdfViewer4Cmnt_Resize);
            this.toolBar.ResumeLayout(EmbeddedNumbers.ReadInt32(4147) != 0);
            this.toolBar.PerformLayout();
            this.pnlViewer.ResumeLayout(EmbeddedNumbers.ReadInt32(4151) != 0);
            this.splitContainer.Panel1.ResumeLayout(EmbeddedNumbers.ReadInt32(4155) != 0);
            ((System.ComponentModel.ISupportInitialize)this.splitContainer).EndInit();
            this.splitContainer.ResumeLayout(EmbeddedNumbers.ReadInt32(4159) != 0);
            this.pnlSignatures.ResumeLayout(EmbeddedNumbers.ReadInt32(4163) != 0);
            this.pnlSignatureHeader.ResumeLayout(EmbeddedNumbers.ReadInt32(4167) != 0);
            this.pnlSignatureHeader.PerformLayout();
            this.ResumeLayout(EmbeddedNumbers.ReadInt32(4171) != 0);
        }
    }
}
