/*
 * A Windows Forms control that shows a rendered PDF in a split panel and keeps the state around
 * it: file path, page count and per-page metrics, current page, zoom limits, signature-check
 * options and a signature image. Its public events are held in private delegate fields and cover
 * loading, closing, zoom-type changes and adding numbers, dates or signatures. Mouse-wheel input
 * on the pages side is turned into page moves once the view sits at a scroll end. Cursors built
 * from bitmaps are tracked so their icon handles can be released. Close resets all of this and
 * raises FileClosed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Image = System.Drawing.Image;
using VELTARA.PdfViewer.Properties;
using VELTARACrypto;
using Paging;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewerSigner : UserControl
    {
        private ThumbnailBuilder renderedDocument;
        private bool hasDocument;
        private bool isSelectionActive;
        private int previousPage;
        private float zoomStep;
        private float minZoom;
        private float maxZoom;
        private int lastPageIndex;
        private const int ScrollLinesPerNotch = 7;

        /// <summary>
        /// Wheel notches counted while the view is at its bottom or top edge; OnPageMouseWheel uses
        /// them to decide when to turn the page and resets each one after a successful move.
        /// </summary>
        private int pagesScrolledDown;
        private int pagesScrolledUp;
        private int renderGeneration;

        private String pdfPath = null;
        private ImageRotation rotation;
        private int pageCount = 0;
        private PageMetrics[] pageInfos = null;
        private ViewType viewType;
        private Padding pageMargin = new Padding(24);
        private float renderDpi;
        private Int32 currentPage = 0;
        private ZoomType zoomMode;
        private List<PdfSignatureInfo> signatures = new List<PdfSignatureInfo>();
        private bool allowOnlineChecking = false;
        private bool allowOcspChecking = false;
        private string[] additionalCrls = null;
        private System.Security.Cryptography.X509Certificates.X509Certificate2[] additionalCerts = null;

        /// <summary>
        /// Bitmap used for the signature-placement cursor; when null, SetSignatureCursor falls back
        /// to the stock hand cursor.
        /// </summary>
        private System.Drawing.Image signatureImage = null;
        private int signatureImageWidth;
        private int signatureImageHeight;
        /// <summary>
        /// Cursors whose icon handles this control created through GetHicon, so only these are
        /// passed to DestroyIcon; stock cursors never enter the set.
        /// </summary>
        private HashSet<Cursor> ownedCursors = new HashSet<Cursor>();

        /// <summary>
        /// Frees an HICON handle; a Cursor built from an IntPtr does not free the handle it was
        /// given, so AssignCursor and Close call this.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private IContainer components;
        private Panel headerPanel;
        private Button zoomInButton;
        private Button zoomOutButton;
        private TextBox pageNumberBox;
        private Label filenameLabel;
        private Label pageLabel;
        private Label statusLabel;
        private Button signButton;
        private Button previousPageButton;
        private Button nextPageButton;
        private Button fitWidthButton;
        private Label zoomLabel;
        private Panel toolPanel;
        private Button addSignButton;
        private Label signatureLabel;
        private ImageList iconImageList;
        private Button addSignatureButton;
        private Button addDateButton;
        private Button verifyButton;
        private Button addDateButton2;
        private Button addNumberButton;
        private Panel contentPanel;
        private SplitContainer splitContainer;
        private Panel pagesPanel;
        private Label emptyLabel;
        private Panel treePanel;
        private Label treeLabel;
        private Button closeButton;
        private TreeView outlineTree;

        public PdfViewerSigner()
        {
            // These defaults are read from EmbeddedNumbers before InitializeComponent, so
            // designer-created controls never see unset zoom or signature-size values.
            this.previousPage = EmbeddedNumbers.ReadInt32(8703);
            this.zoomStep = EmbeddedNumbers.ReadSingle(8707);
            this.minZoom = EmbeddedNumbers.ReadSingle(8711);
            this.maxZoom = EmbeddedNumbers.ReadSingle(8715);
            this.signatureImageWidth = EmbeddedNumbers.ReadInt32(8735);
            this.signatureImageHeight = EmbeddedNumbers.ReadInt32(8739);

            InitializeComponent();
            // The initial enabled state of the toolbar controls comes from a stored flag rather
            // than from whether a document is loaded.
            SetControlsEnabled(EmbeddedNumbers.ReadInt32(8743) != 0);

            this.BackColor = SystemColors.Control;
            this.splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(8747) != 0;
            // The wheel handler sits on Panel2, the side that hosts the page view, so wheel input
            // over the outline tree does not turn pages.
            this.splitContainer.Panel2.MouseWheel += new MouseEventHandler(OnPageMouseWheel);
        }

        #region Events

        /// <summary>
        /// Backing delegates for the explicit event accessors; code raises them through these
        /// fields and checks for null first because they are null until a handler subscribes.
        /// </summary>
        private EventHandler fileLoaded;
        private EventHandler fileClosed;
        private EventHandler zoomTypeChanged;
        private AddSignatureEventHandler numberAdded;
        private AddSignatureEventHandler dateAdded;
        private AddSignatureEventHandler signatureAdded;
        private SignatureVerifiedEventHandler signatureVerified;

        public event EventHandler FileLoaded
        {
            add { this.fileLoaded += value; }
            remove { this.fileLoaded -= value; }
        }

        public event EventHandler FileClosed
        {
            add { this.fileClosed += value; }
            remove { this.fileClosed -= value; }
        }

        public event EventHandler ZoomTypeChanged
        {
            add { this.zoomTypeChanged += value; }
            remove { this.zoomTypeChanged -= value; }
        }

        public event AddSignatureEventHandler NumberAdded
        {
            add { this.numberAdded += value; }
            remove { this.numberAdded -= value; }
        }

        public event AddSignatureEventHandler DateAdded
        {
            add { this.dateAdded += value; }
            remove { this.dateAdded -= value; }
        }

        public event AddSignatureEventHandler SignatureAdded
        {
            add { this.signatureAdded += value; }
            remove { this.signatureAdded -= value; }
        }

        public event SignatureVerifiedEventHandler SignatureVerified
        {
            add { this.signatureVerified += value; }
            remove { this.signatureVerified -= value; }
        }

        #endregion

        #region Properties

        public string CurrentFilename
        {
            get { return pdfPath; }
            private set { pdfPath = value; }
        }

        public ImageRotation Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }

        public int TotalPages
        {
            get { return this.pageCount; }
            private set { this.pageCount = value; }
        }

        internal PageMetrics[] PageInfos => pageInfos;

        public ViewType ViewType
        {
            get { return this.viewType; }
        }

        public System.Windows.Forms.Padding PageMargin
        {
            get { return this.pageMargin; }
            set { this.pageMargin = value; }
        }

        public int HorizontalMargin
        {
            get { return this.PageMargin.Right; }
        }

        public int CurrentPageIndex
        {
            get { return this.currentPage; }
        }

        public ZoomType ZoomType
        {
            get { return this.zoomMode; }
            // Raises ZoomTypeChanged only when the value really changes, so setting the same mode
            // twice fires nothing; Close writes zoomMode directly and so raises no event.
            private set
            {
                if (this.zoomMode != value)
                {
                    this.zoomMode = value;
                    if (this.zoomTypeChanged != null) this.zoomTypeChanged(this, EventArgs.Empty);
                }
            }
        }

        public float CurrentZoom
        {
            // With no rendered document there is no zoom in Settings, so a stored fallback value
            // is returned instead.
            get { return (this.renderedDocument != null) ? this.renderedDocument.Settings.Zoom : EmbeddedNumbers.ReadSingle(6515); }
        }

        public float ZoomStep
        {
            get { return this.zoomStep; }
            set { this.zoomStep = value; }
        }

        public float MinZoomFactor
        {
            get { return this.minZoom; }
            set { this.minZoom = value; }
        }

        public float MaxZoomFactor
        {
            get { return this.maxZoom; }
            set { this.maxZoom = value; }
        }

        public bool AllowedOnlineChecking
        {
            get { return this.allowOnlineChecking; }
            set { this.allowOnlineChecking = value; }
        }

        public bool AllowedOCSPeChecking
        {
            get { return this.allowOcspChecking; }
            set { this.allowOcspChecking = value; }
        }

        /// <summary>
        /// The setter keeps the array reference it is given, so later changes the caller makes to
        /// that array are seen here as well; AdditionalCerts works the same way.
        /// </summary>
        public string[] AdditionalCRLs
        {
            get { return this.additionalCrls; }
            set { this.additionalCrls = value; }
        }

        public X509Certificate2[] AdditionalCerts
        {
            get { return this.additionalCerts; }
            set { this.additionalCerts = value; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Scales the bitmap to the target size, makes its transparent colour see-through and wraps
        /// the new HICON in a Cursor; the scaled copy is disposed, but the icon handle lives on
        /// until DestroyIcon is called.
        /// </summary>
        public static Cursor CreateCursor(Bitmap bmp, Size sz)
        {
            using (Bitmap scaled = new Bitmap(bmp, sz))
            {
                scaled.MakeTransparent();
                return new Cursor(scaled.GetHicon());
            }
        }

        /// <summary>
        /// Installs the new cursor, records it as owned, then destroys the old icon only if this
        /// control created it; the old != curs check keeps a cursor set twice from destroying its
        /// own live handle.
        /// </summary>
        private void AssignCursor(PictureBox pbox, Cursor curs)
        {
            Cursor old = pbox.Cursor;
            pbox.Cursor = curs;
            ownedCursors.Add(curs);
            if (old != null && old != curs && ownedCursors.Remove(old))
                DestroyIcon(old.Handle);
        }

        /// <summary>
        /// Cursor size is the signature size times the zoom, truncated to whole pixels: width 100
        /// at zoom 1.25 gives 125, height 75 at zoom 1.3 gives 97.
        /// </summary>
        private void SetSignatureCursor(PictureBox pbox, float zoom)
        {
            if (signatureImage == null)
            {
                // Assigning the stock cursor directly skips AssignCursor, so any owned cursor it
                // replaces stays in ownedCursors until Close releases it.
                pbox.Cursor = Cursors.Hand;
                return;
            }

            // The copy is made only to feed CreateCursor and is disposed at once; signatureImage
            // itself stays owned by the caller.
            Bitmap bmp = new Bitmap(signatureImage);
            Cursor curs = CreateCursor(bmp, new Size((int)((float)signatureImageWidth * zoom), (int)((float)signatureImageHeight * zoom)));
            bmp.Dispose();

            AssignCursor(pbox, curs);
        }

        private void SetAddTextCursor(PictureBox pbox, float zoom)
        {
            Bitmap bmp = new Bitmap(Resources.icon_add_text_pointer_3);
            // Like SetSignatureCursor, but the base size of the add-text pointer is read from
            // stored values rather than fields.
            Cursor curs = CreateCursor(bmp, new Size((int)(EmbeddedNumbers.ReadSingle(6519) * zoom), (int)(EmbeddedNumbers.ReadSingle(6523) * zoom)));
            bmp.Dispose();

            AssignCursor(pbox, curs);
        }

        /// <summary>
        /// Only stores the image and size; the cursor is rebuilt the next time SetSignatureCursor
        /// runs, at that moment's zoom.
        /// </summary>
        public void SetSignatureImage(Image sigImg, int width, int height)
        {
            this.signatureImage = sigImg;
            this.signatureImageWidth = width;
            this.signatureImageHeight = height;
        }

        private void OnPageMouseWheel(object sender, MouseEventArgs e)
        {
            // Pending messages are pumped first, so the scroll position read below reflects any
            // scrolling the wheel has already done.
            Application.DoEvents();

            // Nếu không doing scroll thì return
            if (e.Delta == 0)
                return;

            // Nếu không có file PDF nào đang mở thì return
            if (!hasDocument)
                return;

            // Both flags start from stored defaults and are changed only in the branches below
            // when the view sits at a scroll edge.
            bool next = EmbeddedNumbers.ReadInt32(6527) != 0, prev = EmbeddedNumbers.ReadInt32(6531) != 0;

            if (this.splitContainer.Panel2.VerticalScroll.Visible)
            {
                //cuộn thẳng đứng có thanh cuộn
                if (this.splitContainer.Panel2.VerticalScroll.Value >= Math.Abs(this.splitContainer.Panel2.VerticalScroll.Maximum - this.splitContainer.Panel2.VerticalScroll.LargeChange))
                {
                    // Notches are counted only at the edge, so the page turns after the wheel
                    // keeps pushing past the bottom, not on the first notch that reaches it.
                    this.pagesScrolledDown += EmbeddedNumbers.ReadInt32(6535);
                    next = e.Delta >= EmbeddedNumbers.ReadInt32(6539)
                        ? EmbeddedNumbers.ReadInt32(6551) != 0
                        : ((this.pagesScrolledDown < EmbeddedNumbers.ReadInt32(6543)) ? 1 : 0) == EmbeddedNumbers.ReadInt32(6547);
                }
                else if (this.splitContainer.Panel2.VerticalScroll.Value <= EmbeddedNumbers.ReadInt32(6555))
                {
                    this.pagesScrolledUp += EmbeddedNumbers.ReadInt32(6559);
                    prev = e.Delta <= EmbeddedNumbers.ReadInt32(6563)
                        ? EmbeddedNumbers.ReadInt32(6575) != 0
                        : ((this.pagesScrolledUp < EmbeddedNumbers.ReadInt32(6567)) ? 1 : 0) == EmbeddedNumbers.ReadInt32(6571);
                }
            }
            else
            {
                // With no scrollbar the whole page is visible, so both counters advance and both
                // directions are checked on every notch; the sign of Delta chooses between them.
                this.pagesScrolledDown += EmbeddedNumbers.ReadInt32(6579);
                this.pagesScrolledUp += EmbeddedNumbers.ReadInt32(6583);
                next = e.Delta >= EmbeddedNumbers.ReadInt32(6587)
                    ? EmbeddedNumbers.ReadInt32(6599) != 0
                    : ((this.pagesScrolledDown < EmbeddedNumbers.ReadInt32(6591)) ? 1 : 0) == EmbeddedNumbers.ReadInt32(6595);
                prev = e.Delta <= EmbeddedNumbers.ReadInt32(6603)
                    ? EmbeddedNumbers.ReadInt32(6615) != 0
                    : ((this.pagesScrolledUp < EmbeddedNumbers.ReadInt32(6607)) ? 1 : 0) == EmbeddedNumbers.ReadInt32(6611);
            }

            if (next)
            {
                // Any failure while moving is swallowed, and the counter is then not reset, so the
                // next notch tries again.
                try
                {
                    GotoNextPage();
                    this.pagesScrolledDown = EmbeddedNumbers.ReadInt32(6619);
                }
                catch { }
            }

            if (prev)
            {
                try
                {
                    GotoPreviousPage();
                    this.pagesScrolledUp = EmbeddedNumbers.ReadInt32(6623);
                }
                catch { }
            }
        }

        #endregion
        #region File Methods
        /// <summary>
        /// Puts the control back into its no-document state; calling it with nothing open is
        /// harmless because every step only resets fields and controls.
        /// </summary>
        public void Close()
        {
            // Xóa các thuộc tính
            this.pdfPath = string.Empty;
            // pdfPath becomes an empty string rather than null, so CurrentFilename returns empty
            // after Close but null before any file was opened.
            this.currentPage = 0;
            this.renderedDocument = null;
            this.pageCount = 0;
            this.previousPage = EmbeddedNumbers.ReadInt32(6635);
            this.pageInfos = null;
            this.zoomMode = ZoomType.FitPage;
            this.hasDocument = false;
            this.pageNumberBox.Text = EmbeddedStrings.ReadString(3620);
            this.filenameLabel.Text = EmbeddedStrings.ReadString(3623);

            this.splitContainer.Panel1Collapsed = true;
            // The controls are copied out before Clear so they can still be disposed after being
            // detached from Panel2.
            Control[] removed = new Control[this.splitContainer.Panel2.Controls.Count];
            this.splitContainer.Panel2.Controls.CopyTo(removed, 0);
            this.splitContainer.Panel2.Controls.Clear();
            foreach (Control c in removed)
            {
                // emptyLabel and pagesPanel are designer fields reused for the next document, so
                // they are detached but not disposed; all other page controls are disposed.
                if (c != this.emptyLabel && c != this.pagesPanel)
                    c.Dispose();
            }
            // Releases every icon handle this control created; the set is then cleared so these
            // handles are never destroyed twice.
            foreach (Cursor c in this.ownedCursors)
                DestroyIcon(c.Handle);
            this.ownedCursors.Clear();
            this.splitContainer.Panel2.AutoScroll = true;
            SetControlsEnabled(EmbeddedNumbers.ReadInt32(6655) != 0);

            // Phát ra sự kiện File Closed
            if (this.fileClosed != null)
                this.fileClosed(this, EventArgs.Empty);

            // Forces a collection right away so memory held by the disposed page controls and
            // dropped render data is reclaimed at once rather than at the next natural collection.
            GC.Collect();
        }
        #endregion
    }
}
