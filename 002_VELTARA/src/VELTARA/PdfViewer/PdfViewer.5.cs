/*
 * Displays a PDF one page at a time inside a user control. It overlays clickable regions on
 * signature fields, lets the user drop a signature point or drag a comment rectangle, and reports
 * the results as page-space coordinates through events. OpenFile resets state, reads page sizes
 * and signature field positions, builds one picture box plus one hidden label per signature, then
 * calls PerformPageChange to render the current page at the zoom held in the PageRowProvider
 * options. Navigation, zoom and rotation all end in PerformPageChange. That method fully
 * re-renders only when _previousPage differs from _currentPageIndex, so page-changing callers
 * store the old index first. A collapsible side panel shows PdfSignatureVerifier results as a tree
 * whose nodes carry either certificate info or a page number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
using App.ErrorLogging;
using VELTARA.Pki;

namespace VELTARA.PdfViewer
{
    public class PdfViewer : UserControl
    {
        /// <summary>
        /// Holds the page index before the last navigation, or -1 after open or close.
        /// PerformPageChange compares it with the current index to decide between a full re-render
        /// and just re-fitting the existing image. Nothing inside PerformPageChange updates it, so
        /// each navigation path must set it.
        /// </summary>
        private int _previousPage = -1;
        /// <summary>
        /// Amount added or subtracted by ZoomIn and ZoomOut; 0.25 takes a zoom of 1.0 to 1.25 in
        /// one step.
        /// </summary>
        private float _zoomStep = 0.25f;
        /// <summary>
        /// Lower and upper clamps for stepped zoom; the fit and proportional resize paths go
        /// through Zoom and are not clamped.
        /// </summary>
        private float _minZoom = 0.15f;
        private float _maxZoom = 6.0f;
        /// <summary>
        /// Padding around a page; CalculatePageSizes uses Top + Bottom (2 + 2 = 4) as each row's
        /// vertical margin, and HorizontalMargin exposes Right.
        /// </summary>
        private Padding _margin = new Padding(0, 2, 4, 2);
        /// <summary>
        /// Signature fields found in the open file, each with a name, a page number and a box in
        /// PDF points; one overlay label is created per entry, named after the field.
        /// </summary>
        private List<PageSnapshot> _sigInfo = new List<PageSnapshot>();
        /// <summary>
        /// Rectangle being dragged in comment mode, in picture-box pixels; its size can be negative
        /// while dragging up or left, and Paint normalizes it.
        /// </summary>
        private Rectangle _curSel = Rectangle.Empty;

        /// <summary>
        /// Unzoomed size of the signature cursor image; UpdateCursor multiplies both values by the
        /// current zoom.
        /// </summary>
        private int _width = 100;
        private int _height = 100;

        /// <summary>
        /// Number of wheel notches that must accumulate at a scroll edge before the wheel flips to
        /// the next or previous page.
        /// </summary>
        private const int NEXTPAGE_INTERVAL = 7;
        /// <summary>
        /// Source of the render options; its Options.Zoom is the zoom the page is drawn at. It is
        /// null while no document is open, which is why CurrentZoom falls back to 1.
        /// </summary>
        private PageRowProvider _reader;
        private bool _pdfLoaded;
        /// <summary>
        /// Mode flags for the two placement tools; MouseUp consumes whichever is set and the
        /// page-change and button handlers reset them, so at most one is true at a time.
        /// </summary>
        private bool _isAddingSigPic;
        private bool _isAddingRect;
        /// <summary>
        /// Panel width at the last layout or resize, used as the denominator when Fixed zoom is
        /// scaled in proportion to a new width.
        /// </summary>
        private int _oldWidth;
        private int _nextPageCounter;
        private int _prevPageCounter;
        /// <summary>
        /// Mouse-down point of a comment drag in picture-box pixels; MouseUp measures width and
        /// height from it.
        /// </summary>
        private int _selRectStartX;
        private int _selRectStartY;
        private int _currentPageIndex;
        /// <summary>
        /// Used as the pixel gap between side-by-side pages in CalculatePageSizes and passed to the
        /// render options.
        /// </summary>
        private float _dpi;
        private ZoomType _zoomType;
        private bool _allowOnlineCheck;
        private string[] _additionalCrl;
        private X509Certificate2[] _additionalCerts;
        /// <summary>
        /// Image shown as the mouse cursor while placing a signature; when null the cursor is a
        /// plain hand.
        /// </summary>
        private Image curSigImg;

        public PdfViewer()
        {
            InitializeComponent();
            // Toolbar buttons stay disabled until a document is loaded, and the verification panel
            // starts collapsed.
            EnablePdfControl(false);
            BackColor = SystemColors.Control;
            pdfSplitter.Panel1Collapsed = true;
            // Hooks the wheel on the scrolling page panel so scrolling past an edge can turn
            // pages; the panel receives wheel input only while focused, which is why mouse-down
            // and page changes focus it.
            pdfSplitter.Panel2.MouseWheel += panelPdf_MouseWheel;
        }

        #region Events
        public event System.EventHandler FileLoaded;
        public event System.EventHandler FileClosed;
        public event System.EventHandler ZoomTypeChanged;
        public event AddSignatureEventHandler NumberAdded;
        public event AddSignatureEventHandler DateAdded;
        public event AddSignatureEventHandler CommentAdded;
        public event AddSignatureEventHandler SignatureAdded;
        public event SignatureVerifiedEventHandler SignatureVerified;
        #endregion

        #region Properties
        public string CurrentFilename { get; private set; }
        public ImageRotation Rotation { get; set; }
        public int TotalPages { get; private set; }
        internal PageMetrics[] Pages { get; private set; }
        public ViewType ViewType { get; private set; }
        public Padding PageMargin
        {
            get { return _margin; }
            set { _margin = value; }
        }
        public int HorizontalMargin => PageMargin.Right;
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
        }
        public ZoomType ZoomType
        {
            get { return _zoomType; }
            // Raises ZoomTypeChanged only on a real change. Several methods write _zoomType
            // directly instead of using this setter, so those writes never raise the event.
            private set
            {
                if (_zoomType != value)
                {
                    _zoomType = value;
                    if (ZoomTypeChanged != null)
                    {
                        ZoomTypeChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public float CurrentZoom
        {
            get
            {
                if (_reader != null)
                    return _reader.Options.Zoom;
                return 1f;
            }
        }
        public float ZoomStep
        {
            get { return _zoomStep; }
            set { _zoomStep = value; }
        }
        public float MinZoomFactor
        {
            get { return _minZoom; }
            set { _minZoom = value; }
        }
        public float MaxZoomFactor
        {
            get { return _maxZoom; }
            set { _maxZoom = value; }
        }
        public bool AllowedOnlineChecking
        {
            get { return _allowOnlineCheck; }
            set { _allowOnlineCheck = value; }
        }

        public string[] AdditionalCRLs
        {
            get { return _additionalCrl; }
            set { _additionalCrl = value; }
        }

        public X509Certificate2[] AdditionalCerts
        {
            get { return _additionalCerts; }
            set { _additionalCerts = value; }
        }

        #endregion

        #region Public Funcs

        /// <summary>
        /// Scales the bitmap to the requested size, makes its default transparent color
        /// see-through, and builds a cursor from the resulting icon handle.
        /// </summary>
        public static Cursor CreateCursor(Bitmap bmp, Size sz)
        {
            bmp = new Bitmap(bmp, sz);
            bmp.MakeTransparent();
            return new Cursor(bmp.GetHicon());
        }

        /// <summary>
        /// Sets the picture box cursor for signature placement; for example, with _width 100 and
        /// zoom 1.5 the cursor image is 150 by 150 pixels, so it previews the stamp at page scale.
        /// </summary>
        private void UpdateCursor(PictureBox pic, float zoom)
        {
            if (curSigImg == null)
            {
                pic.Cursor = Cursors.Hand;
                return;
            }
            var cursor = CreateCursor(new Bitmap(curSigImg), new Size((int)(_width * zoom), (int)(_height * zoom)));
            pic.Cursor = cursor;
        }

        /// <summary>
        /// Stores the image and unzoomed size used for the placement cursor; they take effect the
        /// next time the add-signature button is pressed.
        /// </summary>
        public void SetSignatureImage(Image sigImg, int width, int height)
        {
            curSigImg = sigImg;
            _width = width;
            _height = height;
        }


        /// <summary>
        /// Turns the page when the user keeps scrolling at an edge. Each notch while the scrollbar
        /// sits at its bottom adds to the next counter, and each notch at its top adds to the
        /// previous counter. On the seventh notch a downward scroll turns to the next page or an
        /// upward one to the previous page. Without a scrollbar, every notch counts toward both
        /// directions.
        /// </summary>
        private void panelPdf_MouseWheel(object sender, MouseEventArgs e)
        {
            Application.DoEvents();
            if (e.Delta == 0) return;
            if (!_pdfLoaded) return;

            bool gotoNextPage = false;
            bool gotoPrevPage = false;
            if (pdfSplitter.Panel2.VerticalScroll.Visible)
            {
                // Bottom of the scroll range: Value cannot go beyond Maximum minus LargeChange, so
                // reaching it means the end of the page is visible.
                if (pdfSplitter.Panel2.VerticalScroll.Value >= Math.Abs(pdfSplitter.Panel2.VerticalScroll.Maximum - pdfSplitter.Panel2.VerticalScroll.LargeChange))
                {
                    _nextPageCounter++;
                    gotoNextPage = (e.Delta < 0) && (_nextPageCounter >= NEXTPAGE_INTERVAL);
                }
                else if (pdfSplitter.Panel2.VerticalScroll.Value <= 0)
                {
                    _prevPageCounter++;
                    gotoPrevPage = (e.Delta > 0) && (_prevPageCounter >= NEXTPAGE_INTERVAL);
                }
            }
            else
            {
                _nextPageCounter++;
                _prevPageCounter++;
                gotoNextPage = (e.Delta < 0) && (_nextPageCounter >= NEXTPAGE_INTERVAL);
                gotoPrevPage = (e.Delta > 0) && (_prevPageCounter >= NEXTPAGE_INTERVAL);
            }

            // A counter resets only after a successful page change. Failures are swallowed so a
            // wheel event never throws out of the UI handler.
            if (gotoNextPage)
            {
                try
                {
                    GotoNextPage();
                    _nextPageCounter = 0;
                }
                catch { }
            }

            if (gotoPrevPage)
            {
                try
                {
                    GotoPreviousPage();
                    _prevPageCounter = 0;
                }
                catch { }
            }
        }
        /// <summary>
        /// Fully unloads the document. It disposes every child of the page panel in reverse order,
        /// because disposing a control removes it from the collection, and it resets the page
        /// fields and toolbar before raising FileClosed.
        /// </summary>
        public void Close()
        {
            // Cleanup
            CurrentFilename = string.Empty;
            _currentPageIndex = 0;
            _reader = null;
            TotalPages = 0;
            _previousPage = -1;
            Pages = null;
            _zoomType = ZoomType.Fixed;
            _pdfLoaded = false;
            txtPageNumber.Text = "0";
            lblTotalPage.Text = "/0";
            pdfSplitter.Panel1Collapsed = true;
            for (int i = pdfSplitter.Panel2.Controls.Count - 1; i >= 0; i--)
                pdfSplitter.Panel2.Controls[i].Dispose();
            pdfSplitter.Panel2.Controls.Clear();
            pdfSplitter.Panel2.AutoScroll = true;
            EnablePdfControl(false);

            if (FileClosed != null)
            {
                FileClosed(this, EventArgs.Empty);
            }
            GC.Collect();
        }

        /// <summary>
        /// The Goto methods route through the page-number box and its Leave handler, so they share
        /// its range check. A page outside 1..TotalPages is ignored, although the box keeps the
        /// typed text.
        /// </summary>
        public void GotoFirstPage()
        {
            if (_pdfLoaded)
            {
                txtPageNumber.Text = "1";
                txtPageNumber_Leave(null, null);
            }
        }

        public void GotoLastPage()
        {
            if (_pdfLoaded)
            {
                txtPageNumber.Text = this.TotalPages.ToString();
                txtPageNumber_Leave(null, null);
            }
        }

        /// <summary>
        /// Does nothing on the last page, because btnDown_Click returns early there.
        /// </summary>
        public void GotoNextPage()
        {
            if (_pdfLoaded)
            {
                btnDown_Click(null, null);
            }
        }

        public void GotoPage(int page)
        {
            if (_pdfLoaded)
            {
                txtPageNumber.Text = page.ToString();
                txtPageNumber_Leave(null, null);
            }
        }

        public void GotoPreviousPage()
        {
            if (_pdfLoaded)
            {
                btnUp_Click(null, null);
            }
        }

        /// <summary>
        /// Picks the zoom at which the current page's padded width fills the panel. If no vertical
        /// scrollbar shows yet but the page at that zoom would be taller than the panel, the
        /// scrollbar width is reserved anyway, then 2 more pixels are taken off. Example with an
        /// 800-pixel client, a 17-pixel scrollbar and a 612-point padded width: the first pass
        /// gives 800/612 ≈ 1.31. If the page is then too tall, the width becomes 800 − 19 = 781,
        /// giving about 1.28.
        /// </summary>
        public void ZoomToWidth()
        {
            Application.DoEvents();
            var vscvisible = pdfSplitter.Panel2.VerticalScroll.Visible;
            var sbWidth = vscvisible ? SystemInformation.VerticalScrollBarWidth : 0;
            var zoom = (pdfSplitter.Panel2.ClientSize.Width - sbWidth) / Pages[CurrentPageIndex - 1].PaddedSize.Width;
            PageMetrics curPageSize = Pages[CurrentPageIndex - 1];

            if (sbWidth == 0)
            {
                if (curPageSize.Size.Height * zoom + curPageSize.VerticalMargin >= pdfSplitter.Panel2.ClientSize.Height)
                {
                    sbWidth += SystemInformation.VerticalScrollBarWidth;
                }
            }
            sbWidth += 2;
            zoom = (pdfSplitter.Panel2.ClientSize.Width - sbWidth) / Pages[CurrentPageIndex - 1].PaddedSize.Width;

            // Zoom sets the type to Fixed, so FitToWidth must be assigned afterwards or the resize
            // handler would stop re-fitting.
            this.Zoom(zoom);
            ZoomType = ZoomType.FitToWidth;
        }

        /// <summary>
        /// Same scheme as ZoomToWidth turned sideways: a horizontal scrollbar is reserved when the
        /// zoomed page would be wider than the panel. No extra 2-pixel allowance is subtracted
        /// here.
        /// </summary>
        public void ZoomToHeight()
        {
            var hscvisible = pdfSplitter.Panel2.HorizontalScroll.Visible;
            var sbHeight = hscvisible ? SystemInformation.HorizontalScrollBarHeight : 0;
            var zoom = (pdfSplitter.Panel2.ClientSize.Height - sbHeight) / Pages[CurrentPageIndex - 1].PaddedSize.Height;
            PageMetrics curPageSize = Pages[CurrentPageIndex - 1];

            if (sbHeight == 0)
            {
                if (curPageSize.Size.Width * zoom + curPageSize.HorizontalMargin >= pdfSplitter.Panel2.ClientSize.Width)
                {
                    sbHeight += SystemInformation.HorizontalScrollBarHeight;
                }
            }
            zoom = (pdfSplitter.Panel2.ClientSize.Height - sbHeight) / Pages[CurrentPageIndex - 1].PaddedSize.Height;
            this.Zoom(zoom);
            ZoomType = ZoomType.FitToHeight;
        }

        /// <summary>
        /// Adds one zoom step and clamps at the maximum, so 5.9 + 0.25 becomes 6.0. It then
        /// re-renders through PerformPageChange and writes the Fixed type to the field directly, so
        /// ZoomTypeChanged is not raised.
        /// </summary>
        public void ZoomIn()
        {
            Application.DoEvents();
            _reader.Options.Zoom += _zoomStep;
            if (_reader.Options.Zoom > _maxZoom)
            {
                _reader.Options.Zoom = _maxZoom;
            }
            var pic = GLocalPictureBox(CurrentPageIndex.ToString());
            ImageUtil.PictureBoxZoomIn(ref pic);
            pic.Refresh();
            PerformPageChange();
            _zoomType = ZoomType.Fixed;
        }

        /// <summary>
        /// Subtracts one step and clamps at the minimum, so 0.3 − 0.25 becomes 0.15. Unlike ZoomIn,
        /// it sets the type through the property and raises ZoomTypeChanged on a change.
        /// </summary>
        public void ZoomOut()
        {
            Application.DoEvents();
            _reader.Options.Zoom -= _zoomStep;
            if (_reader.Options.Zoom < _minZoom)
            {
                _reader.Options.Zoom = _minZoom;
            }

            var pic = GLocalPictureBox(CurrentPageIndex.ToString());
            ImageUtil.PictureBoxZoomOut(ref pic);
            pic.Refresh();
            PerformPageChange();
            ZoomType = ZoomType.Fixed;
        }

        /// <summary>
        /// Applies an explicit zoom factor and re-renders. Callers that need to keep a fit mode
        /// restore it after this call, because it always leaves the type as Fixed.
        /// </summary>
        public void Zoom(float zoomFactor)
        {
            Application.DoEvents();
            _reader.Options.Zoom = zoomFactor;
            var pic = GLocalPictureBox(CurrentPageIndex.ToString());
            ImageUtil.PictureBoxZoomActual(ref pic);
            pic.Refresh();
            PerformPageChange();
            ZoomType = ZoomType.Fixed;
        }

        /// <summary>
        /// Opens the file with iTextSharp and builds one entry per signature name. It keeps the
        /// field's first widget position, stored as a rectangle whose Top is measured upward from
        /// the bottom of the page in points. Any error is rethrown wrapped in a message that the
        /// signature list could not be read, and the reader is closed in every case.
        /// </summary>
        private List<PageSnapshot> FindSignatures(string path)
        {
            List<PageSnapshot> ret = new List<PageSnapshot>();
            iTextSharp.text.pdf.PdfReader reader = null;
            try
            {
                reader = new iTextSharp.text.pdf.PdfReader(path);
                AcroFields acroFields = reader.AcroFields;
                List<string> names = acroFields.GetSignatureNames();
                for (int i = 0; i < names.Count; ++i)
                {
                    PageSnapshot sig = new PageSnapshot();
                    string name = names[i];
                    sig.Name = name;
                    // IsSelected records whether this signature covers the whole document.
                    sig.IsSelected = acroFields.SignatureCoversWholeDocument(name);

                    AcroFields.FieldPosition fieldPosition = acroFields.GetFieldPositions(name)[0];
                    sig.Bounds = new Rectangle(
                            (int)fieldPosition.position.Left,
                            (int)fieldPosition.position.Top,
                            (int)fieldPosition.position.Width,
                            (int)fieldPosition.position.Height);
                    sig.PageNumber = fieldPosition.page;

                    ret.Add(sig);
                }
                return ret;
            }
            catch (Exception ex)
            {
                throw new Exception("Không đọc được danh sách chữ ký !", ex);
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        /// <summary>
        /// Rebuilds page metrics, the reader, the signature list and the page controls for the new
        /// rotation, but keeps the current page index. The new options start at zoom 1, so any
        /// earlier zoom is dropped.
        /// </summary>
        public void Rotate(ImageRotation rot)
        {
            Rotation = rot;
            var pageSizes = PdfRenderer.GetPageSizesForRotation(CurrentFilename, Rotation);
            Pages = CalculatePageSizes(pageSizes, ViewType);
            TotalPages = pageSizes.Length;
            _reader = new PageRowProvider(CurrentFilename, TotalPages, new RenderOptions(PagesPerRow(), ViewType, _dpi, Rotation, 1f), false);
            _sigInfo = FindSignatures(CurrentFilename);
            CreatePageControls();
            var pic = GLocalPictureBox("picImage");
            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();
            PerformPageChange();
        }
        #endregion

        #region Private Funcs

        private void EnablePdfControl(bool enabled)
        {
            foreach (Control c in topPanel.Controls)
            {
                c.Enabled = enabled;
            }
        }

        #region OPEN FILE HANDLER

        /// <summary>
        /// Resets document state before a new file is loaded. Unlike Close, it clears the
        /// verification tree, leaves the page panel's children for CreatePageControls to dispose,
        /// and raises no event.
        /// </summary>
        private void CloseImmediately()
        {
            Application.DoEvents();
            CurrentFilename = string.Empty;
            _currentPageIndex = 0;
            _reader = null;
            TotalPages = 0;
            _previousPage = -1;
            Pages = null;
            _zoomType = ZoomType.Fixed;
            _pdfLoaded = false;
            txtPageNumber.Text = "0";
            lblTotalPage.Text = "/0";
            pdfSplitter.Panel1Collapsed = true;
            treeSpatialTree.Nodes.Clear();
            EnablePdfControl(false);
            GC.Collect();
        }

        /// <summary>
        /// Loads a PDF into the viewer. When addSign is false, the add-signature button is hidden
        /// and verification runs immediately. _pdfLoaded becomes true only after FileLoaded
        /// handlers return, so navigation calls made from those handlers are ignored.
        /// </summary>
        public void OpenFile(string pdfFilename, bool addSign = true)
        {
            if (!File.Exists(pdfFilename))
            {
                throw new Exception("Không tìm thấy file !");
            }

            try
            {
                btnAddSignature.Visible = addSign;
                CloseImmediately();
                this.CurrentFilename = pdfFilename;
                _pdfLoaded = false;
                AddPdfContent(pdfFilename);
                EnablePdfControl(true);
                if (FileLoaded != null)
                {
                    FileLoaded(this, EventArgs.Empty);
                }
                _pdfLoaded = true;

                if (!addSign)
                    this.btnVerify_Click(null, null);
            }
            catch (AccessViolationException ex)
            {
                // An access violation from loading is rethrown with a message saying the chosen
                // file is not a normal PDF.
                throw new Exception("Tệp PDF bạn chọn không phải là PDF Viewer bình thường!. Vui lòng kiểm tra lại!", ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Order matters here. The signature list must exist before CreatePageControls builds its
        /// labels, the reader must exist before PerformPageChange reads its zoom, and the index is
        /// set to 1 so the first page is rendered.
        /// </summary>
        private void AddPdfContent(string filename)
        {
            var pageSizes = PdfRenderer.GetPageSizesForRotation(filename, Rotation);
            Pages = CalculatePageSizes(pageSizes, ViewType);
            TotalPages = pageSizes.Length;
            _reader = new PageRowProvider(filename, TotalPages, new RenderOptions(PagesPerRow(), ViewType, _dpi, Rotation, 1f), false);
            _sigInfo = FindSignatures(filename);
            _currentPageIndex = 1;
            CreatePageControls();
            var pic = GLocalPictureBox("picImage");
            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();
            this.PerformPageChange();
        }

        /// <summary>
        /// Renders the current page and places the signature overlays. It first cancels any
        /// placement mode and clears the selection, so a page or zoom change always leaves the
        /// tools idle. If _previousPage equals the current index, it only re-fits the picture box
        /// to the image it already shows.
        /// </summary>
        private void PerformPageChange()
        {
            _isAddingSigPic = false;
            _isAddingRect = false;
            btnAddSignature.Enabled = true;
            btnAddComment.Enabled = true;
            btnVerify.Enabled = true;
            _curSel = Rectangle.Empty;

            var pic = GLocalPictureBox(CurrentPageIndex.ToString());
            if (_previousPage != CurrentPageIndex)
            {
                UpdateNavigation();
                UpdatePageInfo();
                // Renders the page at the current zoom, then applies the view rotation to the
                // bitmap before it is shown.
                var pg = LoadImage(CurrentPageIndex, ref pic);

                ImageUtil.ApplyRotation(ref pg, (int)Rotation);
                var img = pg;

                LoadImage(img, ref pic);
                pic.Refresh();

                // Each signature label is shown only on its own page and hidden elsewhere. Errors
                // while placing one label are swallowed so the other labels are still handled.
                foreach (var info in _sigInfo)
                {
                    var lbl = GLocalLabel(info.Name);
                    if (CurrentPageIndex == info.PageNumber)
                    {
                        try
                        {
                            var sz = GOriginalPgSize(CurrentPageIndex);
                            // Pixels per PDF point. For a 612-by-792-point page rendered to 918 by
                            // 1188 pixels, both values are 1.5.
                            var pw = pic.Image.Width / sz.Width;
                            var ph = pic.Image.Height / sz.Height;

                            var x = 0;
                            var y = 0;
                            var w = 0;
                            var h = 0;
                            switch (Rotation)
                            {
                                // With a quarter turn, the field's width and height trade places
                                // on screen, and its left and top edges map to the image's y and
                                // x.
                                case ImageRotation.Rotate90:
                                    {
                                        y = (int)(ph * info.Bounds.Left);
                                        x = (int)(pw * info.Bounds.Top);
                                        w = (int)(pw * info.Bounds.Height); //Swapped for clockwise rotation
                                        h = (int)(ph * info.Bounds.Width); //Swapped for clockwise rotation
                                        x -= w;
                                        break;
                                    }
                                case ImageRotation.Rotate180:
                                    {
                                        x = (int)(pw * info.Bounds.Left);
                                        y = (int)(ph * info.Bounds.Top);
                                        w = (int)(pw * info.Bounds.Width);
                                        h = (int)(pw * info.Bounds.Height);
                                        x = pic.Image.Width - w - x;
                                        y -= h;
                                        break;
                                    }
                                case ImageRotation.Rotate270:
                                    {
                                        y = (int)(ph * info.Bounds.Left);
                                        x = (int)(pw * info.Bounds.Top);
                                        w = (int)(pw * info.Bounds.Height); //Swapped for clockwise rotation
                                        h = (int)(ph * info.Bounds.Width); //Swapped for clockwise rotation
                                        y = pic.Image.Height - h - y;
                                        x = pic.Image.Width - x;
                                        break;
                                    }
                                // Unrotated case, where PDF y grows upward and image y grows
                                // downward. With the 1.5 scale above and Bounds (100, 200, 150,
                                // 50): x = 150, y = 1188 − 300 = 888, w = 225, h = 75.
                                default:
                                    {
                                        x = (int)(pw * info.Bounds.Left);
                                        y = (int)(ph * info.Bounds.Top);
                                        w = (int)(pw * info.Bounds.Width);
                                        h = (int)(pw * info.Bounds.Height);
                                        y = pic.Image.Height - y;
                                        break;
                                    }
                            }
                            lbl.AutoSize = false;
                            lbl.Visible = true;
                            lbl.Parent = pic;
                            lbl.BackColor = Color.Transparent;
                            lbl.Width = w;
                            lbl.Height = h;
                            lbl.Location = new Point(x, y);
                            lbl.Cursor = Cursors.Hand;
                        }
                        catch { }
                    }
                    else
                    {
                        lbl.Visible = false;
                    }
                }

                //Focus
                pdfSplitter.Panel2.Focus();

                // Scrolls back to the top so each newly shown page starts at its first line.
                pdfSplitter.Panel2.VerticalScroll.Value = 0;
            }
            else
            {
                LoadImage(pic.Image, ref pic);
            }
        }

        /// <summary>
        /// Shows the wait cursor while PdfRenderer draws the page at the current zoom. Cursor
        /// changes are marshalled with Invoke when called off the UI thread, and the cursor is
        /// restored before returning.
        /// </summary>
        private Image LoadImage(int pageNum, ref PictureBox pic)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(
                delegate ()
                {
                    this.Cursor = Cursors.WaitCursor;
                }
            ));
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
            }
            var ret = PdfRenderer.CreatePicture(CurrentFilename, pageNum, _reader.Options.Zoom);

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(
                delegate ()
                {
                    this.Cursor = Cursors.Default;
                }
            ));

                return ret;
            }
            this.Cursor = Cursors.Default;
            return ret;
        }

        /// <summary>
        /// Clamps the index into 1..TotalPages and sets the arrow buttons. With 5 pages: page 5
        /// disables Down and enables Up, page 1 disables Up and enables Down, and any middle page
        /// enables both. A one-page file disables both.
        /// </summary>
        private void UpdateNavigation()
        {
            if (CurrentPageIndex >= TotalPages)
            {
                _currentPageIndex = TotalPages;
                btnDown.Enabled = false;
            }
            else if (CurrentPageIndex <= 1)
            {
                _currentPageIndex = 1;
                btnUp.Enabled = false;
            }

            if (CurrentPageIndex < TotalPages && TotalPages > 1 && CurrentPageIndex > 1)
            {
                btnDown.Enabled = true;
                btnUp.Enabled = true;
            }

            if (CurrentPageIndex == TotalPages && TotalPages > 1 && CurrentPageIndex > 1)
            {
                btnUp.Enabled = true;
            }

            if (CurrentPageIndex == 1 && TotalPages > 1)
            {
                btnDown.Enabled = true;
            }

            if (TotalPages == 1)
            {
                btnDown.Enabled = false;
                btnUp.Enabled = false;
            }
        }

        private void UpdatePageInfo()
        {
            lblTotalPage.Text = "/" + this.TotalPages.ToString();
            txtPageNumber.Text = CurrentPageIndex.ToString();
        }

        /// <summary>
        /// Fits the picture box to a new image: swaps its sides on an orientation change, sets its
        /// exact size, lets ImageUtil position it, then assigns the image. A null image leaves the
        /// box unchanged.
        /// </summary>
        private static void LoadImage(Image pg, ref PictureBox pic)
        {
            if (pg != null)
            {
                AdjustSize(ref pic, pg);
                SetImageSize(ref pic, pg);
                ImageUtil.RecalcPageLocation(ref pic);
                pic.Image = pg;
            }
        }

        private static void SetImageSize(ref PictureBox outPic, Image pg)
        {
            if (pg != null)
            {
                outPic.Width = pg.Width;
                outPic.Height = pg.Height;
            }
            else
            {
                outPic.Width = outPic.Image.Width;
                outPic.Height = outPic.Image.Height;
            }
        }

        /// <summary>
        /// Swaps width and height only when the box and the new image differ in orientation, for
        /// example a landscape box receiving a portrait page.
        /// </summary>
        private static void AdjustSize(ref PictureBox outPic, Image pg)
        {
            var paneHeight = outPic.Height;
            var paneWidth = outPic.Width;
            var newHeight = pg.Height;
            var newWidth = pg.Width;

            if (paneWidth > paneHeight && newWidth < newHeight ||
                paneWidth < paneHeight && newWidth > newHeight)
            {
                outPic.Width = paneHeight;
                outPic.Height = paneWidth;
            }
        }

        /// <summary>
        /// Replaces the panel's children with one picture box named picImage and one hidden label
        /// per signature. The reverse dispose loop is needed because each dispose removes the
        /// control from the collection.
        /// </summary>
        private void CreatePageControls()
        {
            pdfSplitter.Panel2.SuspendLayout();
            for (int i = pdfSplitter.Panel2.Controls.Count - 1; i >= 0; i--)
                pdfSplitter.Panel2.Controls[i].Dispose();
            pdfSplitter.Panel2.Controls.Clear();
            var pic = new PictureBox();
            pic.Name = "picImage";
            pdfSplitter.Panel2.Controls.Add(pic);
            pic.SizeMode = PictureBoxSizeMode.Zoom;
            pic.Dock = DockStyle.None;
            // Initial size leaves room for both scrollbars; LoadImage resizes the box to the
            // rendered page afterwards.
            pic.Height = pdfSplitter.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            pic.Width = pdfSplitter.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            pic.Location = new Point(0, 0);
            pic.MouseUp += picImage_MouseUp;
            pic.Paint += picImage_Paint;
            pic.MouseDown += picImage_MouseDown;
            pic.MouseMove += picImage_MouseMove;
            //Create labels
            foreach (var info in _sigInfo)
            {
                var lbl = new Label();
                // Labels are named after their field so GLocalLabel can find them, and so a click
                // can pass the field name to the verifier.
                lbl.Name = info.Name;
                lbl.AutoSize = false;
                lbl.Visible = false;
                lbl.BackColor = Color.Transparent;
                lbl.Width = info.Bounds.Width;
                lbl.Height = info.Bounds.Height;
                lbl.Location = new Point(0, 0);
                lbl.Cursor = Cursors.Hand;
                lbl.MouseMove += (s, e) =>
                {
                    var src = s as Label;
                    src.BorderStyle = BorderStyle.FixedSingle;
                };
                lbl.MouseLeave += (s, e) =>
                {
                    var src = s as Label;
                    src.BorderStyle = BorderStyle.None;
                };
                lbl.MouseClick += (s, e) =>
                {
                    // Clicks on a signature are ignored while a placement tool is active, so
                    // placing a stamp over an existing signature does not open the verifier.
                    if (_isAddingSigPic || _isAddingRect) return;
                    try
                    {
                        var src = s as Label;
                        var key = src.Name;
                        DoVerifySignature(key);
                    }
                    catch (Exception ex)
                    {
                        DialogResult dialogResult = MessageBox.Show(ex.Message, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Question);
                    }
                };
                pdfSplitter.Panel2.Controls.Add(lbl);
            }
            pdfSplitter.Panel2.ResumeLayout();

            _oldWidth = pdfSplitter.Panel2.Width;
        }

        /// <summary>
        /// Kiểm tra chữ ký
        /// </summary>
        /// <param name="fieldName">TÊn trường kiểm tra</param>
        private void DoVerifySignature(string fieldName)
        {
            ((Form)Parent).TopMost = false;
            // The parent is cast to Form, so this control must sit directly on a form. TopMost is
            // cleared so the modal verifier is not hidden behind the parent, then restored when it
            // closes.
            using (frmVerifier verifier = new frmVerifier(this.CurrentFilename, fieldName, _allowOnlineCheck, _additionalCrl){ AdditionalCerts = this.AdditionalCerts })
                verifier.ShowDialog();
            ((Form)Parent).TopMost = true;
        }

        /// <summary>
        /// Page size in points for a 1-based page number, taken from the metrics computed at load
        /// or rotation.
        /// </summary>
        private SizeF GOriginalPgSize(int pageNo)
        {
            return Pages[pageNo - 1].Size;
        }

        /// <summary>
        /// Completes a placement tool on mouse release. Signature mode turns the click point into
        /// page coordinates and raises SignatureAdded with zero width and height. Comment mode
        /// turns the dragged rectangle into page coordinates and raises CommentAdded. Both paths
        /// need the parent's Tag to match an embedded string, otherwise they throw, and the finally
        /// blocks always leave the tools idle.
        /// </summary>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (_isAddingSigPic)
            {
                var pic = sender as PictureBox;
                try
                {
                    // Returning here still runs the finally block below, so a missing Tag cancels
                    // signature mode.
                    if (this.Parent.Tag == null)
                        return;
                    var sz = GOriginalPgSize(this.CurrentPageIndex);
                    if (pic == null) return;
                    var pw = pic.Image.Width / sz.Width;
                    var ph = pic.Image.Height / sz.Height;

                    int x = 0, y = 0;
                    switch (Rotation)
                    {
                        case ImageRotation.Rotate90:
                            y = (int)(e.X / pw);
                            x = (int)(e.Y / ph);
                            break;
                        case ImageRotation.Rotate180:
                            x = (int)((pic.Image.Width - e.X) / pw);
                            y = (int)(e.Y / ph);
                            break;
                        case ImageRotation.Rotate270:
                            y = (int)((pic.Image.Width - e.X) / pw);
                            x = (int)((pic.Image.Height - e.Y) / ph);
                            break;
                        // Unrotated: divide by the scale and flip y from the top. At 1.5 on a
                        // 792-point page, a click at (300, 600) becomes x = 200, y = 792 − 400 =
                        // 392.
                        default:
                            x = (int)(e.X / pw);
                            y = (int)(sz.Height - e.Y / ph);
                            break;
                    }

                    if (!((string)this.Parent.Tag).Equals(EmbeddedResources.ReadPackedString(4854)))
                        throw new Exception("Chưa xác định form cha !");
                    if (this.SignatureAdded != null)
                    {
                        this.SignatureAdded(this, new AddSignatureEventArgs(this.CurrentPageIndex, x, y, 0, 0, (int)Rotation));
                    }
                }
                finally
                {
                    _isAddingRect = false;
                    _isAddingSigPic = false;
                    btnAddComment.Enabled = true;
                    btnAddSignature.Enabled = true;
                    pic.Cursor = Cursors.Default;
                    pic.Invalidate();
                    pdfSplitter.Panel2.Focus();
                }
            }
            else if (_isAddingRect)
            {
                PictureBox pic = sender as PictureBox;
                try
                {
                    var sz = GOriginalPgSize(this.CurrentPageIndex);
                    if (pic == null) return;
                    // A click without a drag leaves the selection empty; the finally block still
                    // cancels comment mode.
                    if (_curSel.Size.IsEmpty)
                        return;

                    var pw = pic.Image.Width / sz.Width;
                    var ph = pic.Image.Height / sz.Height;

                    int x = 0, y = 0, w = 0, h = 0;
                    switch (Rotation)
                    {
                        case ImageRotation.Rotate90:
                            y = (int)(_selRectStartX / pw);
                            x = (int)(_selRectStartY / ph);
                            h = (int)((e.X - _selRectStartX) / pw);
                            w = (int)((e.Y - _selRectStartY) / ph);
                            break;
                        case ImageRotation.Rotate180:
                            x = (int)((pic.Image.Width - e.X) / pw);
                            y = (int)(_selRectStartY / ph);
                            w = (int)((e.X - _selRectStartX) / pw);
                            h = (int)((e.Y - _selRectStartY) / ph);
                            break;
                        case ImageRotation.Rotate270:
                            y = (int)((pic.Image.Width - e.X) / pw);
                            x = (int)((pic.Image.Height - e.Y) / ph);
                            h = (int)((e.X - _selRectStartX) / pw);
                            w = (int)((e.Y - _selRectStartY) / ph);
                            break;
                        // Unrotated: x comes from the drag start and y from the release point
                        // flipped to page space. Dragging from (150, 300) to (450, 450) at 1.5 on
                        // a 792-point page gives x = 100, y = 492, w = 200, h = 100.
                        default:
                            x = (int)(_selRectStartX / pw);
                            y = (int)((sz.Height - e.Y / ph));
                            w = (int)((e.X - _selRectStartX) / pw);
                            h = (int)((e.Y - _selRectStartY) / ph);
                            break;
                    }
                    // The comment event is skipped silently when the parent has no Tag or nobody
                    // is subscribed.
                    if (Parent.Tag == null || this.CommentAdded == null) return;
                    if (!((string)this.Parent.Tag).Equals(EmbeddedResources.ReadPackedString(4854)))
                        throw new Exception("Chưa xác định form cha !");
                    this.CommentAdded(this, new AddSignatureEventArgs(CurrentPageIndex, x, y, w, h, (int)Rotation));

                }
                finally
                {
                    _curSel = Rectangle.Empty;
                    Cursor = Cursors.Default;
                    _isAddingRect = false;
                    _isAddingSigPic = false;
                    btnAddComment.Enabled = true;
                    btnAddSignature.Enabled = true;
                    pic.Invalidate();
                    pdfSplitter.Panel2.Focus();
                }
            }
        }

        /// <summary>
        /// Records the drag start in comment mode and focuses the page panel so the wheel keeps
        /// working after clicking the page.
        /// </summary>
        private void picImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (_isAddingRect)
            {
                _curSel.Location = e.Location;
                _selRectStartX = e.X;
                _selRectStartY = e.Y;
            }
            pdfSplitter.Panel2.Select();
            pdfSplitter.Panel2.Focus();
        }

        /// <summary>
        /// While the left button is held in comment mode, the selection size follows the pointer.
        /// Every move invalidates the box so Paint redraws the rubber band.
        /// </summary>
        private void picImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isAddingRect)
            {
                this.Cursor = Cursors.Cross;
                if (e.Button == MouseButtons.Left)
                {
                    _curSel.Size = new Size(e.X - _curSel.X, e.Y - _curSel.Y);
                }
            }
            (sender as PictureBox).Invalidate();
        }

        /// <summary>
        /// Draws the selection in red, turning negative sizes into a positive rectangle. For
        /// example, x = 200 with width −40 is drawn at x = 160 with width 40.
        /// </summary>
        private void picImage_Paint(object sender, PaintEventArgs e)
        {
            if (_isAddingRect)
            {
                if (!_curSel.IsEmpty)
                {
                    var x = _curSel.X;
                    var y = _curSel.Y;
                    var width = _curSel.Width;
                    var height = _curSel.Height;

                    if (width < 0)
                    {
                        x += width;
                        width = -width;
                    }
                    if (height < 0)
                    {
                        y += height;
                        height = -height;
                    }

                    e.Graphics.DrawRectangle(Pens.Red, new Rectangle(x, y, width, height));
                }
            }
        }
        #endregion

        /// <summary>
        /// Finds the single page picture box, named picImage, anywhere under the page panel.
        /// </summary>
        private PictureBox GLocalPictureBox(string name)
        {
            return (PictureBox)pdfSplitter.Panel2.Controls.Find("picImage", true)[0];
        }

        /// <summary>
        /// Looks up a signature overlay by field name and returns null when no such control exists.
        /// </summary>
        private Label GLocalLabel(string name)
        {
            try
            {
                return (Label)pdfSplitter.Panel2.Controls.Find(name, true)[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Computes display metrics per row. In single-page view each page is its own row with the
        /// vertical margin. Otherwise pages are grouped two per row: widths add up, the tallest
        /// height wins, and _dpi pixels separate them. Book view puts the first page alone as a
        /// cover. With 5 pages in book view, the rows are page 0, pages 1–2 and pages 3–4.
        /// </summary>
        private PageMetrics[] CalculatePageSizes(SizeF[] pageSizes, ViewType layout)
        {
            int np = Math.Min(PagesPerRow(), pageSizes.Length);

            int vm = PageMargin.Top + PageMargin.Bottom;
            List<PageMetrics> pageSizeList = new List<PageMetrics>();
            if (layout == ViewType.SinglePage)
            {
                foreach (SizeF ps in pageSizes)
                {
                    PageMetrics info = new PageMetrics(ps, vm, 0);
                    pageSizeList.Add(info);
                }
            }
            else
            {
                int gap = (int)_dpi;
                for (int i = 0; i < pageSizes.Length; i++)
                {
                    if (i == 0 && layout == ViewType.BookView)
                    {// Cover page
                        pageSizeList.Add(new PageMetrics(pageSizes[0], vm, 0));
                    }
                    else
                    {
                        // next pages
                        float width = 0;
                        float height = 0;
                        List<SizeF> sizes = new List<SizeF>();
                        for (int j = i; j < (i + np); j++)
                        {
                            sizes.Add(pageSizes[j]);
                            width += pageSizes[j].Width;
                            if (pageSizes[j].Height >= height)
                            {
                                height = pageSizes[j].Height;
                            }
                        }
    
                        pageSizeList.Add(new PageMetrics(new SizeF(width, height), vm, gap * (sizes.Count - 1)));
                        // Skips the pages already placed in this row; together with the loop's own
                        // increment, i advances by np.
                        i += (np - 1);
                    }
                }
            }
            return pageSizeList.ToArray();
        }

        /// <summary>
        /// Two pages per row for any view other than single page.
        /// </summary>
        internal int PagesPerRow()
        {
            return ViewType != ViewType.SinglePage ? 2 : 1;
        }

        /// <summary>
        /// Enter parses the box and clamps the index into 1..TotalPages, then moves focus to the
        /// panel. That focus change raises Leave, which does the render. Other keys are filtered so
        /// only digits and control keys reach the box.
        /// </summary>
        private void txtPageNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                _previousPage = CurrentPageIndex;
                int.TryParse(txtPageNumber.Text, out _currentPageIndex);
                if (CurrentPageIndex <= 0)
                {
                    _currentPageIndex = 1;
                }
                if (CurrentPageIndex > TotalPages)
                {
                    _currentPageIndex = TotalPages;
                }
                pdfSplitter.Panel2.Focus();
                e.Handled = true;
            }
            if (!Char.IsControl(e.KeyChar))
            {
                if (!Char.IsNumber(e.KeyChar))
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Applies a typed page number within 1..TotalPages. _previousPage is updated only when the
        /// number differs, which keeps the value KeyPress stored when Enter already changed the
        /// index. Anything unparsable or out of range is ignored.
        /// </summary>
        private void txtPageNumber_Leave(object sender, EventArgs e)
        {
            Application.DoEvents();
            var pageNum = CurrentPageIndex;
            if (Int32.TryParse(txtPageNumber.Text, out pageNum))
            {
                if (pageNum > 0 && pageNum <= this.TotalPages)
                {
                    if (pageNum != CurrentPageIndex)
                        _previousPage = CurrentPageIndex;
                    _currentPageIndex = pageNum;
                    PerformPageChange();
                }
            }
        }

        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void btnFitHeight_Click(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        private void btnFitWidth_Click(object sender, EventArgs e)
        {
            ZoomToWidth();
        }

        /// <summary>
        /// Enters signature placement: disables both tool buttons until MouseUp or a page change,
        /// and shows the stamp image as the cursor at the current zoom.
        /// </summary>
        private void btnAddSignature_Click(object sender, EventArgs e)
        {
            _isAddingSigPic = true;
            _isAddingRect = false;
            btnAddSignature.Enabled = false;
            btnAddComment.Enabled = false;
            var pic = GLocalPictureBox(CurrentPageIndex.ToString());
            UpdateCursor(pic, _reader.Options.Zoom);
        }

        /// <summary>
        /// Enters comment mode with an empty selection; the drag itself is driven by the picture
        /// box mouse handlers.
        /// </summary>
        private void btnAddComment_Click(object sender, EventArgs e)
        {
            _curSel = Rectangle.Empty;
            _isAddingSigPic = false;
            _isAddingRect = true;
            btnAddSignature.Enabled = false;
            btnAddComment.Enabled = false;
        }

        /// <summary>
        /// Wired to the control's own Resize. Fit modes are recomputed for the new size, and Fixed
        /// zoom scales with width. For example, zoom 1.0 with the width going from 800 to 1000
        /// becomes 1.25. The new width is stored afterwards as the next baseline.
        /// </summary>
        private void pdfSplitter_Panel2_Resize(object sender, EventArgs e)
        {
            if (_pdfLoaded)
            {
                var pic = GLocalPictureBox("picImage");
                if (this.ZoomType == ZoomType.FitToHeight)
                {
                    ZoomToHeight();
                }
                else if ((this.ZoomType == ZoomType.FitToWidth) && (pic.Image != null))
                {
                    ZoomToWidth();
                }
                else if (this.ZoomType == ZoomType.Fixed)
                {
                    if (pic.Image != null)
                    {
                        var zoom = _reader.Options.Zoom * pdfSplitter.Panel2.Width / _oldWidth;
                        Zoom(zoom);
                    }
                }
            }
            _oldWidth = pdfSplitter.Panel2.Width;
        }

        /// <summary>
        /// Cycles through the rotation enum in value order, wrapping from the last value back to
        /// None, then rebuilds the view.
        /// </summary>
        private void btnRotate_Click(object sender, EventArgs e)
        {
            if ((int)Rotation < Enum.GetValues(typeof(ImageRotation)).Length - 1)
                Rotation += 1;
            else
                Rotation = ImageRotation.None;

            Rotate(Rotation);
        }

        /// <summary>
        /// Trích lục chữ ký số
        /// </summary>
        private void OpenSignatureTree()
        {
            // Opening the side panel narrows the page area. The current zoom is re-applied and the
            // saved zoom type restored, because Zoom would otherwise leave it Fixed.
            pdfSplitter.Panel1Collapsed = false;
            var currentZoomType = _zoomType;
            Zoom(CurrentZoom);
            _zoomType = currentZoomType;
            treeSpatialTree.Nodes.Clear();
            Cursor = Cursors.WaitCursor;
            try
            {
                Application.DoEvents();
                // Runs verification with the configured extra revocation lists and online-checking
                // flag, then builds one root node per signature.
                PdfSignatureVerifier finder = new PdfSignatureVerifier(CurrentFilename);
                finder.AdditionalCrls = _additionalCrl;
                finder.OnlineCheckingAllowed = _allowOnlineCheck;
                var signatureInformationList = finder.VerifySignatures();
                // An empty result adds a single node saying the document has no digital signature,
                // and returns before SignatureVerified is raised.
                if (signatureInformationList.Count <= 0)
                {
                    treeSpatialTree.Nodes.Add(new TreeNode("Tài liệu không chứa chữ ký số", 2, 2));
                    return;
                }
                // Overall status passed to SignatureVerified: it starts at 1 and rises to 2 when a
                // signature passes only time or certificate checks. It becomes 3 once any
                // signature is valid, and it never goes down.
                int gSigValid = 1;
                foreach (var si in signatureInformationList)
                {
                    Application.DoEvents();
                    TreeNode tn = new TreeNode();
                    TreeNode tnSub = null;
                    TreeNode tnDetails = null;
                    string certName = string.Empty;
                    string signTime = string.Empty;
                    CertInfo certInfo = null;
                    bool sigValid = false;
                    bool sigTimeValid = false;

                    // Signatures carrying the Option13 annotation get a root node with only that
                    // annotation's text as detail, skipping the full breakdown below.
                    if (si.Annotations.ContainsKey(PageOptions.Option13))
                    {
                        tn.Text = si.Name;

                        tn.ImageIndex = 0;
                        tn.SelectedImageIndex = 0;

                        tnDetails = new TreeNode(si.Annotations[PageOptions.Option13], 10, 10);
                        tn.Nodes.Add(tnDetails);
                        treeSpatialTree.Nodes.Add(tn);
                        sigTimeValid = true;

                        if (gSigValid < 2)
                            gSigValid = 2;
                    }
                    else
                    {
                        try
                        {
                            // Certificate info is built from the signature's Thumbnail; if that
                            // fails, the signer shows as unknown.
                            certInfo = new CertInfo(si.Thumbnail);
                            certName = certInfo.ToString();
                        }
                        catch
                        {
                            certName = "Không xác định";
                        }
                        string strOutput = string.Format("Chữ ký đại diện cho {0} của {1}",
                                                    si.Name,
                                                    certName);

                        tn.Text = strOutput;

                        tnDetails = new TreeNode("Chi tiết", 10, 10);

                        // First detail group: the validity line chosen from Option2, Option11 or
                        // neither. Option2 marks the signature valid, and Option11 sets the root
                        // icon to index 3.
                        if (si.Annotations.ContainsKey(PageOptions.Option2))
                        {
                            tnSub = new TreeNode("Chữ ký hợp lệ", 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option11))
                        {
                            tn.ImageIndex = 3;
                            tn.SelectedImageIndex = 3;
                            tnSub = new TreeNode("Chữ ký không hợp lệ", 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }
                        else
                        {
                            tnSub = new TreeNode("Không xác định hợp lệ", 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }

                        // Second group, one line chosen from Option6, Option7, Option9 or none.
                        // Option6 counts as valid; the others count as time-valid.
                        if (si.Annotations.ContainsKey(PageOptions.Option6))
                        {
                            tnSub = new TreeNode("Trường chữ ký " + si.Annotations[PageOptions.Option6], 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option7))
                        {
                            tnSub = new TreeNode("Kiểm tra trường chữ ký " + si.Annotations[PageOptions.Option7], 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option9))
                        {
                            tnSub = new TreeNode(EmbeddedResources.ReadPackedString(1788), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else
                        {
                            tnSub = new TreeNode("Tính toàn vẹn chữ ký chưa kiểm tra", 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }

                        // Third group, one line chosen from Option3, Option4, Option5, Option8,
                        // Option10 or none. Each found option counts as time-valid.
                        if (si.Annotations.ContainsKey(PageOptions.Option3))
                        {
                            tnSub = new TreeNode(EmbeddedResources.ReadPackedString(2150), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option4))
                        {
                            tnSub = new TreeNode(EmbeddedResources.ReadPackedString(5403), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option5))
                        {
                            tnSub = new TreeNode("Giấy chứng nhận chữ ký không hợp lệ : " + si.Annotations[PageOptions.Option5], 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option8))
                        {
                            tnSub = new TreeNode("Kiểm tra trường chữ ký " + si.Annotations[PageOptions.Option8], 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else if (si.Annotations.ContainsKey(PageOptions.Option10))
                        {
                            tnSub = new TreeNode(EmbeddedResources.ReadPackedString(2223), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                            sigTimeValid = true;
                        }
                        else
                        {
                            tnSub = new TreeNode("Giấy chứng nhận chưa được xác định", 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }

                        tn.Nodes.Add(tnDetails);
                        // Picks the root icon and raises the overall status. Icon 1 applies when
                        // nothing passed unless icon 3 was already set for an invalid signature.
                        // Valid signatures get icon 0 and status 3. Time-only passes get icon 0
                        // and at least status 2.
                        if (!sigValid && !sigTimeValid)
                        {
                            if (tn.ImageIndex != 3)//Nếu ko có chữ ký lỗi
                            {
                                tn.ImageIndex = 1;
                                tn.SelectedImageIndex = 1;
                            }
                            tnDetails.Text = "Thông tin";
                        }
                        else if (sigValid)
                        {
                            //Chữ ký hợp lệ, hiển thị thông tin bình thường
                            gSigValid = 3;
                            tn.ImageIndex = 0;
                            tn.SelectedImageIndex = 0;
                            tnDetails.Text = "Thông tin";
                        }
                        else
                        {
                            if (gSigValid < 2)
                                gSigValid = 2;
                            tn.ImageIndex = 0;
                            tn.SelectedImageIndex = 0;
                            tnDetails.Text = "Thông tin";
                        }

                        //certificate
                        tnDetails = new TreeNode("Giấy chứng nhận", 10, 10);

                        if (!si.IsVisible)
                        {
                            try
                            {
                                // DateTime.MinValue means no creation time is known, so the node
                                // shows unknown instead of a date.
                                if (si.CreatedAt != DateTime.MinValue)
                                {
                                    signTime = si.CreatedAt.ToString("dd/MM/yyyy HH:mm:ss");
                                }
                                else
                                {
                                    signTime = "Không xác định";
                                }
                            }
                            catch
                            {
                                signTime = "Không xác định";
                            }
                            tnSub = new TreeNode(string.Format("Đưuọc ký: {0}", signTime), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }
                        else
                        {
                            tnSub = new TreeNode(EmbeddedResources.ReadPackedString(5818), 10, 10);
                            tnDetails.Nodes.Add(tnSub);
                        }
                        tnSub = new TreeNode(string.Format("Người ký: {0}", certName), 10, 10);
                        // Only nodes with a resolved certificate carry the CertInfo in Tag; the
                        // node click handler opens the certificate viewer from it.
                        tnSub.Tag = certName.Equals("Không xác định", StringComparison.InvariantCultureIgnoreCase) ? null : certInfo;
                        tnDetails.Nodes.Add(tnSub);
                        tn.Nodes.Add(tnDetails);

                        // The time group is added only when Option3 is absent. Its signer line,
                        // when shown, comes from CertInfo built from ImageData.
                        if (!si.Annotations.ContainsKey(PageOptions.Option3))
                        {
                            tnDetails = new TreeNode("Thời gian", 10, 10);

                            try
                            {
                                if (si.ModifiedAt != DateTime.MinValue)
                                {
                                    signTime = si.ModifiedAt.ToString("dd/MM/yyyy HH:mm:ss");
                                }
                                else
                                {
                                    throw new Exception();//go to the catch below
                                }
                            }
                            catch
                            {
                                signTime = "Không xác định";
                            }

                            tnSub = new TreeNode(string.Format("Hệ thống: {0}", signTime), 10, 10);
                            tnDetails.Nodes.Add(tnSub);

                            if (!si.IsVisible)
                            {
                                try
                                {
                                    certInfo = new CertInfo(si.ImageData);
                                    certName = certInfo.ToString();
                                }
                                catch
                                {
                                    certName = "Không xác định";
                                }

                                tnSub = new TreeNode(string.Format("Người ký: {0}", certName), 10, 10);
                                tnSub.Tag = certName.Equals("Không xác định", StringComparison.InvariantCultureIgnoreCase) ? null : certInfo;
                                tnDetails.Nodes.Add(tnSub);
                            }
                            tn.Nodes.Add(tnDetails);
                        }

                        try
                        {
                            tnDetails = new TreeNode(string.Format("Trang {0}", si.PageNumber.ToString()), 10, 10);
                            // The page node's Tag holds the page number as an int. The click
                            // handler falls through to page navigation for it, because the
                            // CertInfo cast yields null and the certificate step throws.
                            tnDetails.Tag = si.PageNumber;
                            tn.Nodes.Add(tnDetails);
                        }
                        catch
                        {
                        }

                        treeSpatialTree.Nodes.Add(tn);
                    }
                }

                if (SignatureVerified != null)
                {
                    SignatureVerified(this, new SignatureVerifiedEventArgs(gSigValid));
                }
            }
            catch (Exception ex)
            {
                // Any failure while verifying or building the tree shows a generic message that
                // the signature list could not be read; the finally block restores the cursor.
                DialogResult dialogResult = MessageBox.Show("Lỗi khi đọc được danh sách chữ ký !", "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            OpenSignatureTree();
        }

        /// <summary>
        /// Collapsing the side panel widens the page area, so the zoom is re-applied and the
        /// previous zoom type kept.
        /// </summary>
        private void btnCloseVerify_Click(object sender, EventArgs e)
        {
            pdfSplitter.Panel1Collapsed = true;
            if (_pdfLoaded)
            {
                var currentZoomType = _zoomType;
                Zoom(CurrentZoom);
                _zoomType = currentZoomType;
            }
        }

        /// <summary>
        /// Wired to node double-click. It first tries to show the Tag as a certificate, returning
        /// on success. Otherwise it treats the Tag as a page number and jumps there if it is within
        /// 1..TotalPages. TopMost on the parent form is restored in both cases.
        /// </summary>
        private void treeSpatialTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null) return;
            try
            {
                ((Form)this.Parent).TopMost = false;
                X509Certificate2UI.DisplayCertificate((e.Node.Tag as CertInfo).X509, this.Handle);
                return;
            }
            catch
            {
                //not a certificate, try the page number below
            }
            finally
            {
                ((Form)this.Parent).TopMost = true;
            }
            //Gọi đến trang cụ thể
            try
            {
                Application.DoEvents();
                var pageNum = CurrentPageIndex;
                if (Int32.TryParse(e.Node.Tag.ToString(), out pageNum) && pageNum > 0)
                {
                    if (pageNum <= this.TotalPages)
                    {
                        _previousPage = CurrentPageIndex;
                        _currentPageIndex = pageNum;
                        PerformPageChange();
                    }
                }
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Next page; does nothing on the last page. Setting _previousPage before the increment is
        /// what makes PerformPageChange render the new page.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (CurrentPageIndex >= this.TotalPages)
            {
                return;
            }

            _previousPage = CurrentPageIndex;
            _currentPageIndex += 1;
            PerformPageChange();
        }

        /// <summary>
        /// Previous page; does nothing on page 1.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (CurrentPageIndex <= 1)
            {
                return;
            }

            _previousPage = CurrentPageIndex;
            _currentPageIndex -= 1;
            PerformPageChange();
        }

        /// <summary>
        /// Jumps to the last page unless already there.
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (CurrentPageIndex >= this.TotalPages)
            {
                return;
            }

            _previousPage = CurrentPageIndex;
            _currentPageIndex = this.TotalPages;
            PerformPageChange();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.TextBox txtPageNumber;
        private System.Windows.Forms.Label lblTotalPage;
        private System.Windows.Forms.Label lblSeparator2;
        private System.Windows.Forms.Label lblSeparator1;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnFitWidth;
        private System.Windows.Forms.Button btnFitHeight;
        private System.Windows.Forms.Label lblSeparator3;
        private System.Windows.Forms.Panel pdfPanel;
        private System.Windows.Forms.SplitContainer pdfSplitter;
        private System.Windows.Forms.Button btnAddSignature;
        private System.Windows.Forms.Label lblSeparator4;
        private System.Windows.Forms.Panel verifyPanel;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnRotate;
        private System.Windows.Forms.Label lblVerifyInfo;
        private System.Windows.Forms.Panel verifyHeaderPanel;
        private System.Windows.Forms.Label lblVerifyHeader;
        private System.Windows.Forms.Button btnCloseVerify;
        private System.Windows.Forms.TreeView treeSpatialTree;
        private System.Windows.Forms.Button btnVerify;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Button btnAddComment;

        /// <summary>
        /// Builds the toolbar and the split view, with the verification tree on the left and the
        /// scrolling page panel on the right. The tree's image list loads from resources, falling
        /// back to Properties.Resources.signatureImages, and supplies the icon indexes 0 to 3 used
        /// by the tree. The control's own Resize, not the panel's, drives re-zooming.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewer));
            this.topPanel = new System.Windows.Forms.Panel();
            this.btnAddComment = new System.Windows.Forms.Button();
            this.btnVerify = new System.Windows.Forms.Button();
            this.lblSeparator1 = new System.Windows.Forms.Label();
            this.lblSeparator4 = new System.Windows.Forms.Label();
            this.lblSeparator3 = new System.Windows.Forms.Label();
            this.lblSeparator2 = new System.Windows.Forms.Label();
            this.lblTotalPage = new System.Windows.Forms.Label();
            this.txtPageNumber = new System.Windows.Forms.TextBox();
            this.btnAddSignature = new System.Windows.Forms.Button();
            this.btnRotate = new System.Windows.Forms.Button();
            this.btnFitWidth = new System.Windows.Forms.Button();
            this.btnFitHeight = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.pdfPanel = new System.Windows.Forms.Panel();
            this.pdfSplitter = new System.Windows.Forms.SplitContainer();
            this.verifyPanel = new System.Windows.Forms.Panel();
            this.lblVerifyInfo = new System.Windows.Forms.Label();
            this.verifyHeaderPanel = new System.Windows.Forms.Panel();
            this.lblVerifyHeader = new System.Windows.Forms.Label();
            this.btnCloseVerify = new System.Windows.Forms.Button();
            this.treeSpatialTree = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.topPanel.SuspendLayout();
            this.pdfPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfSplitter)).BeginInit();
            this.pdfSplitter.Panel1.SuspendLayout();
            this.pdfSplitter.SuspendLayout();
            this.verifyPanel.SuspendLayout();
            this.verifyHeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.topPanel.Controls.Add(this.btnAddComment);
            this.topPanel.Controls.Add(this.btnVerify);
            this.topPanel.Controls.Add(this.lblSeparator1);
            this.topPanel.Controls.Add(this.lblSeparator4);
            this.topPanel.Controls.Add(this.lblSeparator3);
            this.topPanel.Controls.Add(this.lblSeparator2);
            this.topPanel.Controls.Add(this.lblTotalPage);
            this.topPanel.Controls.Add(this.txtPageNumber);
            this.topPanel.Controls.Add(this.btnAddSignature);
            this.topPanel.Controls.Add(this.btnRotate);
            this.topPanel.Controls.Add(this.btnFitWidth);
            this.topPanel.Controls.Add(this.btnFitHeight);
            this.topPanel.Controls.Add(this.btnZoomIn);
            this.topPanel.Controls.Add(this.btnZoomOut);
            this.topPanel.Controls.Add(this.btnUp);
            this.topPanel.Controls.Add(this.btnLast);
            this.topPanel.Controls.Add(this.btnDown);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(4);
            this.topPanel.Name = EmbeddedResources.ReadPackedString(6099);
            this.topPanel.Size = new System.Drawing.Size(984, 48);
            this.topPanel.TabIndex = 1;
            // 
            // btnAddComment
            // 
            this.btnAddComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddComment.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddComment.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnAddComment.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnAddComment.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddComment.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddComment.Image = Properties.Resources.comment32;
            this.btnAddComment.Location = new System.Drawing.Point(609, 4);
            this.btnAddComment.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddComment.Name = EmbeddedResources.ReadPackedString(9207);
            this.btnAddComment.Size = new System.Drawing.Size(60, 38);
            this.btnAddComment.TabIndex = 4;
            this.btnAddComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddComment.UseVisualStyleBackColor = true;
            this.btnAddComment.Click += new System.EventHandler(this.btnAddComment_Click);
            // 
            // btnVerify
            // 
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnVerify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnVerify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnVerify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerify.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVerify.Image = Properties.Resources.verify;
            this.btnVerify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVerify.Location = new System.Drawing.Point(847, 4);
            this.btnVerify.Margin = new System.Windows.Forms.Padding(4);
            this.btnVerify.Name = EmbeddedResources.ReadPackedString(6137);
            this.btnVerify.Size = new System.Drawing.Size(125, 38);
            this.btnVerify.TabIndex = 3;
            this.btnVerify.Text = EmbeddedResources.ReadPackedString(6156);
            this.btnVerify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // lblSeparator1
            // 
            this.lblSeparator1.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator1.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6173))));
            this.lblSeparator1.Location = new System.Drawing.Point(161, 7);
            this.lblSeparator1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSeparator1.Name = EmbeddedResources.ReadPackedString(6198);
            this.lblSeparator1.Size = new System.Drawing.Size(13, 30);
            this.lblSeparator1.TabIndex = 2;
            // 
            // lblSeparator4
            // 
            this.lblSeparator4.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator4.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6211))));
            this.lblSeparator4.Location = new System.Drawing.Point(527, 7);
            this.lblSeparator4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSeparator4.Name = EmbeddedResources.ReadPackedString(3749);
            this.lblSeparator4.Size = new System.Drawing.Size(13, 30);
            this.lblSeparator4.TabIndex = 2;
            // 
            // lblSeparator3
            // 
            this.lblSeparator3.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator3.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6236))));
            this.lblSeparator3.Location = new System.Drawing.Point(405, 7);
            this.lblSeparator3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSeparator3.Name = EmbeddedResources.ReadPackedString(6261);
            this.lblSeparator3.Size = new System.Drawing.Size(13, 30);
            this.lblSeparator3.TabIndex = 2;
            // 
            // lblSeparator2
            // 
            this.lblSeparator2.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator2.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6274))));
            this.lblSeparator2.Location = new System.Drawing.Point(283, 7);
            this.lblSeparator2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSeparator2.Name = EmbeddedResources.ReadPackedString(6299);
            this.lblSeparator2.Size = new System.Drawing.Size(13, 30);
            this.lblSeparator2.TabIndex = 2;
            // 
            // lblTotalPage
            // 
            this.lblTotalPage.AutoSize = true;
            this.lblTotalPage.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalPage.Location = new System.Drawing.Point(236, 12);
            this.lblTotalPage.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTotalPage.Name = EmbeddedResources.ReadPackedString(6312);
            this.lblTotalPage.Size = new System.Drawing.Size(28, 20);
            this.lblTotalPage.TabIndex = 2;
            this.lblTotalPage.Text = "/0";
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPageNumber.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6335), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPageNumber.Location = new System.Drawing.Point(183, 7);
            this.txtPageNumber.Margin = new System.Windows.Forms.Padding(4);
            this.txtPageNumber.Multiline = true;
            this.txtPageNumber.Name = EmbeddedResources.ReadPackedString(6366);
            this.txtPageNumber.Size = new System.Drawing.Size(49, 30);
            this.txtPageNumber.TabIndex = 1;
            this.txtPageNumber.Text = "0";
            this.txtPageNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtPageNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPageNumber_KeyPress);
            this.txtPageNumber.Leave += new System.EventHandler(this.txtPageNumber_Leave);
            // 
            // btnAddSignature
            // 
            this.btnAddSignature.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddSignature.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnAddSignature.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnAddSignature.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnAddSignature.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddSignature.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddSignature.Image = Properties.Resources.sign;
            this.btnAddSignature.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddSignature.Location = new System.Drawing.Point(681, 4);
            this.btnAddSignature.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddSignature.Name = EmbeddedResources.ReadPackedString(6395);
            this.btnAddSignature.Size = new System.Drawing.Size(155, 38);
            this.btnAddSignature.TabIndex = 0;
            this.btnAddSignature.Text = EmbeddedResources.ReadPackedString(9228);
            this.btnAddSignature.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddSignature.UseVisualStyleBackColor = true;
            this.btnAddSignature.Click += new System.EventHandler(this.btnAddSignature_Click);
            // 
            // btnRotate
            // 
            this.btnRotate.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRotate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnRotate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnRotate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotate.Image = Properties.Resources.ic_rotation;
            this.btnRotate.Location = new System.Drawing.Point(544, 4);
            this.btnRotate.Margin = new System.Windows.Forms.Padding(4);
            this.btnRotate.Name = EmbeddedResources.ReadPackedString(6433);
            this.btnRotate.Size = new System.Drawing.Size(43, 38);
            this.btnRotate.TabIndex = 0;
            this.btnRotate.UseVisualStyleBackColor = true;
            this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
            // 
            // btnFitWidth
            // 
            this.btnFitWidth.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnFitWidth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnFitWidth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnFitWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFitWidth.Image = Properties.Resources.fitwidth;
            this.btnFitWidth.Location = new System.Drawing.Point(476, 4);
            this.btnFitWidth.Margin = new System.Windows.Forms.Padding(4);
            this.btnFitWidth.Name = EmbeddedResources.ReadPackedString(6456);
            this.btnFitWidth.Size = new System.Drawing.Size(43, 38);
            this.btnFitWidth.TabIndex = 0;
            this.btnFitWidth.UseVisualStyleBackColor = true;
            this.btnFitWidth.Click += new System.EventHandler(this.btnFitWidth_Click);
            // 
            // btnFitHeight
            // 
            this.btnFitHeight.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnFitHeight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnFitHeight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnFitHeight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFitHeight.Image = Properties.Resources.fitpage;
            this.btnFitHeight.Location = new System.Drawing.Point(425, 4);
            this.btnFitHeight.Margin = new System.Windows.Forms.Padding(4);
            this.btnFitHeight.Name = EmbeddedResources.ReadPackedString(6479);
            this.btnFitHeight.Size = new System.Drawing.Size(43, 38);
            this.btnFitHeight.TabIndex = 0;
            this.btnFitHeight.UseVisualStyleBackColor = true;
            this.btnFitHeight.Click += new System.EventHandler(this.btnFitHeight_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomIn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomIn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Image = Properties.Resources.zoomin;
            this.btnZoomIn.Location = new System.Drawing.Point(355, 4);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(4);
            this.btnZoomIn.Name = EmbeddedResources.ReadPackedString(6500);
            this.btnZoomIn.Size = new System.Drawing.Size(43, 38);
            this.btnZoomIn.TabIndex = 0;
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomOut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Image = Properties.Resources.zoomout;
            this.btnZoomOut.Location = new System.Drawing.Point(304, 4);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(4);
            this.btnZoomOut.Name = EmbeddedResources.ReadPackedString(6519);
            this.btnZoomOut.Size = new System.Drawing.Size(43, 38);
            this.btnZoomOut.TabIndex = 0;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnUp
            // 
            this.btnUp.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnUp.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnUp.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnUp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUp.Image = Properties.Resources.arrowup32;
            this.btnUp.Location = new System.Drawing.Point(11, 4);
            this.btnUp.Margin = new System.Windows.Forms.Padding(4);
            this.btnUp.Name = EmbeddedResources.ReadPackedString(6540);
            this.btnUp.Size = new System.Drawing.Size(43, 38);
            this.btnUp.TabIndex = 0;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnLast
            // 
            this.btnLast.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnLast.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnLast.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.Image = Properties.Resources.icon_last_page;
            this.btnLast.Location = new System.Drawing.Point(112, 4);
            this.btnLast.Margin = new System.Windows.Forms.Padding(4);
            this.btnLast.Name = EmbeddedResources.ReadPackedString(6559);
            this.btnLast.Size = new System.Drawing.Size(43, 38);
            this.btnLast.TabIndex = 0;
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnDown
            // 
            this.btnDown.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnDown.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnDown.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDown.Image = Properties.Resources.arrowdown32;
            this.btnDown.Location = new System.Drawing.Point(61, 4);
            this.btnDown.Margin = new System.Windows.Forms.Padding(4);
            this.btnDown.Name = EmbeddedResources.ReadPackedString(6590);
            this.btnDown.Size = new System.Drawing.Size(43, 38);
            this.btnDown.TabIndex = 0;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // pdfPanel
            // 
            this.pdfPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pdfPanel.Controls.Add(this.pdfSplitter);
            this.pdfPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfPanel.Location = new System.Drawing.Point(0, 48);
            this.pdfPanel.Margin = new System.Windows.Forms.Padding(4);
            this.pdfPanel.Name = EmbeddedResources.ReadPackedString(6613);
            this.pdfPanel.Size = new System.Drawing.Size(984, 340);
            this.pdfPanel.TabIndex = 2;
            // 
            // pdfSplitter
            // 
            this.pdfSplitter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pdfSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfSplitter.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.pdfSplitter.Location = new System.Drawing.Point(0, 0);
            this.pdfSplitter.Margin = new System.Windows.Forms.Padding(4);
            this.pdfSplitter.Name = EmbeddedResources.ReadPackedString(6636);
            // 
            // pdfSplitter.Panel1
            // 
            this.pdfSplitter.Panel1.Controls.Add(this.verifyPanel);
            // 
            // pdfSplitter.Panel2
            // 
            this.pdfSplitter.Panel2.AutoScroll = true;
            this.pdfSplitter.Size = new System.Drawing.Size(984, 340);
            this.pdfSplitter.SplitterDistance = 217;
            this.pdfSplitter.SplitterWidth = 5;
            this.pdfSplitter.TabIndex = 0;
            // 
            // verifyPanel
            // 
            this.verifyPanel.Controls.Add(this.lblVerifyInfo);
            this.verifyPanel.Controls.Add(this.verifyHeaderPanel);
            this.verifyPanel.Controls.Add(this.treeSpatialTree);
            this.verifyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.verifyPanel.Location = new System.Drawing.Point(0, 0);
            this.verifyPanel.Margin = new System.Windows.Forms.Padding(4);
            this.verifyPanel.Name = EmbeddedResources.ReadPackedString(6665);
            this.verifyPanel.Size = new System.Drawing.Size(215, 338);
            this.verifyPanel.TabIndex = 1;
            // 
            // lblVerifyInfo
            // 
            this.lblVerifyInfo.BackColor = System.Drawing.Color.Ivory;
            this.lblVerifyInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblVerifyInfo.Location = new System.Drawing.Point(0, 214);
            this.lblVerifyInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVerifyInfo.Name = EmbeddedResources.ReadPackedString(6702);
            this.lblVerifyInfo.Size = new System.Drawing.Size(215, 124);
            this.lblVerifyInfo.TabIndex = 5;
            this.lblVerifyInfo.Text = EmbeddedResources.ReadPackedString(6715);
            // 
            // verifyHeaderPanel
            // 
            this.verifyHeaderPanel.BackColor = System.Drawing.SystemColors.Control;
            this.verifyHeaderPanel.Controls.Add(this.lblVerifyHeader);
            this.verifyHeaderPanel.Controls.Add(this.btnCloseVerify);
            this.verifyHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.verifyHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.verifyHeaderPanel.Margin = new System.Windows.Forms.Padding(4);
            this.verifyHeaderPanel.Name = EmbeddedResources.ReadPackedString(7113);
            this.verifyHeaderPanel.Size = new System.Drawing.Size(215, 26);
            this.verifyHeaderPanel.TabIndex = 4;
            // 
            // lblVerifyHeader
            // 
            this.lblVerifyHeader.AutoSize = true;
            this.lblVerifyHeader.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVerifyHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblVerifyHeader.Location = new System.Drawing.Point(11, 5);
            this.lblVerifyHeader.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblVerifyHeader.Name = EmbeddedResources.ReadPackedString(7148);
            this.lblVerifyHeader.Size = new System.Drawing.Size(137, 17);
            this.lblVerifyHeader.TabIndex = 1;
            this.lblVerifyHeader.Text = EmbeddedResources.ReadPackedString(7161);
            // 
            // btnCloseVerify
            // 
            this.btnCloseVerify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseVerify.FlatAppearance.BorderSize = 0;
            this.btnCloseVerify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseVerify.Image = Properties.Resources.collapse;
            this.btnCloseVerify.Location = new System.Drawing.Point(188, 2);
            this.btnCloseVerify.Margin = new System.Windows.Forms.Padding(4);
            this.btnCloseVerify.Name = EmbeddedResources.ReadPackedString(7194);
            this.btnCloseVerify.Size = new System.Drawing.Size(21, 20);
            this.btnCloseVerify.TabIndex = 0;
            this.btnCloseVerify.UseVisualStyleBackColor = true;
            this.btnCloseVerify.Click += new System.EventHandler(this.btnCloseVerify_Click);
            // 
            // treeSpatialTree
            // 
            this.treeSpatialTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.treeSpatialTree.BackColor = System.Drawing.Color.WhiteSmoke;
            this.treeSpatialTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeSpatialTree.ImageIndex = 0;
            this.treeSpatialTree.ImageList = this.imageList;
            this.treeSpatialTree.Indent = 16;
            this.treeSpatialTree.Location = new System.Drawing.Point(0, 25);
            this.treeSpatialTree.Margin = new System.Windows.Forms.Padding(4);
            this.treeSpatialTree.Name = EmbeddedResources.ReadPackedString(7229);
            this.treeSpatialTree.SelectedImageIndex = 0;
            this.treeSpatialTree.ShowLines = false;
            this.treeSpatialTree.ShowRootLines = false;
            this.treeSpatialTree.Size = new System.Drawing.Size(215, 194);
            this.treeSpatialTree.TabIndex = 3;
            this.treeSpatialTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeSpatialTree_NodeMouseClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(EmbeddedResources.ReadPackedString(7256)))) ?? Properties.Resources.signatureImages;
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, EmbeddedResources.ReadPackedString(7301));
            this.imageList.Images.SetKeyName(1, EmbeddedResources.ReadPackedString(7322));
            this.imageList.Images.SetKeyName(2, EmbeddedResources.ReadPackedString(7339));
            this.imageList.Images.SetKeyName(3, EmbeddedResources.ReadPackedString(7358));
            // 
            // PdfViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pdfPanel);
            this.Controls.Add(this.topPanel);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(984, 388);
            this.Name = EmbeddedResources.ReadPackedString(9257);
            this.Size = new System.Drawing.Size(984, 388);
            this.Resize += new System.EventHandler(this.pdfSplitter_Panel2_Resize);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.pdfPanel.ResumeLayout(false);
            this.pdfSplitter.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pdfSplitter)).EndInit();
            this.pdfSplitter.ResumeLayout(false);
            this.verifyPanel.ResumeLayout(false);
            this.verifyHeaderPanel.ResumeLayout(false);
            this.verifyHeaderPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
