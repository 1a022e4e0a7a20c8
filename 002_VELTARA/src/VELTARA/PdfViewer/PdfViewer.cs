/*
 * Implements a document viewer control that stores page layout, zoom limits and signature-checking
 * options, and turns mouse-wheel input at the ends of the scroll range into page changes. The
 * constructor sets zoom and margin defaults, builds the designer controls, then disables the
 * viewer and collapses the split container's first pane. When a signature image is set, the
 * picture box cursor becomes that image scaled to the current zoom, and the control owns and frees
 * the native icon behind that cursor. Wheel events are handled on the split container's second
 * pane, which needs two notches at a scroll edge before it calls the page-navigation methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using VELTARACrypto;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewer : System.Windows.Forms.UserControl
    {
        #region Events
        public event EventHandler FileLoaded;
        public event EventHandler FileClosed;
        public event EventHandler ZoomTypeChanged;
        public event AddSignatureEventHandler NumberAdded;
        public event AddSignatureEventHandler DateAdded;
        public event AddSignatureEventHandler CommentAdded;
        public event AddSignatureEventHandler SignatureAdded;
        public event SignatureVerifiedEventHandler SignatureVerified;

        
        #endregion


        #region Constructors
        public PdfViewer()
        {
            this.previousPage = 96;
            // Zoom values are factors, not percentages: each step is 0.05, and the range runs from
            // 0.11 to 6.0.
            this.zoomStep = 5/100f;
            this.minZoomFactor = 11/100f;
            this.maxZoomFactor = 600/100f;
            this.selectionBounds = Rectangle.Empty;

            // Padding takes left, top, right, bottom, so pages get a 21-pixel top and a 24-pixel
            // right margin; HorizontalMargin reports that right value.
            this.pageMargin = new Padding(0, 21, 24, 0);
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // This must run after InitializeComponent because it works on the controls that the
            // designer code creates.
            SetViewerEnabled(false);
            this.BackColor = SystemColors.Control; 
            splitContainer.Panel1Collapsed = true;

            // The wheel is hooked on Panel2, the page area, so the wheel turns pages only while
            // the pointer or focus is on that pane.
            this.splitContainer.Panel2.MouseWheel += new MouseEventHandler(HandleMouseWheel);
        }
        #endregion

        #region PrivateVariables
        private Paging.ThumbnailBuilder renderer;
        private bool isDocumentOpen;
        private bool canGoBack;
        private bool canGoForward;
        private int previousPage;
        private float zoomStep;
        private float minZoomFactor;
        private float maxZoomFactor;
        private int lastPanelWidth;
        private const int PageSpacing = 7;
        /// <summary>
        /// This counter and the next count wheel notches received at a scroll edge; a page turn
        /// needs two, and only a page turn that succeeds resets them.
        /// </summary>
        private int nextPageWheelCount;
        private int previousPageWheelCount;
        private int renderGeneration;
        private int lastPageIndex;

        private Rectangle selectionBounds;
        private string currentFileName;
        private ImageRotation pageRotation;
        private int pageCount;
        private Paging.PageMetrics[] pages;
        private ViewType viewType;
        private Padding pageMargin;
        private float pageSpacing;
        private int currentPage;
        private ZoomType savedZoomType;
        private List<VELTARACrypto.PdfSignatureInfo> signatures = new List<PdfSignatureInfo>();
        private bool allowOnlineChecking;
        private bool allowOcspChecking;
        private string[] additionalCrls;
        private X509Certificate2[] additionalCertificates;
        private Image signatureImage;
        private int signatureWidth = 205;
        private int signatureHeight = 103;
        /// <summary>
        /// Tracks the one cursor this control built from a native icon, so only that cursor is ever
        /// destroyed.
        /// </summary>
        private Cursor zoomCursor;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel toolbarPanel;
        private System.Windows.Forms.Button nextButton;
        private System.Windows.Forms.Button previousButton;
        private System.Windows.Forms.TextBox pageNumberBox;
        private System.Windows.Forms.Label pageCountLabel;
        private System.Windows.Forms.Label pageLabel;
        private System.Windows.Forms.Label zoomLabel;
        private System.Windows.Forms.Button zoomInButton;
        private System.Windows.Forms.Button zoomOutButton;
        private System.Windows.Forms.Button zoomWidthButton;
        private System.Windows.Forms.Button zoomHeightButton;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Panel sidebarPanel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Button signButton;
        private System.Windows.Forms.Label noFileLabel;
        private System.Windows.Forms.Panel pageHostPanel;
        private System.Windows.Forms.ImageList thumbnailImages;
        private System.Windows.Forms.Button rotateButton;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Panel scrollPanel;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.TreeView signatureTree;
        private System.Windows.Forms.Button verifyButton;
        private System.Windows.Forms.Button lastPageButton;
        private System.Windows.Forms.Button commentButton;
        #endregion
        #region CreateCursor
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr handle);

        // Create a View Cursor
        static public Cursor CreateCursor(Bitmap bmp, Size sz)
        {
            // The parameter is reassigned to a scaled copy, so the caller's bitmap is neither
            // changed nor disposed; sz must be positive or the Bitmap constructor throws.
            bmp = new Bitmap(bmp, sz);
            bmp.MakeTransparent();         // Make the background color transparent.
            // GetHicon allocates a native icon that the Cursor wraps; it stays alive after the
            // bitmap is disposed and is freed later through DestroyIcon in ReleaseZoomCursor.
            Cursor cursor = new Cursor(bmp.GetHicon());
            bmp.Dispose();
            return cursor;
        }
        #endregion

        /// <summary>
        /// Shows the signature image at the size it will take on the page at this zoom, or a hand
        /// cursor when no image is set. For example, 205x103 at zoom 1.5 gives 307x154, because the
        /// products are truncated by the int cast.
        /// </summary>
        private void SetCursorForZoom(PictureBox pictureBox, float zoom)
        {
            // The old cursor is captured first and released only after the new one is assigned, so
            // the picture box never points at a destroyed cursor.
            Cursor previous = pictureBox.Cursor;
            if (this.signatureImage == null)
            {
                pictureBox.Cursor = Cursors.Hand;
                ReleaseZoomCursor(previous);
                return;
            }
            Cursor cursor;
            // Works on a copy, so resizing and making the background transparent never touch the
            // stored signature image.
            using (Bitmap source = new Bitmap(this.signatureImage))
            {
                cursor = CreateCursor(source, new Size((int)(this.signatureWidth * zoom), (int)(this.signatureHeight * zoom)));
            }
            pictureBox.Cursor = cursor;
            ReleaseZoomCursor(previous);
            this.zoomCursor = cursor;
        }

        private void ReleaseZoomCursor(Cursor previous)
        {
            // Cursor.Hand and any cursor set by other code fail this identity check, so shared
            // stock cursors are never destroyed.
            if (previous != null && previous == this.zoomCursor)
            {
                this.zoomCursor = null;
                // The icon handle from GetHicon has to be freed explicitly; disposing the Cursor
                // alone is not relied on here.
                DestroyIcon(previous.Handle);
                previous.Dispose();
            }
        }

        #region Properties

        public string CurrentFilename
        {
            get
            {
                return this.currentFileName;
            }
            private set
            {
                this.currentFileName = value;
            }
        }

        public ImageRotation Rotation
        {
            get
            {
                return this.pageRotation;
            }
            set
            {
                this.pageRotation = value;
            }
        }

        public int TotalPages
        {
            get
            {
                return this.pageCount;
            }
            private set
            {
                this.pageCount = value;
            }
        }

        internal Paging.PageMetrics[] Pages
        {
            get
            {
                return this.pages;
            }
        }

        public ViewType ViewType
        {
            get
            {
                return this.viewType;
            }
        }

        public Padding PageMargin
        {
            get
            {
                return this.pageMargin;
            }
            set
            {
                this.pageMargin = value;
            }
        }

        public int HorizontalMargin
        {
            get
            {
                return this.PageMargin.Right;
            }
        }  

        public int CurrentPageIndex
        {
            get
            {
                return this.currentPage;
            }
        }

        public ZoomType ZoomType
        {
            get
            {
                return this.savedZoomType;
            }
            // The event fires only when the value actually changes, so setting the same zoom type
            // again raises nothing.
            private set
            {
                if (this.savedZoomType != value)
                {
                    this.savedZoomType = value;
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
                // Before a renderer exists, a neutral factor of 1 is reported.
                if (renderer != null)
                    return this.renderer.Settings.ZoomFactor;
                else
                    return 1f;
            }
        }

        public float ZoomStep
        {
            get
            {
                return this.zoomStep;
            }
            set
            {
                this.zoomStep = value;
            }
        }

        public float MinZoomFactor
        {
            get
            {
                return this.minZoomFactor;
            }
            set
            {
                this.minZoomFactor = value;
            }
        }

        public float MaxZoomFactor
        {
            get
            {
                return this.maxZoomFactor;
            }
            set
            {
                this.maxZoomFactor = value;
            }
        }

        public bool AllowedOnlineChecking
        {
            get { return this.allowOnlineChecking; }
            set { this.allowOnlineChecking = value; }
        }

        public bool AllowedOCSPChecking
        {
            get { return this.allowOcspChecking; }
            set { this.allowOcspChecking = value; }
        }

        public string[] AdditionalCRLs
        {
            get { return this.additionalCrls; }
            set { this.additionalCrls = value; }
        }

        public X509Certificate2[] AdditionalCerts
        {
            get { return this.additionalCertificates; }
            set { this.additionalCertificates = value; }
        }

        // Set the signautre
        public void SetSignatureImage(Image sigImg,int width,int height)
        {
            this.signatureImage = sigImg;
            this.signatureWidth =width;
            this.signatureHeight = height;
        }
        #endregion

        private void HandleMouseWheel(object sender, MouseEventArgs e)
        {
            // Processes queued window messages before the scroll values below are read.
            Application.DoEvents();
            if (e.Delta == 0)
                return;
            if (!this.isDocumentOpen)
                return;     
            bool blnNextPage = false;
            bool blnPreviousPage = false;
            

            if (this.splitContainer.Panel2.VerticalScroll.Visible == true)
            {
  
                // True when the scrollbar is at or past its bottom end, meaning the value is
                // within one LargeChange of Maximum. The counter goes up here on any notch
                // direction, so an upward notch at the bottom also counts.
                if (this.splitContainer.Panel2.VerticalScroll.Value >= Math.Abs(this.splitContainer.Panel2.VerticalScroll.Maximum - this.splitContainer.Panel2.VerticalScroll.LargeChange))
                {

                    nextPageWheelCount += 1;
                    // A negative Delta scrolls down; the expression is true only for a downward
                    // notch once the counter has reached 2.
                    blnNextPage = e.Delta >= 0 ? false : (nextPageWheelCount < 2) == false;
                }
                else if (this.splitContainer.Panel2.VerticalScroll.Value <= 0)

                {

                    previousPageWheelCount += 1;
                    // Mirrors the bottom-edge case: at the top, an upward notch (positive Delta)
                    // turns back once two notches have been counted.
                    blnPreviousPage = e.Delta <= 0 ? false : (previousPageWheelCount < 2) == false;
                }
            }
            else
            {
                // With no vertical scrollbar the whole page is visible, so both edges apply at
                // once. Trace: down, down gives counters 1/1 then 2/2, so the page turns forward
                // and the next counter resets. The previous counter stays at 2, so a single upward
                // notch then turns straight back.
                nextPageWheelCount += 1;
                previousPageWheelCount += 1;
                blnNextPage = e.Delta >= 0 ? false : (nextPageWheelCount < 2) == false;
                blnPreviousPage = e.Delta <= 0 ? false : (previousPageWheelCount < 2) == false;
            }

            if (blnNextPage)
            {
                // Navigation errors are swallowed, and the counter keeps its value, so the next
                // qualifying notch tries again immediately.
                try
                {
                    this.GotoNextPage();
                    nextPageWheelCount = 0;
                }
                catch
                {
                }
            }
            if (blnPreviousPage)
            {
                try
                {
                    this.GotoPreviousPage();
                    previousPageWheelCount = 0;
                }
                catch
                {
                }
            }
        }

    }

}
