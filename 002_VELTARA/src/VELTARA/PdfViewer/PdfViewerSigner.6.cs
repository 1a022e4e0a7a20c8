/*
 * A Windows Forms user control that shows one PDF page at a time in a picture box and lets the
 * user page, zoom and rotate it. It overlays clickable labels on existing signature fields and
 * lists verification results in a tree. In signature, date or number placement mode it converts
 * the user's click into PDF-space coordinates and raises an event with them. OpenFile resets
 * state, reads page sizes and signature positions with iTextSharp, builds the picture box and
 * labels in CreatePageControls, and then SetButtonsEnabled renders the current page and places the
 * labels. Navigation and zoom handlers only change _currentPageIndex, previousPage or the zoom
 * factor held by the PageRowProvider, then go through SetButtonsEnabled. The page picture box must
 * stay the first child of the right split panel, because every lookup of it reads index 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VELTARA.PdfViewer.Properties;
using System.Security.Cryptography.X509Certificates;
using App.ErrorLogging;
using iTextSharp.text.pdf;
using VELTARA.Pki;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// Page numbers stored and exposed here are 1-based, and _pageSizes is indexed with the page
    /// minus one. The Goto methods do nothing until OpenFile has set the opened flag.
    /// </summary>
    public class PdfViewerSigner : UserControl
    {
        /// <summary>
        /// Raised by OpenFile after the document is loaded and the toolbars are enabled, but before
        /// the opened flag is set. A handler that calls a Goto method at that moment therefore gets
        /// no navigation.
        /// </summary>
        public event EventHandler FileLoaded;
        /// <summary>
        /// Raised by Close once the page controls have been disposed and the page counters reset.
        /// </summary>
        public event EventHandler FileClosed;
        /// <summary>
        /// Raised only through the ZoomType setter, and only when the value actually changes; code
        /// that writes _zoomType directly does not raise it.
        /// </summary>
        public event EventHandler ZoomTypeChanged;
        /// <summary>
        /// NumberAdded, DateAdded and SignatureAdded are raised from picImage_MouseUp for
        /// _typeOfSign 2, 1 and any other value. Each carries the page number, the click converted
        /// to PDF page units, zero width and height, and the rotation as an integer.
        /// </summary>
        public event AddSignatureEventHandler NumberAdded;
        public event AddSignatureEventHandler DateAdded;
        public event AddSignatureEventHandler SignatureAdded;
        /// <summary>
        /// Raised at the end of ShowSignatures with the aggregated status, and only when the
        /// verifier returned at least one signature.
        /// </summary>
        public event SignatureVerifiedEventHandler SignatureVerified;

        /// <summary>
        /// Holds the render options, including the zoom factor that every zoom and render path
        /// reads. It is null when no document is open, so the zoom methods need OpenFile or Rotate
        /// to have run first.
        /// </summary>
        private PageRowProvider loader;
        /// <summary>
        /// Set true only after OpenFile has finished loading; wheel paging, the Goto methods and
        /// resize rescaling all check it.
        /// </summary>
        private bool _isFileOpened;
        /// <summary>
        /// True while a placement mode chosen by the sign, date or number button waits for a click
        /// on the page. SetButtonsEnabled and picImage_MouseUp clear it, and Sign_Click ignores
        /// label clicks while it is set.
        /// </summary>
        private bool _isSigning;
        /// <summary>
        /// Width of the right split panel at the last resize or page control rebuild; the
        /// fixed-zoom resize path scales the zoom by the new width over this value.
        /// </summary>
        private int p_WidthToChange;
        /// <summary>
        /// Number of wheel notches that must build up at the top or bottom scroll limit before the
        /// wheel turns the page.
        /// </summary>
        private const int MAX_SCROLL_EVENT = 7;
        /// <summary>
        /// _nextCounter counts wheel notches at the bottom limit and _prevCounter at the top. Each
        /// is reset to zero only after a successful page change in its own direction.
        /// </summary>
        private int _nextCounter;
        private int _prevCounter;
        /// <summary>
        /// Placement mode for the next click on the page: 0 from the sign button, 1 from the date
        /// button, 2 from the number button.
        /// </summary>
        private int _typeOfSign;
        /// <summary>
        /// Entries computed by CalculatePageSizeList. Single page view has one entry per page,
        /// which the page-minus-one indexing elsewhere relies on.
        /// </summary>
        private PageMetrics[] _pageSizes;
        private ViewType _viewType;
        /// <summary>
        /// Gap between side-by-side pages. It is passed into the render options and truncated to an
        /// int when CalculatePageSizeList adds it between grouped pages.
        /// </summary>
        private float _horizontalPageMargin;
        /// <summary>
        /// 1-based index of the page shown; it is 0 only while no document is loaded.
        /// </summary>
        private int _currentPageIndex;
        private ZoomType _zoomType;
        /// <summary>
        /// Image used for the signature placement cursor; when it is null, the sign button falls
        /// back to the hand cursor.
        /// </summary>
        private Image _signatureImg;

        private IContainer components;
        private Panel panMainToolbar;
        private Button btnNextPage;
        private Button btnPreviousPage;
        private TextBox txtCurrentPage;
        private Label lblLastPage;
        private Label lblSeparator4;
        private Label lblSeparator1;
        private Button btnZoomIn;
        private Button btnZoomOut;
        private Button btnZoomWidth;
        private Button btnZoomHeight;
        private Label lblSeparator3;
        private Panel panContent;
        private Button btnSign;
        private Label lblSeparator2;
        private ImageList imlSignatures;
        private Button btnRotation;
        private Button btnSignatures;
        private Button btnLast;
        private Button btnDate;
        private Button btnNum;
        private Panel panel2;
        private SplitContainer splitContainer1;
        private Panel panSignatures;
        private Label lblSignatureNote;
        private Panel panSignaturesHeader;
        private Label lblSignaturesTitle;
        private Button btnCloseSignatures;
        private TreeView tvSignatures;

        /// <summary>
        /// Index of the page shown before the last navigation, or -1 after a reset.
        /// SetButtonsEnabled re-renders the page and repositions signature labels whenever this
        /// differs from _currentPageIndex. Navigation code writes the old index here before
        /// changing the current one, and nothing sets it to the current one afterward.
        /// </summary>
        private int previousPage = -1;

        /// <summary>
        /// Added or subtracted per ZoomIn or ZoomOut step, then clamped to the min and max. From
        /// 1.0, four ZoomIn calls give 2.0. From 0.25, one ZoomOut gives 0.0, which is raised to
        /// 0.15.
        /// </summary>
        private float _zoomStepFactor = 0.25F;
        private float _minZoomFactor = 0.15F;
        private float _maxZoomFactor = 6.0F;
        /// <summary>
        /// Top plus bottom gives the vertical margin stored for every page by CalculatePageSizeList
        /// (2 + 2 = 4 by default); Right is exposed as HorizontalMargin.
        /// </summary>
        private Padding _pageMargin = new Padding(0, 2, 4, 2);

        /// <summary>
        /// Signature fields of the open file as read by getListSignatures. CreatePageControls makes
        /// one hidden label per entry, and SetButtonsEnabled positions the labels that belong to
        /// the current page.
        /// </summary>
        List<PageSnapshot> pdfSignatures = new List<PageSnapshot>();
        /// <summary>
        /// Base size in pixels of the signature placement cursor at zoom 1; SetSignatureImage
        /// replaces both values.
        /// </summary>
        private int _signatureWidth = 100;
        private int _signatureHeight = 100;

        public PdfViewerSigner()
        {
            // The toolbars start disabled and the signature panel collapsed; OpenFile enables the
            // toolbars once a document loads.
            this.InitializeComponent();
            ToggleMenuLeftRight(false);
            this.BackColor = System.Drawing.SystemColors.Control;

            // default layout
            splitContainer1.Panel1Collapsed = true;
            // Page turning by mouse wheel at the scroll limits is handled on the page panel, not
            // on the control itself.
            splitContainer1.Panel2.MouseWheel += new MouseEventHandler(splitContainer1_Panel2_MouseWheel);
        }

        /// <summary>
        /// Returns the filename of the currently opened file. If no
        /// file is opened, the string is empty
        /// </summary>
        public string CurrentFilename { get; private set; }

        /// <summary>
        /// returns the current rotation of a the images
        /// </summary>
        public ImageRotation Rotation { get; set; }

        /// <summary>
        /// Tells how many pages the currently opened document has. If no document
        /// is opened, the value is 0
        /// </summary>
        public int TotalPages { get; private set; }
        internal PageMetrics[] PageLayouts { get { return _pageSizes; } }

        /// <summary>
        /// Tells which view type is currently activated
        /// </summary>
        public ViewType ViewType { get { return _viewType; } }

        /// <summary>
        /// Margin between pages
        /// </summary>
        public Padding PageMargin
        {
            get { return _pageMargin; }
            set { _pageMargin = value; }
        }

        /// <summary>
        /// Horizontal margin between Pages
        /// </summary>
        public int HorizontalMargin
        {
            // Follows PageMargin.Right, which is 4 with the default margin.
            get { return PageMargin.Right; }
        }

        /// <summary>
        /// current page, first is 1
        /// </summary>
        public int CurrentPageIndex
        {
            get { return _currentPageIndex; }
        }

        /// <summary>
        /// Tells which type of zoom is currently active
        /// </summary>
        public ZoomType ZoomType
        {
            get
            {
                return _zoomType;
            }
            private set
            {
                // The comparison makes ZoomTypeChanged fire only on a real change of zoom type.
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

        /// <summary>
        /// Gets the current zoom factor
        /// </summary>
        public float CurrentZoom
        {
            get
            {
                // Before a document is opened there is no loader, so 1.0 is reported instead of a
                // stored factor.
                if (loader != null)
                {
                    return loader.Options.Zoom;
                }
                return 1.0F;
            }
        }

        /// <summary>
        /// Gets or sets the factor which is used when zooming in and out
        /// </summary>
        public float ZoomStep { get { return _zoomStepFactor; } set { _zoomStepFactor = value; } }

        /// <summary>
        /// Gets or sets the minimum zoom factor
        /// </summary>
        public float MinZoomFactor { get { return _minZoomFactor; } set { _minZoomFactor = value; } }

        /// <summary>
        /// Gets or sets the maximum zoom factor
        /// </summary>
        public float MaxZoomFactor { get { return _maxZoomFactor; } set { _maxZoomFactor = value; } }

        /// <summary>
        /// Cho phép truy nhập crl của chứng thư trên online
        /// </summary>
        public bool AllowedOnlineChecking { get; set; }

        /// <summary>
        /// Các đường dẫn đến các tệp CRL bổ sung
        /// </summary>
        public string[] AdditionalCRLs { get; set; }

        /// <summary>
        /// Các chứng thư bổ sung
        /// </summary>
        public X509Certificate2[] AdditionalCerts { get; set; }
        /// <summary>
        /// Tạo con trỏ từ BMP file, 
        /// </summary>
        /// <param name="bmp">Ảnh để tạo con trỏ chuột</param>
        /// <returns>Con trỏ chuột</returns>
        public static Cursor CreateCursor(Bitmap bmp, Size sz)
        {
            // Scales the bitmap to the requested size, makes its default transparent color
            // transparent and wraps the resulting icon handle in a cursor. A new bitmap is created
            // first, so the caller's bitmap is not altered.
            bmp = new Bitmap(bmp, sz);
            bmp.MakeTransparent();
            return new Cursor(bmp.GetHicon());
        }
        /// <summary>
        /// Builds the placement cursor from the signature image scaled by the zoom factor; for
        /// example, a 100 by 100 signature at zoom 1.5 gives a 150 by 150 cursor. With no signature
        /// image set, the hand cursor is used. The sign button handler calls it.
        /// </summary>
        private void createNumberCursor(PictureBox picturebox, float zoomFactor)
        {
            // Set the picture box's cursor to the custom cursor.
            if (_signatureImg == null)
            {
                picturebox.Cursor = Cursors.Hand;
                return;
            }
            Cursor NewCursor = CreateCursor(new Bitmap(_signatureImg), new Size((int)(_signatureWidth * zoomFactor), (int)(_signatureHeight * zoomFactor)));
            picturebox.Cursor = NewCursor;
        }
        /// <summary>
        /// Builds a 32 by 16 cursor from the icon_add_text_pointer_3 resource scaled by zoom, for
        /// example 48 by 24 at zoom 1.5. Both the date and the number buttons use it.
        /// </summary>
        private void createDateCursor(PictureBox picturebox, float zoomFactor)
        {
            // Set the picture box's cursor to the custom cursor.
            Cursor NewCursor = CreateCursor(new Bitmap(Resources.icon_add_text_pointer_3), new Size((int)(32 * zoomFactor), (int)(16 * zoomFactor)));
            picturebox.Cursor = NewCursor;
        }

        /// <summary>
        /// Đặt ảnh chữ ký 
        /// </summary>
        /// <param name="sigImg">ảnh</param>
        /// <param name="width">chiều rộng</param>
        /// <param name="height">chiều cao</param>
        public void SetSignatureImage(Image sigImg, int width, int height)
        {
            // Only stores the image and size. The cursor is built from them the next time the sign
            // button is pressed, so a change does not affect a placement mode that is already
            // active.
            _signatureImg = sigImg;
            _signatureWidth = width;
            _signatureHeight = height;
        }
        /// <summary>
        /// Turns pages with the wheel once the panel cannot scroll further. At the bottom of the
        /// scroll range every notch increments _nextCounter, and a downward notch (negative Delta)
        /// turns to the next page once the counter reaches MAX_SCROLL_EVENT. So the seventh notch
        /// at the limit pages forward. The top works the same way with _prevCounter and upward
        /// notches.
        /// </summary>
        private void splitContainer1_Panel2_MouseWheel(object sender, MouseEventArgs e)
        {
            // Pending window messages are processed before the scroll position is read below.
            Application.DoEvents();

            if (e.Delta == 0)
                return;
            if (!_isFileOpened)
                return;

            bool allowGotoNext = false;
            bool allowGotoPrevious = false;



            if (splitContainer1.Panel2.VerticalScroll.Visible)
            {
                // Value reaching Maximum minus LargeChange means the view already shows the end of
                // the content.
                if (splitContainer1.Panel2.VerticalScroll.Value >= Math.Abs(splitContainer1.Panel2.VerticalScroll.Maximum - splitContainer1.Panel2.VerticalScroll.LargeChange))
                {
                    _nextCounter++;

                    // Notches in either direction count toward the limit, but only a downward one
                    // can trigger. After six notches at the bottom, the next downward notch pages
                    // forward.
                    allowGotoNext = e.Delta < 0 ? !(_nextCounter < MAX_SCROLL_EVENT) : false;
                }
                else if (splitContainer1.Panel2.VerticalScroll.Value <= 0)
                {

                    _prevCounter++;

                    allowGotoPrevious = e.Delta > 0 ? !(_prevCounter < MAX_SCROLL_EVENT) : false;
                }
            }
            else
            {
                // The content fits without a scrollbar, so both limits apply at once and each
                // notch counts toward both directions.
                _nextCounter++;
                _prevCounter++;

                allowGotoNext = e.Delta < 0 ? !(_nextCounter < MAX_SCROLL_EVENT) : false;
                allowGotoPrevious = e.Delta > 0 ? !(_prevCounter < MAX_SCROLL_EVENT) : false;

            }



            if (allowGotoNext)
            {

                // The counter resets only if the page change did not throw. After an exception it
                // keeps its value, so the next notch retries at once.
                try
                {
                    GotoNextPage();
                    _nextCounter = 0;

                }
                catch
                {
                }
            }

            if (allowGotoPrevious)
            {
                try
                {
                    GotoPreviousPage();
                    _prevCounter = 0;

                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Closes every Resource
        /// </summary>
        public void Close()
        {
            // Releases the document: clears the file, page and zoom state and disposes every page
            // control in reverse order. Disposing a child removes it from the collection, so a
            // forward loop would skip items. Then it disables the toolbars, raises FileClosed and
            // forces a garbage collection.
            CurrentFilename = string.Empty;
            _currentPageIndex = 0;
            loader = null;
            TotalPages = 0;
            previousPage = -1;
            _pageSizes = null;
            _zoomType = VELTARA.PdfViewer.ZoomType.Fixed;
            _isFileOpened = false;
            // The page box and page count label go back to the same packed resource strings that
            // InitializeComponent uses as their starting text.
            txtCurrentPage.Text = EmbeddedResources.ReadPackedString(4349);
            lblLastPage.Text = EmbeddedResources.ReadPackedString(4352);
            splitContainer1.Panel1Collapsed = true;
            for (int i = splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
                splitContainer1.Panel2.Controls[i].Dispose();
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.AutoScroll = true;
            ToggleMenuLeftRight(false);
            if (FileClosed != null)
            {
                FileClosed(this, System.EventArgs.Empty);
            }
            GC.Collect();
        }
        /// <summary>
        /// Navigates to the first page
        /// </summary>
        public void GotoFirstPage()
        {
            if (_isFileOpened)
            {
                // Writes a packed resource string into the page box and lets the Leave handler
                // validate it; navigation happens only if that text parses as a page number within
                // range.
                txtCurrentPage.Text = EmbeddedResources.ReadPackedString(4359);
                txtCurrentPage_Leave(null, null);
            }
        }

        /// <summary>
        /// navigate the last page of the document
        /// </summary>
        public void GotoLastPage()
        {
            if (_isFileOpened)
            {
                // The Leave handler reads this number back from the text box, so jumping to the
                // last page uses the same range check as typing a page number.
                txtCurrentPage.Text = TotalPages.ToString();
                txtCurrentPage_Leave(null, null);
            }
        }

        /// <summary>
        /// Navigates to the next page, if there is any, otherwise it does nothing
        /// </summary>
        public void GotoNextPage()
        {
            if (_isFileOpened)
            {
                // Reuses the button handler, which ignores the request on the last page.
                btnNextPage_Click(null, null);
            }
        }

        /// <summary>
        /// Navigates to a specified page
        /// </summary>
        /// <param name="page">
        /// Page which should be reached. The first page is 1
        /// </param>
        public void GotoPage(int page)
        {
            if (_isFileOpened)
            {
                // The Leave handler rejects out-of-range values, which leaves the current page
                // unchanged while the text box still shows the requested number.
                txtCurrentPage.Text = page.ToString();

                txtCurrentPage_Leave(null, null);

            }
        }

        /// <summary>
        /// Navigates to the previous page, if there is any, otherwise it does nothing
        /// </summary>
        public void GotoPreviousPage()
        {
            if (_isFileOpened)
            {
                // Reuses the button handler, which ignores the request on the first page.
                btnPreviousPage_Click(null, null);
            }
        }

        /// <summary>
        /// Zooms the pdf so that it fits to the width of the viewer
        /// </summary>
        public void ZoomToWidth()
        {
            // Fits the current page's padded width into the panel. Example: a client width of 800,
            // a padded width of 600 and no vertical scrollbar give a first factor of 800 / 600 =
            // 1.33. If the page height at that factor plus its vertical margin would reach the
            // client height, a scrollbar will appear, so its width is subtracted too. With a 17
            // pixel bar the final factor is (800 - 17 - 2) / 600 = 1.30.
            System.Windows.Forms.Application.DoEvents();
            int scrollWidth = splitContainer1.Panel2.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0;
            // Requires an open document, because _pageSizes is indexed with the 1-based current
            // page minus one.
            float zoomFactor = (float)(splitContainer1.Panel2.ClientSize.Width - scrollWidth) / (float)_pageSizes[_currentPageIndex - 1].PaddedSize.Width;

            PageMetrics pageListSizes = _pageSizes[_currentPageIndex - 1];

            if (scrollWidth == 0)
            {
                // Ensure that if we zoom to width the image will still fit.
                // if not take the scrollbar width into account and recalc
                if ((((float)pageListSizes.Size.Height) * zoomFactor) + pageListSizes.VerticalMargin >= (float)splitContainer1.Panel2.ClientSize.Height)
                {
                    scrollWidth += SystemInformation.VerticalScrollBarWidth;
                }
            }
            // Two more pixels are always taken off the usable width before the final factor is
            // computed.
            scrollWidth += 2;
            zoomFactor = (float)(splitContainer1.Panel2.ClientSize.Width - scrollWidth) / (float)_pageSizes[_currentPageIndex - 1].PaddedSize.Width;

            // Zoom sets the type to Fixed, so FitToWidth must be assigned after it, both to take
            // effect and to raise ZoomTypeChanged.
            Zoom(zoomFactor);
            ZoomType = VELTARA.PdfViewer.ZoomType.FitToWidth;
        }

        /// <summary>
        ///  Zooms the pdf so that it fits to the height of the viewer
        /// </summary>
        public void ZoomToHeight()
        {
            // Works like ZoomToWidth but for height: the factor is client height over padded page
            // height. The horizontal scrollbar height is subtracted when that bar is visible, or
            // when it would appear because the scaled page width plus its horizontal margin
            // reaches the client width. Example: client height 600 and padded height 900 give
            // 0.67, and with a 17 pixel bar 583 / 900 = 0.65. No extra two pixels are subtracted
            // here.
            int scrollWidth = splitContainer1.Panel2.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;
            float zoomFactor = (float)(splitContainer1.Panel2.ClientSize.Height - scrollWidth) / (float)_pageSizes[_currentPageIndex - 1].PaddedSize.Height;

            PageMetrics pageListSizes = _pageSizes[_currentPageIndex - 1];

            if (scrollWidth == 0)
            {
                // Ensure that if we zoom to height the image will still fit.
                // if not take the scrollbar width into account and recalc
                if ((((float)pageListSizes.Size.Width) * zoomFactor) + pageListSizes.HorizontalMargin >= (float)splitContainer1.Panel2.ClientSize.Width)
                {
                    scrollWidth += SystemInformation.HorizontalScrollBarHeight;
                }
            }

            zoomFactor = (float)(splitContainer1.Panel2.ClientSize.Height - scrollWidth) / (float)_pageSizes[_currentPageIndex - 1].PaddedSize.Height;

            Zoom(zoomFactor);
            // Assigned after Zoom for the same reason as in ZoomToWidth.
            ZoomType = VELTARA.PdfViewer.ZoomType.FitToHeight;
        }

        /// <summary>
        /// Zooms the pdf document one step "in"
        /// </summary>
        public void ZoomIn()
        {
            Application.DoEvents();
            // Requires an open document, because loader is null otherwise.
            loader.Options.Zoom += _zoomStepFactor;

            if (loader.Options.Zoom > _maxZoomFactor)
            {
                loader.Options.Zoom = _maxZoomFactor;
            }

            PictureBox picBox = m_GetPictureBoxInPanel(_currentPageIndex + "");

            // Adjusts the picture box for the new factor before SetButtonsEnabled renders or
            // re-applies the page image.
            ImageUtil.PictureBoxZoomIn(ref picBox);
            picBox.Refresh();
            SetButtonsEnabled();
            // Assigned through the field, which changes the zoom type without raising
            // ZoomTypeChanged.
            _zoomType = VELTARA.PdfViewer.ZoomType.Fixed;
        }

        /// <summary>
        /// Zooms th pdf document one step "out"
        /// </summary>
        public void ZoomOut()
        {
            Application.DoEvents();

            // Subtraction can go below the minimum, so the result is clamped: with a step of 0.25,
            // a factor of 0.3 becomes 0.05 and is then set to 0.15.
            loader.Options.Zoom -= _zoomStepFactor;

            if (loader.Options.Zoom < _minZoomFactor)
            {
                loader.Options.Zoom = _minZoomFactor;
            }

            PictureBox picBox = m_GetPictureBoxInPanel(_currentPageIndex + "");

            ImageUtil.PictureBoxZoomOut(ref picBox);
            picBox.Refresh();
            SetButtonsEnabled();

            ZoomType = VELTARA.PdfViewer.ZoomType.Fixed;
        }

        /// <summary>
        /// Zooms to a specified factor
        /// </summary>
        /// <param name="zoomFactor">
        /// factor which should be used
        /// </param>
        public void Zoom(float zoomFactor)
        {
            Application.DoEvents();
            // No clamping happens here. Fit-to-width, fit-to-height and the resize handler pass
            // their computed factors straight through, and ShowSignatures passes the current zoom
            // to refresh the layout.
            loader.Options.Zoom = zoomFactor;

            PictureBox picBox = m_GetPictureBoxInPanel(_currentPageIndex + "");

            ImageUtil.PictureBoxZoomActual(ref picBox);

            picBox.Refresh();

            SetButtonsEnabled();

            ZoomType = VELTARA.PdfViewer.ZoomType.Fixed;
        }

        /// <summary>
        /// Opens the file with iTextSharp and returns one entry per signature field name. Each
        /// entry holds the name, whether that signature covers the whole document (stored in
        /// IsSelected), the rectangle of the field's first widget in PDF units, and its page
        /// number. A document without signatures gives an empty list. Any failure, including a
        /// field with no position, is rethrown wrapped with a packed message, and the reader is
        /// closed in every case.
        /// </summary>
        private List<PageSnapshot> getListSignatures(string pdfFile)
        {
            List<PageSnapshot> signaturies = new List<PageSnapshot>();
            PdfReader reader = null;

            try
            {
                reader = new PdfReader(pdfFile);
                AcroFields fields = reader.AcroFields;
                List<String> names = fields.GetSignatureNames();
                for (int i = 0; i < names.Count; i++)
                {
                    PageSnapshot pdfSignInfo = new PageSnapshot();
                    String name = names[i];
                    pdfSignInfo.Name = name;
                    pdfSignInfo.IsSelected = fields.SignatureCoversWholeDocument(name);
                    AcroFields.FieldPosition pos = fields.GetFieldPositions(name)[0];
                    // Left and Top are PDF user-space values with the origin at the bottom-left of
                    // the page, so Top is the upper edge measured upward; SetButtonsEnabled flips
                    // it into image coordinates.
                    pdfSignInfo.Bounds = new Rectangle((int)pos.position.Left, (int)pos.position.Top, (int)pos.position.Width, (int)pos.position.Height);
                    pdfSignInfo.PageNumber = pos.page;
                    signaturies.Add(pdfSignInfo);

                }

                return signaturies;
            }
            catch (Exception e)
            {
                throw new Exception(EmbeddedResources.ReadPackedString(4362), e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }


        }

        /// <summary>
        /// Rotates the document
        /// </summary>
        public void Rotate(ImageRotation rot)
        {
            // Reloads everything that depends on rotation: page sizes, the size list, a new loader
            // built with the same arguments as in LoadDocument, the signature list and the page
            // controls. Unlike LoadDocument, the current page index is kept.
            Rotation = rot;
            SizeF[] sizes = PdfRenderer.GetSizes(CurrentFilename, Rotation);

            _pageSizes = CalculatePageSizeList(sizes, _viewType);

            TotalPages = sizes.Length;

            loader = new PageRowProvider(CurrentFilename, TotalPages, new RenderOptions(GetPagesPerView(), ViewType, _horizontalPageMargin, Rotation, 1), false);
            pdfSignatures = getListSignatures(CurrentFilename);

            CreatePageControls();
            // The picture box just created is fetched and its location recalculated before the
            // page is rendered.
            PictureBox picBox = m_GetPictureBoxInPanel(EmbeddedResources.ReadPackedString(4397));

            ImageUtil.RecalcPageLocation(ref picBox);
            picBox.Refresh();
            SetButtonsEnabled();
        }

        // Trước khi file được mở thì bật tắt, Không cho nhưng Sign, date, num
        private void ToggleMenuLeftRight(bool isEnabled)
        {
            // Enables or disables every child of both toolbars together, covering the navigation,
            // zoom, rotation, signature list and placement buttons.
            foreach (Control control in this.panMainToolbar.Controls)
            {
                control.Enabled = isEnabled;
            }
            foreach (Control control in this.panel2.Controls)
            {
                control.Enabled = isEnabled;
            }
        }

        private void ResetState()
        {
            // Like Close, it clears the file and page state and disables the toolbars. It keeps
            // the existing page controls for the next CreatePageControls call to dispose, clears
            // the signature tree and raises no event.
            Application.DoEvents();
            CurrentFilename = string.Empty;
            _currentPageIndex = 0;
            loader = null;
            TotalPages = 0;
            previousPage = -1;
            _pageSizes = null;
            _zoomType = VELTARA.PdfViewer.ZoomType.Fixed;
            _isFileOpened = false;
            txtCurrentPage.Text = EmbeddedResources.ReadPackedString(4349);
            lblLastPage.Text = EmbeddedResources.ReadPackedString(4352);
            splitContainer1.Panel1Collapsed = true;
            tvSignatures.Nodes.Clear();
            ToggleMenuLeftRight(false);
            GC.Collect();
        }

        /// <summary>
        /// Opens a pdf document
        /// </summary>
        public void OpenFile(string pdfFilename, bool addNumber = false, bool addDate = false, bool addSign = true)
        {
            // The existence check runs before any state is touched, so a missing file leaves the
            // current document displayed.
            if (!File.Exists(pdfFilename))
            {
                throw new Exception(EmbeddedResources.ReadPackedString(4422));
            }
            try
            {
                // Button visibility is chosen per call; the date and number buttons start hidden
                // in the designer layout.
                btnSign.Visible = addSign;
                btnDate.Visible = addDate;
                btnNum.Visible = addNumber;
                ResetState();
                CurrentFilename = pdfFilename;
                // The opened flag stays false during loading and FileLoaded, so wheel paging, Goto
                // calls and resize rescaling triggered meanwhile do nothing.
                _isFileOpened = false;
                LoadDocument(pdfFilename);
                ToggleMenuLeftRight(true);
                if (FileLoaded != null)
                {
                    FileLoaded(this, EventArgs.Empty);
                }
                _isFileOpened = true;
                // Opening without the sign button shows the signature verification panel right
                // away.
                if (!addSign)
                {
                    btnSignatures_Click(null, null);
                }
            }
            catch (AccessViolationException ex)
            {
                // An AccessViolationException is wrapped with a packed message; every other
                // exception is rethrown.
                throw new Exception(EmbeddedResources.ReadPackedString(4481), ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the page sizes for the current rotation, builds the size list and a new loader,
        /// reads the signature fields and moves to page 1. It then rebuilds the page controls and
        /// renders through SetButtonsEnabled. ResetState has set previousPage to -1, so the first
        /// page always takes the full render path.
        /// </summary>
        private void LoadDocument(string filename)
        {
            SizeF[] sizes = PdfRenderer.GetSizes(filename, Rotation);

            _pageSizes = CalculatePageSizeList(sizes, _viewType);

            TotalPages = sizes.Length;

            loader = new PageRowProvider(filename, TotalPages, new RenderOptions(GetPagesPerView(), ViewType, _horizontalPageMargin, Rotation, 1), false);
            pdfSignatures = getListSignatures(filename);
            _currentPageIndex = 1;

            CreatePageControls();
            PictureBox picBox = m_GetPictureBoxInPanel(EmbeddedResources.ReadPackedString(4397));

            ImageUtil.RecalcPageLocation(ref picBox);
            picBox.Refresh();
            SetButtonsEnabled();
        }

        /// <summary>
        /// Enables the buttons and shows the current page
        /// </summary>
        private void SetButtonsEnabled()
        {
            // Clears placement mode and re-enables the placement buttons, so any navigation or
            // zoom cancels a pending placement.
            _isSigning = false;
            btnSign.Enabled = true;
            btnDate.Enabled = true;
            btnNum.Enabled = true;
            btnSignatures.Enabled = true;
            // m_GetPictureBoxInPanel returns the first panel child whatever name is passed.
            PictureBox picBox = m_GetPictureBoxInPanel(_currentPageIndex.ToString());
            // Full path: update the navigation buttons and label, render the page at the current
            // zoom, rotate it, show it and lay out this page's signature labels. It runs whenever
            // previousPage differs from the current page. Otherwise only the existing image is
            // re-applied, which resizes the box without rendering.
            if (previousPage != _currentPageIndex)
            {
                UpdateNavigationButtons();
                UpdatePageLabel();
                Image pageImage = RenderPage(_currentPageIndex, ref picBox);
                ImageUtil.ApplyRotation(ref pageImage, (int)Rotation);
                SetImage(pageImage, ref picBox);
                picBox.Refresh();

                // Labels of signatures on other pages are hidden. Labels for this page are scaled
                // from PDF units to image pixels and moved onto the picture box.
                foreach (PageSnapshot sig in pdfSignatures)
                {
                    Label lbl = m_GetLabelInPanel(sig.Name);
                    if (_currentPageIndex == sig.PageNumber)
                    {
                        try
                        {
                            // Scale is image pixels per PDF unit. Default rotation example: a 595
                            // by 842 page shown as a 1190 by 1684 image gives both scales 2. A
                            // field with Left 100, Top 200, Width 150 and Height 50 becomes a 300
                            // by 100 label at x 200, y 1684 - 400 = 1284, with its top-left corner
                            // on the field's top edge.
                            SizeF size = GetNaturalSizes(_currentPageIndex);
                            float scaleX = picBox.Image.Width / size.Width;
                            float scaleY = picBox.Image.Height / size.Height;

                            int x = 0;
                            int y = 0;
                            int w = 0;
                            int h = 0;
                            switch (Rotation)
                            {
                                // The rotated cases swap or mirror the PDF axes to match the image
                                // that ApplyRotation produced. Any error while positioning a label
                                // is swallowed and the loop moves on.
                                case ImageRotation.Rotate90:
                                    y = (int)(scaleY * sig.Bounds.Left);
                                    x = (int)(scaleX * sig.Bounds.Top);
                                    w = (int)(scaleX * sig.Bounds.Height);
                                    h = (int)(scaleY * sig.Bounds.Width);
                                    x -= w;
                                    break;
                                case ImageRotation.Rotate180:
                                    x = (int)(scaleX * sig.Bounds.Left);
                                    y = (int)(scaleY * sig.Bounds.Top);
                                    w = (int)(scaleX * sig.Bounds.Width);
                                    h = (int)(scaleX * sig.Bounds.Height);
                                    x = picBox.Image.Width - w - x;
                                    y -= h;
                                    break;
                                case ImageRotation.Rotate270:
                                    y = (int)(scaleY * sig.Bounds.Left);
                                    x = (int)(scaleX * sig.Bounds.Top);
                                    w = (int)(scaleX * sig.Bounds.Height);
                                    h = (int)(scaleY * sig.Bounds.Width);
                                    y = picBox.Image.Height - h - y;
                                    x = picBox.Image.Width - x;
                                    break;
                                default:
                                    x = (int)(scaleX * sig.Bounds.Left);
                                    y = (int)(scaleY * sig.Bounds.Top);
                                    w = (int)(scaleX * sig.Bounds.Width);
                                    h = (int)(scaleX * sig.Bounds.Height);
                                    y = picBox.Image.Height - y;
                                    break;
                            }

                            lbl.AutoSize = false;
                            lbl.Visible = true;
                            // Reparenting makes the label's location relative to the page image,
                            // and m_GetLabelInPanel still finds it because it searches children
                            // recursively.
                            lbl.Parent = picBox;
                            lbl.BackColor = Color.Transparent;
                            lbl.Width = w;
                            lbl.Height = h;
                            lbl.Location = new Point(x, y);
                            lbl.Cursor = Cursors.Hand;
                        }
                        catch
                        {
                        }
                        continue;
                    }
                    lbl.Visible = false;
                }

                // Focus returns to the page panel so the wheel keeps paging, and the view scrolls
                // to the top of the new page.
                splitContainer1.Panel2.Focus();
                splitContainer1.Panel2.VerticalScroll.Value = 0;
                return;
            }
            // Same page: the current image is set again, which resizes and repositions the box
            // after a zoom change.
            SetImage(picBox.Image, ref picBox);
        }

        /// <summary>
        /// Renders the page at the loader's current zoom and shows the wait cursor meanwhile; when
        /// called off the UI thread, the cursor changes are marshalled with Invoke.
        /// </summary>
        private Image RenderPage(int pageNumber, ref PictureBox picBox)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(SetWaitCursor));
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
            }

            Bitmap pageImage = PdfRenderer.GetPageImage(CurrentFilename, pageNumber, loader.Options.Zoom);

            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(SetDefaultCursor));
                return pageImage;
            }
            this.Cursor = Cursors.Default;
            return pageImage;
        }

        /// <summary>
        /// Clamps the current page into 1..TotalPages and sets the arrow buttons. With 5 pages:
        /// page 5 disables next and enables previous; page 3 enables both; page 1 enables next and
        /// disables previous. A single-page document disables both.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            if (_currentPageIndex >= TotalPages)
            {
                _currentPageIndex = TotalPages;
                btnNextPage.Enabled = false;
            }
            else if (_currentPageIndex <= 1)
            {
                _currentPageIndex = 1;
                btnPreviousPage.Enabled = false;
            }

            if (_currentPageIndex < TotalPages && TotalPages > 1 && _currentPageIndex > 1)
            {
                btnNextPage.Enabled = true;
                btnPreviousPage.Enabled = true;
            }

            if (_currentPageIndex == TotalPages && TotalPages > 1 && _currentPageIndex > 1)
            {
                btnPreviousPage.Enabled = true;
            }

            if (_currentPageIndex == 1 && TotalPages > 1)
            {
                btnNextPage.Enabled = true;
            }

            if (TotalPages == 1)
            {
                btnNextPage.Enabled = false;
                btnPreviousPage.Enabled = false;
            }
        }

        /// <summary>
        /// Order matters: the box is first turned to the image's orientation, then sized to the
        /// image, then placed by RecalcPageLocation, and only then given the image. A null image
        /// leaves the box untouched.
        /// </summary>
        private static void SetImage(Image image, ref PictureBox picBox)
        {
            if (image != null)
            {
                SwapOrientation(ref picBox, image);
                ResizeToImage(ref picBox, image);
                ImageUtil.RecalcPageLocation(ref picBox);
                picBox.Image = image;
            }
        }

        /// <summary>
        /// Sizes the box from the passed image when there is one, otherwise from the image already
        /// in the box.
        /// </summary>
        private static void ResizeToImage(ref PictureBox picBox, Image image)
        {
            if (image != null)
            {
                picBox.Width = image.Width;
                picBox.Height = image.Height;
                return;
            }
            picBox.Width = picBox.Image.Width;
            picBox.Height = picBox.Image.Height;
        }

        /// <summary>
        /// Swaps box width and height when box and image disagree in orientation; for example, a
        /// 600 by 800 box with a 1000 by 700 image becomes 800 by 600.
        /// </summary>
        private static void SwapOrientation(ref PictureBox picBox, Image image)
        {
            int boxHeight = picBox.Height;
            int boxWidth = picBox.Width;
            int imageHeight = image.Height;
            int imageWidth = image.Width;
            if ((boxWidth > boxHeight && imageWidth < imageHeight) || (boxWidth < boxHeight && imageWidth > imageHeight))
            {
                picBox.Width = boxHeight;
                picBox.Height = boxWidth;
            }
        }

        /// <summary>
        /// Disposes all existing panel children under suspended layout. It adds the page picture
        /// box first, which keeps the index 0 lookup valid, then one hidden label per signature
        /// field. The box starts at the panel size minus the scrollbar sizes, and its MouseUp
        /// handles placement clicks. The panel width is kept as the base for fixed-zoom resizing.
        /// </summary>
        private void CreatePageControls()
        {
            splitContainer1.Panel2.SuspendLayout();
            for (int i = splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
                splitContainer1.Panel2.Controls[i].Dispose();
            splitContainer1.Panel2.Controls.Clear();

            PictureBox picBox = new PictureBox();
            picBox.Name = EmbeddedResources.ReadPackedString(4397);
            splitContainer1.Panel2.Controls.Add(picBox);
            picBox.SizeMode = PictureBoxSizeMode.Zoom;
            picBox.Dock = DockStyle.None;
            picBox.Height = splitContainer1.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            picBox.Width = splitContainer1.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            picBox.Location = new Point(0, 0);
            picBox.MouseUp += new MouseEventHandler(picImage_MouseUp);

            foreach (PageSnapshot sig in pdfSignatures)
            {
                Label lbl = new Label();
                // The label's name is the signature field name; m_GetLabelInPanel uses it to find
                // the label, and Sign_Click passes it to the verifier.
                lbl.Name = sig.Name;
                lbl.AutoSize = false;
                lbl.Visible = false;
                lbl.BackColor = Color.Transparent;
                lbl.Width = sig.Bounds.Width;
                lbl.Height = sig.Bounds.Height;
                lbl.Location = new Point(0, 0);
                lbl.Cursor = Cursors.Hand;
                lbl.MouseMove += new MouseEventHandler(Sign_MouseMove);
                lbl.MouseLeave += new EventHandler(Sign_MouseLeave);
                lbl.MouseClick += new MouseEventHandler(Sign_Click);
                splitContainer1.Panel2.Controls.Add(lbl);
            }

            splitContainer1.Panel2.ResumeLayout();
            p_WidthToChange = splitContainer1.Panel2.Width;
        }

        private void btnPreviousPage_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Ignored on the first page. Otherwise the old index goes to previousPage, so
            // SetButtonsEnabled re-renders.
            if (_currentPageIndex <= 1)
            {
                return;
            }
            previousPage = _currentPageIndex;
            _currentPageIndex--;
            SetButtonsEnabled();
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Ignored on the last page; otherwise the old index goes to previousPage before the
            // step forward.
            if (_currentPageIndex >= TotalPages)
            {
                return;
            }
            previousPage = _currentPageIndex;
            _currentPageIndex++;
            SetButtonsEnabled();
        }

        private void txtCurrentPage_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Enter commits the typed page and clamps it into 1..TotalPages; a failed parse gives
            // 0 and thus page 1. Moving focus to the page panel raises the text box's Leave event,
            // whose handler renders a valid page. Marking the key handled stops the multiline box
            // from inserting a line break.
            if (e.KeyChar == '\r')
            {
                previousPage = _currentPageIndex;
                int.TryParse(txtCurrentPage.Text, out _currentPageIndex);

                if (_currentPageIndex <= 0)
                {
                    _currentPageIndex = 1;
                }
                if (_currentPageIndex > TotalPages)
                {
                    _currentPageIndex = TotalPages;
                }

                splitContainer1.Panel2.Focus();
                e.Handled = true;
            }

            // Only allow control characters and numbers

            if (!char.IsControl(e.KeyChar)) // Control characters are non-printable keys
            {
                // Any other printable key that is not a digit is swallowed, so only digits and
                // control keys such as Backspace reach the box.
                if (!char.IsNumber(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Navigates only when the text parses to a page in 1..TotalPages; otherwise the current
        /// page stays. previousPage is updated only when the parsed page differs from the current
        /// one.
        /// </summary>
        private void txtCurrentPage_Leave(object sender, EventArgs e)
        {
            Application.DoEvents();
            int temp = _currentPageIndex;
            if (int.TryParse(txtCurrentPage.Text, out temp))
            {
                if (temp > 0 && temp <= TotalPages)
                {
                    if (temp != _currentPageIndex)
                        previousPage = _currentPageIndex;
                    _currentPageIndex = temp;
                    SetButtonsEnabled();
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

        private void btnZoomHeight_Click(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        private void btnZoomWidth_Click(object sender, EventArgs e)
        {
            ZoomToWidth();
        }

        /// <summary>
        /// Number mode uses type 2 and the same 32 by 16 text cursor as date mode. The button stays
        /// disabled until the click on the page or the next SetButtonsEnabled call.
        /// </summary>
        private void OnBtnNumClick(object sender, EventArgs e)
        {
            _typeOfSign = 2;
            _isSigning = true;
            btnNum.Enabled = false;
            PictureBox picBox = m_GetPictureBoxInPanel(Convert.ToString(_currentPageIndex));

            createDateCursor(picBox, loader.Options.Zoom);
        }

        /// <summary>
        /// Date mode uses type 1, with the button disabled until the placement click or the next
        /// SetButtonsEnabled call.
        /// </summary>
        private void OnBtnDateClick(object sender, EventArgs e)
        {
            _typeOfSign = 1;
            _isSigning = true;
            btnDate.Enabled = false;
            PictureBox picBox = m_GetPictureBoxInPanel(Convert.ToString(_currentPageIndex));

            createDateCursor(picBox, loader.Options.Zoom);
        }

        /// <summary>
        /// Bật chế độ đặt chữ ký
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBtnSignClick(object sender, EventArgs e)
        {
            // Signature mode uses type 0. Existing signature labels on this page are then hidden
            // so the placement click lands on the page image.
            _typeOfSign = 0;
            _isSigning = true;
            btnSign.Enabled = false;
            PictureBox picBox = m_GetPictureBoxInPanel(Convert.ToString(_currentPageIndex));

            createNumberCursor(picBox, loader.Options.Zoom);
            UnSelectedSign();
        }

        /// <summary>
        /// Wired to the control's own Resize event. Fit modes recompute their factor, while fixed
        /// zoom scales the factor by the width change: zoom 1.0 with the panel growing from 600 to
        /// 900 pixels gives 1.5. The width is stored afterward even when no document is open, so
        /// the next resize compares against it.
        /// </summary>
        private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
        {
            if (_isFileOpened)
            {
                PictureBox picBox = m_GetPictureBoxInPanel(EmbeddedResources.ReadPackedString(4397));

                if (ZoomType == ZoomType.FitToHeight)
                {
                    ZoomToHeight();
                }
                else if ((ZoomType == ZoomType.FitToWidth) && picBox.Image != null)
                {
                    ZoomToWidth();
                }
                else if (VELTARA.PdfViewer.ZoomType.Fixed == ZoomType)
                {


                    if (picBox.Image != null)
                    {
                        float zoomFactor = loader.Options.Zoom * splitContainer1.Panel2.Width / p_WidthToChange;
                        Zoom(zoomFactor);
                    }
                }
            }
            p_WidthToChange = splitContainer1.Panel2.Width;
        }

        private void btnRotation_Click(object sender, EventArgs e)
        {
            // Advances to the next ImageRotation value, wraps to None after the last one, and
            // reloads the document layout for that rotation.
            if (Rotation < (ImageRotation)Enum.GetValues(typeof(ImageRotation)).Length - 1)
            {
                Rotation = Rotation + 1;
            }
            else
            {
                Rotation = ImageRotation.None;
            }

            Rotate(Rotation);
        }

        /// <summary>
        /// Opens the signature panel and re-applies the current zoom, keeping the zoom type, so the
        /// page refits the narrower page area. Then it rebuilds the tree from a fresh verification
        /// of the file.
        /// </summary>
        private void ShowSignatures()
        {
            splitContainer1.Panel1Collapsed = false;
            var zoomType = _zoomType;
            Zoom(this.CurrentZoom);
            // Restored through the field, so only Zoom's change to Fixed can raise
            // ZoomTypeChanged, not the restore.
            _zoomType = zoomType;

            tvSignatures.Nodes.Clear();
            this.Cursor = Cursors.WaitCursor;

            try
            {
                Application.DoEvents();
                // Verification uses the extra CRL paths and the online-checking switch; the
                // additional certificates are passed only to the per-signature dialog in
                // VerifySign.
                List<PageSnapshot> pdfSigns = new PdfSignatureVerifier(CurrentFilename)
                {
                    AdditionalCrls = AdditionalCRLs,
                    OnlineCheckingAllowed = AllowedOnlineChecking
                }.VerifySignatures();


                // xu ly truong hop da ky nhieu chu ky
                List<PageSnapshot> pdfSignInfos = pdfSigns;
                // With no signatures, a single packed-message node is shown and SignatureVerified
                // is not raised.
                if (pdfSignInfos.Count <= 0)
                {
                    tvSignatures.Nodes.Add(new TreeNode(EmbeddedResources.ReadPackedString(4968), 2, 2));
                }
                else
                {
                    // Aggregate status starts at 1 and rises to 2 when a signature is invalid. It
                    // is set to 3 whenever a signature takes the isLtv branch, and later invalid
                    // signatures do not lower it.
                    int status = 1;

                    foreach (PageSnapshot pdfSignInfo in pdfSignInfos)
                    {
                        Application.DoEvents();
                        TreeNode nodeSignature = new TreeNode();
                        TreeNode nodeChild = null;
                        TreeNode tmpChildNode = null;

                        string certInfo = string.Empty;
                        string signDate = string.Empty;
                        CertInfo certDetail = null;
                        bool isLtv = false;
                        bool isInvalid = false;

                        // An entry carrying Option13 shows only its name, with the Option13 text
                        // as a child, and counts as invalid; every other entry gets the full
                        // breakdown below.
                        if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option13))
                        {
                            nodeSignature.Text = pdfSignInfo.Name;
                            nodeSignature.ImageIndex = 0;
                            nodeSignature.SelectedImageIndex = 0;

                            TreeNode nodeSignStatus = new TreeNode(pdfSignInfo.Annotations[PageOptions.Option13], 10, 10);
                            nodeSignature.Nodes.Add(nodeSignStatus);

                            tvSignatures.Nodes.Add(nodeSignature);
                            isInvalid = true;
                            if (status < 2)
                            {
                                status = 2;
                            }
                        }
                        else
                        {
                            try
                            {
                                // Certificate details come from the entry's Thumbnail. If CertInfo
                                // cannot be built, a packed fallback text is shown, and the
                                // matching certificate node is left without a tag.
                                certDetail = new CertInfo(pdfSignInfo.Thumbnail);
                                certInfo = certDetail.ToString();
                            }
                            catch
                            {
                                certInfo = EmbeddedResources.ReadPackedString(5017);
                            }
                            String nodeText = String.Format(EmbeddedResources.ReadPackedString(5024),
                                pdfSignInfo.Name,
                                certInfo);
                            nodeSignature.Text = nodeText;

                            // First child group: three mutually exclusive checks each add one
                            // line. Option2 or Option6 sets isLtv, while Option7, Option9,
                            // Option3, Option4, Option5, Option8 and Option10 each set isInvalid.
                            // Option11 gives the node image 3.
                            nodeChild = new TreeNode(EmbeddedResources.ReadPackedString(5059), 10, 10);
                            if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option2))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(5098), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isLtv = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option11))
                            {
                                nodeSignature.ImageIndex = 3;
                                nodeSignature.SelectedImageIndex = 3;
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(5147), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }
                            else
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1368), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }

                            if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option6))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1678) + pdfSignInfo.Annotations[PageOptions.Option6], 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isLtv = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option7))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1739) + pdfSignInfo.Annotations[PageOptions.Option7], 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option9))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1788), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1631), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }

                            if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option3))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(2150), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option4))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(5403), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option5))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(5458) + pdfSignInfo.Annotations[PageOptions.Option5], 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option8))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1739) + pdfSignInfo.Annotations[PageOptions.Option8], 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else if (pdfSignInfo.Annotations.ContainsKey(PageOptions.Option10))
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(2223), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                                isInvalid = true;
                            }
                            else
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(1897), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }

                            nodeSignature.Nodes.Add(nodeChild);
                            // isLtv wins over isInvalid: a signature with both gets image 0, the
                            // isLtv heading and status 3. A signature with neither keeps image 3
                            // if Option11 set it, and otherwise gets image 1.
                            if (!isLtv && !isInvalid)
                            {
                                if (nodeSignature.ImageIndex != 3)
                                {
                                    nodeSignature.ImageIndex = 1;
                                    nodeSignature.SelectedImageIndex = 1;
                                }
                                nodeChild.Text = EmbeddedResources.ReadPackedString(5563);
                            }
                            else if (isLtv)
                            {
                                status = 3;
                                nodeSignature.ImageIndex = 0;
                                nodeSignature.SelectedImageIndex = 0;
                                nodeChild.Text = EmbeddedResources.ReadPackedString(5636);
                            }
                            else
                            {
                                if (status < 2)
                                {
                                    status = 2;
                                }

                                nodeSignature.ImageIndex = 0;
                                nodeSignature.SelectedImageIndex = 0;
                                nodeChild.Text = EmbeddedResources.ReadPackedString(5719);
                            }

                            // thoi gian ky
                            nodeChild = new TreeNode(EmbeddedResources.ReadPackedString(2705), 10, 10);


                            DateTime dt;

                            // Second group: when IsVisible is false, the signing time from
                            // CreatedAt is shown in a packed date format, with DateTime.MinValue
                            // or a formatting error shown as the fallback text. When IsVisible is
                            // true, a fixed packed line replaces it. The certificate line follows
                            // either way and is tagged with its CertInfo so a double-click can
                            // open it.
                            if (!pdfSignInfo.IsVisible)
                            {
                                try
                                {
                                    if (pdfSignInfo.CreatedAt != DateTime.MinValue)
                                    {
                                        dt = pdfSignInfo.CreatedAt;
                                        signDate = dt.ToString(EmbeddedResources.ReadPackedString(2414));
                                    }
                                    else
                                    {
                                        signDate = EmbeddedResources.ReadPackedString(5017);
                                    }
                                }
                                catch
                                {
                                    signDate = EmbeddedResources.ReadPackedString(5017);
                                }

                                tmpChildNode = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(2379), signDate), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }
                            else
                            {
                                tmpChildNode = new TreeNode(EmbeddedResources.ReadPackedString(5818), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);
                            }

                            tmpChildNode = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(5873), certInfo), 10, 10);
                            tmpChildNode.Tag = (certInfo.Equals(EmbeddedResources.ReadPackedString(5017), StringComparison.InvariantCultureIgnoreCase) ? null : certDetail);
                            nodeChild.Nodes.Add(tmpChildNode);

                            nodeSignature.Nodes.Add(nodeChild);

                            // This third group is skipped when Option3 is present. A ModifiedAt
                            // equal to DateTime.MinValue goes through the catch to the fallback
                            // text. For entries with IsVisible false, a second certificate is read
                            // from ImageData and tagged the same way.
                            if (!pdfSignInfo.Annotations.ContainsKey(PageOptions.Option3))
                            {
                                nodeChild = new TreeNode(EmbeddedResources.ReadPackedString(3628), 10, 10);
                                try
                                {
                                    if (pdfSignInfo.ModifiedAt != DateTime.MinValue)
                                    {
                                        dt = pdfSignInfo.ModifiedAt;
                                        signDate = dt.ToString(EmbeddedResources.ReadPackedString(2414));
                                    }
                                    else
                                    {
                                        throw new Exception();
                                    }
                                }
                                catch
                                {
                                    signDate = EmbeddedResources.ReadPackedString(5017);
                                }
                                tmpChildNode = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(2508), signDate), 10, 10);
                                nodeChild.Nodes.Add(tmpChildNode);

                                if (!pdfSignInfo.IsVisible)
                                {
                                    try
                                    {
                                        certDetail = new CertInfo(pdfSignInfo.ImageData);
                                        certInfo = certDetail.ToString();
                                    }
                                    catch
                                    {
                                        certInfo = EmbeddedResources.ReadPackedString(5017);
                                    }
                                    tmpChildNode = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(5896), certInfo), 10, 10);
                                    tmpChildNode.Tag = (certInfo.Equals(EmbeddedResources.ReadPackedString(5017), StringComparison.InvariantCultureIgnoreCase) ? null : certDetail);
                                    nodeChild.Nodes.Add(tmpChildNode);
                                }

                                nodeSignature.Nodes.Add(nodeChild);
                            }

                            try
                            {
                                // The page node's tag holds the page number as an int, which the
                                // double-click handler uses to navigate.
                                nodeChild =
                                    new TreeNode(
                                        string.Format(EmbeddedResources.ReadPackedString(5939),
                                            pdfSignInfo.PageNumber.ToString()), 10,
                                        10);
                                nodeChild.Tag = pdfSignInfo.PageNumber;
                                nodeSignature.Nodes.Add(nodeChild);
                            }
                            catch
                            {
                            }

                            tvSignatures.Nodes.Add(nodeSignature);
                        }
                    }

                    if (SignatureVerified != null)
                    {
                        SignatureVerified(this, new SignatureVerifiedEventArgs(status));
                    }
                }
            }
            catch (Exception)
            {
                // Any failure during verification or tree building shows a message box, and nodes
                // added before the failure remain. The wait cursor is restored in finally.
                MessageBox.Show(EmbeddedResources.ReadPackedString(5982),
                    EmbeddedResources.ReadPackedString(4016), MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        private void btnSignatures_Click(object sender, EventArgs e)
        {
            ShowSignatures();
        }

        private void btnCloseSignatures_Click(object sender, EventArgs e)
        {
            // Collapsing the panel widens the page area, so the current zoom is re-applied with
            // the zoom type preserved, as in ShowSignatures.
            splitContainer1.Panel1Collapsed = true;
            if (_isFileOpened)
            {
                var zoomType = _zoomType;
                Zoom(this.CurrentZoom);
                _zoomType = zoomType;
            }
        }

        /// <summary>
        /// Double-click on a tagged node. A certificate node opens the system certificate dialog,
        /// with the parent form's TopMost turned off meanwhile. For a page node the as-cast yields
        /// null and the property access throws; that exception is swallowed and control falls
        /// through to navigating to the tagged page. The parent must be a Form, since both TopMost
        /// changes cast it.
        /// </summary>
        private void tvSignatures_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null)
            {
                return;
            }
            try
            {

                ((Form)this.Parent).TopMost = false;
                X509Certificate2UI.DisplayCertificate((e.Node.Tag as CertInfo).X509, this.Handle);

                return;
            }
            catch
            {
            }
            finally
            {
                ((Form)this.Parent).TopMost = true;
            }

            try
            {
                Application.DoEvents();
                int temp = _currentPageIndex;
                if (int.TryParse(e.Node.Tag.ToString(), out temp))
                {
                    if (temp > 0 && temp <= TotalPages)
                    {
                        previousPage = _currentPageIndex;
                        _currentPageIndex = temp;
                        SetButtonsEnabled();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Jumps straight to the last page and is ignored when already there.
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (_currentPageIndex >= TotalPages)
            {
                return;
            }
            previousPage = _currentPageIndex;
            _currentPageIndex = TotalPages;
            SetButtonsEnabled();

        }

        /// <summary>
        /// Ẩn nhãn chữ ký trên trang hiện tại
        /// </summary>
        private void UnSelectedSign()
        {
            // Hides the labels of signature fields on the current page, writing a packed trace
            // line to the console before the loop and once per signature.
            System.Console.WriteLine(EmbeddedResources.ReadPackedString(9276));
            foreach (PageSnapshot sig in pdfSignatures)
            {
                System.Console.WriteLine(EmbeddedResources.ReadPackedString(9309));
                Label lbl = m_GetLabelInPanel(sig.Name);
                if (_currentPageIndex == sig.PageNumber)
                {
                    lbl.Visible = false;
                }
            }
        }

        /// <summary>
        /// A single-line border appears while the pointer is over a signature label and is removed
        /// again by Sign_MouseLeave.
        /// </summary>
        private void Sign_MouseMove(object sender, MouseEventArgs e)
        {
            ((Label)sender).BorderStyle = BorderStyle.FixedSingle;
        }

        private void Sign_MouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Outside placement mode, a click on a signature label opens the verification dialog for
        /// the signature the label is named after; errors are shown in a message box.
        /// </summary>
        private void Sign_Click(object sender, MouseEventArgs e)
        {
            if (_isSigning)
            {
                return;
            }
            try
            {
                string tmpName = ((Label)sender).Name;
                VerifySign(tmpName);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, EmbeddedResources.ReadPackedString(4016), MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
        }

        /// <summary>
        /// Runs the verification dialog modally with the file, signature name, online-checking
        /// switch, CRL paths and extra certificates, then disposes it. TopMost on the parent, which
        /// must be a Form, is off while the dialog is open.
        /// </summary>
        private void VerifySign(string signatureName)
        {
            ((Form)this.Parent).TopMost = false;
            frmVerifier VerifyScreen = new frmVerifier(CurrentFilename, signatureName, AllowedOnlineChecking, AdditionalCRLs)
            {
                AdditionalCerts = AdditionalCerts,
            };
            VerifyScreen.ShowDialog();
            VerifyScreen.Dispose();
            ((Form)this.Parent).TopMost = true;
        }

        /// <summary>
        /// Returns the size stored in _pageSizes for a 1-based page number; the label and click
        /// mappings use it as the page's extent in PDF units.
        /// </summary>
        private SizeF GetNaturalSizes(int pageNumber)
        {
            return _pageSizes[pageNumber - 1].Size;
        }

        /// <summary>
        /// Reports the clicked position and ends the sign mode
        /// </summary>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only in placement mode. When the parent's Tag is set, the click is converted
            // from image pixels back to PDF units. If the Tag equals a packed string, the event
            // matching _typeOfSign is raised; a different Tag throws after the conversion. In
            // every case the finally block ends placement mode, re-enables the three buttons and
            // restores the cursor.
            if (_isSigning)
            {
                PictureBox picBox = sender as PictureBox;
                try
                {
                    if (this.Parent.Tag != null)
                    {
                        SizeF size = GetNaturalSizes(_currentPageIndex);

                        if (picBox == null)
                        {
                            return;
                        }

                        float scaleX = picBox.Image.Width / size.Width;
                        float scaleY = picBox.Image.Height / size.Height;


                        int x = 0;
                        int y = 0;
                        switch (Rotation)
                        {
                            // The rotated cases swap or mirror the axes to undo the rotation
                            // applied to the displayed image.
                            case ImageRotation.Rotate90:
                                x = (int)(e.Y / scaleY);
                                y = (int)(e.X / scaleX);

                                break;
                            case ImageRotation.Rotate180:
                                x = (int)((picBox.Image.Width - e.X) / scaleX);
                                y = (int)(e.Y / scaleY);

                                break;
                            case ImageRotation.Rotate270:
                                y = (int)((picBox.Image.Width - e.X) / scaleX);
                                x = (int)((picBox.Image.Height - e.Y) / scaleY);
                                break;
                            default:
                                // Reverses the default-rotation label mapping in
                                // SetButtonsEnabled. With scale 2 on an 842 unit high page, a
                                // click at (200, 1284) gives x 100 and y 842 - 642 = 200, measured
                                // from the bottom-left of the page.
                                x = (int)(e.X / scaleX);
                                y = (int)(size.Height - e.Y / scaleY);
                                break;
                        }

                        if (!((string)this.Parent.Tag).Equals(EmbeddedResources.ReadPackedString(4854)))
                        {
                            throw new Exception(EmbeddedResources.ReadPackedString(4911));
                        }

                        switch (_typeOfSign)
                        {
                            case 2:
                                if (NumberAdded == null)
                                {
                                    break;
                                }
                                NumberAdded(this, new AddSignatureEventArgs(_currentPageIndex, x, y, 0, 0, (int)Rotation));
                                break;
                            case 1:
                                if (DateAdded == null)
                                {
                                    break;
                                }
                                DateAdded(this, new AddSignatureEventArgs(_currentPageIndex, x, y, 0, 0, (int)Rotation));
                                break;
                            default:
                                if (SignatureAdded == null)
                                {
                                    break;
                                }
                                SignatureAdded(this, new AddSignatureEventArgs(_currentPageIndex, x, y, 0, 0, (int)Rotation));
                                break;
                        }
                    }
                }
                finally
                {
                    _isSigning = false;
                    btnSign.Enabled = true;
                    btnNum.Enabled = true;
                    btnDate.Enabled = true;
                    picBox.Cursor = Cursors.Default;
                    picBox.Invalidate();
                    splitContainer1.Panel2.Focus();
                }
            }
        }

        /// <summary>
        /// Lấy picturebox của trang
        /// </summary>
        /// <param name="name">Tên</param>
        /// <returns>Picturebox</returns>
        private PictureBox m_GetPictureBoxInPanel(string name)
        {

            // Relies on CreatePageControls adding the picture box before any label; the name
            // argument does not affect the result.
            return (PictureBox)this.splitContainer1.Panel2.Controls[0];

        }
        /// <summary>
        /// Lấy lable theo tên
        /// </summary>
        /// <param name="name"> tên</param>
        /// <returns>lable</returns>
        private Label m_GetLabelInPanel(string name)
        {
            try
            {
                // Searches all nested controls, which is needed once SetButtonsEnabled has moved
                // labels onto the picture box. Returns null when no control has that name or the
                // first match is not a Label.
                return (Label)this.splitContainer1.Panel2.Controls.Find(name, true)[0];
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Single page view gives one entry per page, with the vertical margin and no horizontal
        /// gap. Other views group up to GetPagesPerView consecutive pages into one entry: widths
        /// summed, height the tallest, horizontal margin the page gap times pages minus one. In
        /// BookView the first page stands alone. Example: pages of 600x800 and 600x850 side by side
        /// give 1200x850 with one gap.
        /// </summary>
        private PageMetrics[] CalculatePageSizeList(SizeF[] sizes, ViewType viewType)
        {
            int viewWith = Math.Min(GetPagesPerView(), sizes.Length);

            List<PageMetrics> dataList = new List<PageMetrics>();

            int intvertical = this._pageMargin.Top + this._pageMargin.Bottom;

            if (viewType == VELTARA.PdfViewer.ViewType.SinglePage)
            {
                foreach (SizeF pageSize in sizes)
                {
                    PageMetrics calcedSizes = new PageMetrics(pageSize, intvertical, 0);
                    dataList.Add(calcedSizes);
                }
            }
            else
            {
                int pageGap = (int)this._horizontalPageMargin;

                for (int i = 0; i < sizes.Length; i++)
                {
                    if (i == 0 && viewType == VELTARA.PdfViewer.ViewType.BookView)
                    {
                        dataList.Add(new PageMetrics(sizes[0], intvertical, 0));
                        continue;
                    }

                    float sumX = 0;
                    float maxY = 0;
                    List<SizeF> sizesBetween = new List<SizeF>();

                    for (int j = i; j < (i + viewWith); j++)
                    {
                        sizesBetween.Add(sizes[j]);
                        sumX += sizes[j].Width;

                        if (sizes[j].Height >= maxY)
                        {
                            maxY = sizes[j].Height;
                        }
                    }

                    dataList.Add(new PageMetrics(new SizeF(sumX, maxY), intvertical, pageGap * (sizesBetween.Count - 1)));

                    //smallest possible value of next "i" is now (i + 1)
                    i += (viewWith - 1);
                }
            }
            return dataList.ToArray();
        }
        /// <summary>
        /// Two pages for every view type other than SinglePage, and one for SinglePage.
        /// </summary>
        internal int GetPagesPerView()
        {
            if (this._viewType != VELTARA.PdfViewer.ViewType.SinglePage)
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// Shows the current page number and the page count
        /// </summary>
        private void UpdatePageLabel()
        {

            // The last-page label is a packed prefix followed by the page count.
            lblLastPage.Text =
                string.Concat(EmbeddedResources.ReadPackedString(4916), TotalPages.ToString());
            txtCurrentPage.Text = (_currentPageIndex).ToString();
        }

        /// <summary>
        /// SetWaitCursor and SetDefaultCursor are parameterless so RenderPage can pass them to
        /// Invoke as MethodInvoker delegates.
        /// </summary>
        private void SetWaitCursor()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        private void SetDefaultCursor()
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Disposes the component container, which owns the signature image list, before the base
        /// control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A top toolbar holds page navigation, the signature list and the sign,
        /// date and number buttons, and a bottom toolbar holds zoom and rotation. Between them a
        /// split container has the signature tree on the left and the scrolling page on the right.
        /// The date and number buttons start hidden, and the control's Resize event goes to the
        /// page panel resize handler. The image list behind tree image indices 0 to 3 falls back to
        /// a packaged resource when the resource stream is missing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewerSigner));
            this.panMainToolbar = new System.Windows.Forms.Panel();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnSignatures = new System.Windows.Forms.Button();
            this.lblSeparator1 = new System.Windows.Forms.Label();
            this.btnDate = new System.Windows.Forms.Button();
            this.btnNextPage = new System.Windows.Forms.Button();
            this.btnNum = new System.Windows.Forms.Button();
            this.btnPreviousPage = new System.Windows.Forms.Button();
            this.btnSign = new System.Windows.Forms.Button();
            this.txtCurrentPage = new System.Windows.Forms.TextBox();
            this.lblLastPage = new System.Windows.Forms.Label();
            this.lblSeparator2 = new System.Windows.Forms.Label();
            this.lblSeparator3 = new System.Windows.Forms.Label();
            this.lblSeparator4 = new System.Windows.Forms.Label();
            this.btnRotation = new System.Windows.Forms.Button();
            this.btnZoomWidth = new System.Windows.Forms.Button();
            this.btnZoomHeight = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.panContent = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panSignatures = new System.Windows.Forms.Panel();
            this.lblSignatureNote = new System.Windows.Forms.Label();
            this.panSignaturesHeader = new System.Windows.Forms.Panel();
            this.lblSignaturesTitle = new System.Windows.Forms.Label();
            this.btnCloseSignatures = new System.Windows.Forms.Button();
            this.tvSignatures = new System.Windows.Forms.TreeView();
            this.imlSignatures = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panMainToolbar.SuspendLayout();
            this.panContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panSignatures.SuspendLayout();
            this.panSignaturesHeader.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panMainToolbar
            // 
            this.panMainToolbar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panMainToolbar.Controls.Add(this.btnLast);
            this.panMainToolbar.Controls.Add(this.btnSignatures);
            this.panMainToolbar.Controls.Add(this.lblSeparator1);
            this.panMainToolbar.Controls.Add(this.btnDate);
            this.panMainToolbar.Controls.Add(this.btnNextPage);
            this.panMainToolbar.Controls.Add(this.btnNum);
            this.panMainToolbar.Controls.Add(this.btnPreviousPage);
            this.panMainToolbar.Controls.Add(this.btnSign);
            this.panMainToolbar.Controls.Add(this.txtCurrentPage);
            this.panMainToolbar.Controls.Add(this.lblLastPage);
            this.panMainToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panMainToolbar.Location = new System.Drawing.Point(0, 0);
            this.panMainToolbar.Name = EmbeddedResources.ReadPackedString(9342);
            this.panMainToolbar.Size = new System.Drawing.Size(675, 39);
            this.panMainToolbar.TabIndex = 1;
            // 
            // btnLast
            // 
            this.btnLast.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnLast.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnLast.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.Image = global::VELTARA.PdfViewer.Properties.Resources.icon_last_page;
            this.btnLast.Location = new System.Drawing.Point(89, 3);
            this.btnLast.Name = EmbeddedResources.ReadPackedString(6559);
            this.btnLast.Size = new System.Drawing.Size(32, 31);
            this.btnLast.TabIndex = 0;
            this.btnLast.UseVisualStyleBackColor = true;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnSignatures
            // 
            this.btnSignatures.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSignatures.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnSignatures.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnSignatures.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnSignatures.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSignatures.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSignatures.Image = global::VELTARA.PdfViewer.Properties.Resources.verify;
            this.btnSignatures.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSignatures.Location = new System.Drawing.Point(572, 3);
            this.btnSignatures.Name = EmbeddedResources.ReadPackedString(6137);
            this.btnSignatures.Size = new System.Drawing.Size(94, 31);
            this.btnSignatures.TabIndex = 3;
            this.btnSignatures.Text = EmbeddedResources.ReadPackedString(6156);
            this.btnSignatures.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSignatures.UseVisualStyleBackColor = true;
            this.btnSignatures.Click += new System.EventHandler(this.btnSignatures_Click);
            // 
            // lblSeparator1
            // 
            this.lblSeparator1.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator1.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6173))));
            this.lblSeparator1.Location = new System.Drawing.Point(130, 6);
            this.lblSeparator1.Name = EmbeddedResources.ReadPackedString(6198);
            this.lblSeparator1.Size = new System.Drawing.Size(10, 24);
            this.lblSeparator1.TabIndex = 2;
            // 
            // btnDate
            // 
            this.btnDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDate.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnDate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnDate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnDate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDate.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(9361))));
            this.btnDate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDate.Location = new System.Drawing.Point(348, 3);
            this.btnDate.Name = EmbeddedResources.ReadPackedString(9394);
            this.btnDate.Size = new System.Drawing.Size(90, 31);
            this.btnDate.TabIndex = 0;
            this.btnDate.Text = EmbeddedResources.ReadPackedString(9415);
            this.btnDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDate.UseVisualStyleBackColor = true;
            this.btnDate.Visible = false;
            this.btnDate.Click += new System.EventHandler(this.OnBtnDateClick);
            // 
            // btnNextPage
            // 
            this.btnNextPage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnNextPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnNextPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNextPage.Image = global::VELTARA.PdfViewer.Properties.Resources.arrowdown32;
            this.btnNextPage.Location = new System.Drawing.Point(48, 3);
            this.btnNextPage.Name = EmbeddedResources.ReadPackedString(6590);
            this.btnNextPage.Size = new System.Drawing.Size(32, 31);
            this.btnNextPage.TabIndex = 0;
            this.btnNextPage.UseVisualStyleBackColor = true;
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnNum
            // 
            this.btnNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNum.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnNum.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnNum.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnNum.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNum.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNum.Image = global::VELTARA.PdfViewer.Properties.Resources.icon_text_cursor;
            this.btnNum.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnNum.Location = new System.Drawing.Point(253, 3);
            this.btnNum.Name = EmbeddedResources.ReadPackedString(9434);
            this.btnNum.Size = new System.Drawing.Size(86, 31);
            this.btnNum.TabIndex = 0;
            this.btnNum.Text = EmbeddedResources.ReadPackedString(9459);
            this.btnNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNum.UseVisualStyleBackColor = true;
            this.btnNum.Visible = false;
            this.btnNum.Click += new System.EventHandler(this.OnBtnNumClick);
            // 
            // btnPreviousPage
            // 
            this.btnPreviousPage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnPreviousPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnPreviousPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnPreviousPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreviousPage.Image = global::VELTARA.PdfViewer.Properties.Resources.arrowup32;
            this.btnPreviousPage.Location = new System.Drawing.Point(7, 3);
            this.btnPreviousPage.Name = EmbeddedResources.ReadPackedString(6540);
            this.btnPreviousPage.Size = new System.Drawing.Size(32, 31);
            this.btnPreviousPage.TabIndex = 0;
            this.btnPreviousPage.UseVisualStyleBackColor = true;
            this.btnPreviousPage.Click += new System.EventHandler(this.btnPreviousPage_Click);
            // 
            // btnSign
            // 
            this.btnSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSign.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnSign.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnSign.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnSign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSign.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSign.Image = global::VELTARA.PdfViewer.Properties.Resources.sign;
            this.btnSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSign.Location = new System.Drawing.Point(447, 3);
            this.btnSign.Name = EmbeddedResources.ReadPackedString(6395);
            this.btnSign.Size = new System.Drawing.Size(116, 31);
            this.btnSign.TabIndex = 0;
            this.btnSign.Text = EmbeddedResources.ReadPackedString(9228);
            this.btnSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.OnBtnSignClick);
            // 
            // txtCurrentPage
            // 
            this.txtCurrentPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCurrentPage.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6335), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentPage.Location = new System.Drawing.Point(149, 6);
            this.txtCurrentPage.Multiline = true;
            this.txtCurrentPage.Name = EmbeddedResources.ReadPackedString(6366);
            this.txtCurrentPage.Size = new System.Drawing.Size(37, 25);
            this.txtCurrentPage.TabIndex = 1;
            this.txtCurrentPage.Text = EmbeddedResources.ReadPackedString(4349);
            this.txtCurrentPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCurrentPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurrentPage_KeyPress);
            this.txtCurrentPage.Leave += new System.EventHandler(this.txtCurrentPage_Leave);
            // 
            // lblLastPage
            // 
            this.lblLastPage.AutoSize = true;
            this.lblLastPage.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastPage.Location = new System.Drawing.Point(195, 10);
            this.lblLastPage.Name = EmbeddedResources.ReadPackedString(6312);
            this.lblLastPage.Size = new System.Drawing.Size(22, 16);
            this.lblLastPage.TabIndex = 2;
            this.lblLastPage.Text = EmbeddedResources.ReadPackedString(4352);
            // 
            // lblSeparator2
            // 
            this.lblSeparator2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSeparator2.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator2.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6211))));
            this.lblSeparator2.Location = new System.Drawing.Point(408, 7);
            this.lblSeparator2.Name = EmbeddedResources.ReadPackedString(3749);
            this.lblSeparator2.Size = new System.Drawing.Size(10, 24);
            this.lblSeparator2.TabIndex = 2;
            // 
            // lblSeparator3
            // 
            this.lblSeparator3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSeparator3.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator3.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6236))));
            this.lblSeparator3.Location = new System.Drawing.Point(301, 7);
            this.lblSeparator3.Name = EmbeddedResources.ReadPackedString(6261);
            this.lblSeparator3.Size = new System.Drawing.Size(10, 24);
            this.lblSeparator3.TabIndex = 2;
            // 
            // lblSeparator4
            // 
            this.lblSeparator4.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSeparator4.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6274))));
            this.lblSeparator4.Location = new System.Drawing.Point(432, 6);
            this.lblSeparator4.Name = EmbeddedResources.ReadPackedString(6299);
            this.lblSeparator4.Size = new System.Drawing.Size(0, 0);
            this.lblSeparator4.TabIndex = 2;
            // 
            // btnRotation
            // 
            this.btnRotation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnRotation.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRotation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnRotation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnRotation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotation.Image = global::VELTARA.PdfViewer.Properties.Resources.ic_rotation;
            this.btnRotation.Location = new System.Drawing.Point(429, 4);
            this.btnRotation.Name = EmbeddedResources.ReadPackedString(6433);
            this.btnRotation.Size = new System.Drawing.Size(32, 31);
            this.btnRotation.TabIndex = 0;
            this.btnRotation.UseVisualStyleBackColor = true;
            this.btnRotation.Click += new System.EventHandler(this.btnRotation_Click);
            // 
            // btnZoomWidth
            // 
            this.btnZoomWidth.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnZoomWidth.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomWidth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomWidth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomWidth.Image = global::VELTARA.PdfViewer.Properties.Resources.fitwidth;
            this.btnZoomWidth.Location = new System.Drawing.Point(365, 4);
            this.btnZoomWidth.Name = EmbeddedResources.ReadPackedString(6456);
            this.btnZoomWidth.Size = new System.Drawing.Size(32, 31);
            this.btnZoomWidth.TabIndex = 0;
            this.btnZoomWidth.UseVisualStyleBackColor = true;
            this.btnZoomWidth.Click += new System.EventHandler(this.btnZoomWidth_Click);
            // 
            // btnZoomHeight
            // 
            this.btnZoomHeight.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnZoomHeight.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomHeight.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomHeight.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomHeight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomHeight.Image = global::VELTARA.PdfViewer.Properties.Resources.fitpage;
            this.btnZoomHeight.Location = new System.Drawing.Point(322, 4);
            this.btnZoomHeight.Name = EmbeddedResources.ReadPackedString(6479);
            this.btnZoomHeight.Size = new System.Drawing.Size(32, 31);
            this.btnZoomHeight.TabIndex = 0;
            this.btnZoomHeight.UseVisualStyleBackColor = true;
            this.btnZoomHeight.Click += new System.EventHandler(this.btnZoomHeight_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnZoomIn.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomIn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomIn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Image = global::VELTARA.PdfViewer.Properties.Resources.zoomin;
            this.btnZoomIn.Location = new System.Drawing.Point(258, 4);
            this.btnZoomIn.Name = EmbeddedResources.ReadPackedString(6500);
            this.btnZoomIn.Size = new System.Drawing.Size(32, 31);
            this.btnZoomIn.TabIndex = 0;
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnZoomOut.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnZoomOut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Image = global::VELTARA.PdfViewer.Properties.Resources.zoomout;
            this.btnZoomOut.Location = new System.Drawing.Point(215, 4);
            this.btnZoomOut.Name = EmbeddedResources.ReadPackedString(6519);
            this.btnZoomOut.Size = new System.Drawing.Size(32, 31);
            this.btnZoomOut.TabIndex = 0;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // panContent
            // 
            this.panContent.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panContent.Controls.Add(this.splitContainer1);
            this.panContent.Controls.Add(this.panel2);
            this.panContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panContent.Location = new System.Drawing.Point(0, 39);
            this.panContent.Name = EmbeddedResources.ReadPackedString(6613);
            this.panContent.Size = new System.Drawing.Size(675, 356);
            this.panContent.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = EmbeddedResources.ReadPackedString(6636);
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panSignatures);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Size = new System.Drawing.Size(675, 317);
            this.splitContainer1.SplitterDistance = 217;
            this.splitContainer1.TabIndex = 2;
            // 
            // panSignatures
            // 
            this.panSignatures.Controls.Add(this.lblSignatureNote);
            this.panSignatures.Controls.Add(this.panSignaturesHeader);
            this.panSignatures.Controls.Add(this.tvSignatures);
            this.panSignatures.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSignatures.Location = new System.Drawing.Point(0, 0);
            this.panSignatures.Name = EmbeddedResources.ReadPackedString(6665);
            this.panSignatures.Size = new System.Drawing.Size(215, 315);
            this.panSignatures.TabIndex = 1;
            // 
            // lblSignatureNote
            // 
            this.lblSignatureNote.BackColor = System.Drawing.Color.Ivory;
            this.lblSignatureNote.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSignatureNote.Location = new System.Drawing.Point(0, 214);
            this.lblSignatureNote.Name = EmbeddedResources.ReadPackedString(6702);
            this.lblSignatureNote.Size = new System.Drawing.Size(215, 101);
            this.lblSignatureNote.TabIndex = 5;
            this.lblSignatureNote.Text = EmbeddedResources.ReadPackedString(6715);
            // 
            // panSignaturesHeader
            // 
            this.panSignaturesHeader.BackColor = System.Drawing.SystemColors.Control;
            this.panSignaturesHeader.Controls.Add(this.lblSignaturesTitle);
            this.panSignaturesHeader.Controls.Add(this.btnCloseSignatures);
            this.panSignaturesHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panSignaturesHeader.Location = new System.Drawing.Point(0, 0);
            this.panSignaturesHeader.Name = EmbeddedResources.ReadPackedString(7113);
            this.panSignaturesHeader.Size = new System.Drawing.Size(215, 21);
            this.panSignaturesHeader.TabIndex = 4;
            // 
            // lblSignaturesTitle
            // 
            this.lblSignaturesTitle.AutoSize = true;
            this.lblSignaturesTitle.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSignaturesTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSignaturesTitle.Location = new System.Drawing.Point(8, 4);
            this.lblSignaturesTitle.Name = EmbeddedResources.ReadPackedString(7148);
            this.lblSignaturesTitle.Size = new System.Drawing.Size(110, 13);
            this.lblSignaturesTitle.TabIndex = 1;
            this.lblSignaturesTitle.Text = EmbeddedResources.ReadPackedString(7161);
            // 
            // btnCloseSignatures
            // 
            this.btnCloseSignatures.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseSignatures.FlatAppearance.BorderSize = 0;
            this.btnCloseSignatures.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseSignatures.Image = global::VELTARA.PdfViewer.Properties.Resources.collapse;
            this.btnCloseSignatures.Location = new System.Drawing.Point(195, 2);
            this.btnCloseSignatures.Name = EmbeddedResources.ReadPackedString(7194);
            this.btnCloseSignatures.Size = new System.Drawing.Size(16, 16);
            this.btnCloseSignatures.TabIndex = 0;
            this.btnCloseSignatures.UseVisualStyleBackColor = true;
            this.btnCloseSignatures.Click += new System.EventHandler(this.btnCloseSignatures_Click);
            // 
            // tvSignatures
            // 
            this.tvSignatures.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvSignatures.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tvSignatures.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvSignatures.ImageIndex = 0;
            this.tvSignatures.ImageList = this.imlSignatures;
            this.tvSignatures.Indent = 16;
            this.tvSignatures.Location = new System.Drawing.Point(0, 20);
            this.tvSignatures.Name = EmbeddedResources.ReadPackedString(7229);
            this.tvSignatures.SelectedImageIndex = 0;
            this.tvSignatures.ShowLines = false;
            this.tvSignatures.ShowRootLines = false;
            this.tvSignatures.Size = new System.Drawing.Size(215, 198);
            this.tvSignatures.TabIndex = 3;
            this.tvSignatures.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvSignatures_NodeMouseDoubleClick);
            // 
            // imlSignatures
            // 
            this.imlSignatures.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(EmbeddedResources.ReadPackedString(7256)))) ?? Properties.Resources.signatureImages;
            this.imlSignatures.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSignatures.Images.SetKeyName(0, EmbeddedResources.ReadPackedString(7301));
            this.imlSignatures.Images.SetKeyName(1, EmbeddedResources.ReadPackedString(7322));
            this.imlSignatures.Images.SetKeyName(2, EmbeddedResources.ReadPackedString(7339));
            this.imlSignatures.Images.SetKeyName(3, EmbeddedResources.ReadPackedString(7358));
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lblSeparator2);
            this.panel2.Controls.Add(this.lblSeparator3);
            this.panel2.Controls.Add(this.btnZoomOut);
            this.panel2.Controls.Add(this.lblSeparator4);
            this.panel2.Controls.Add(this.btnZoomIn);
            this.panel2.Controls.Add(this.btnZoomHeight);
            this.panel2.Controls.Add(this.btnZoomWidth);
            this.panel2.Controls.Add(this.btnRotation);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 317);
            this.panel2.Name = EmbeddedResources.ReadPackedString(6099);
            this.panel2.Size = new System.Drawing.Size(675, 39);
            this.panel2.TabIndex = 1;
            // 
            // PdfViewerSigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panContent);
            this.Controls.Add(this.panMainToolbar);
            this.MinimumSize = new System.Drawing.Size(675, 315);
            this.Name = EmbeddedResources.ReadPackedString(9474);
            this.Size = new System.Drawing.Size(675, 395);
            this.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.panMainToolbar.ResumeLayout(false);
            this.panMainToolbar.PerformLayout();
            this.panContent.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panSignatures.ResumeLayout(false);
            this.panSignaturesHeader.ResumeLayout(false);
            this.panSignaturesHeader.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
