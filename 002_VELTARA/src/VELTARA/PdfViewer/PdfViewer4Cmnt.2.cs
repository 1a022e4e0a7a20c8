/*
 * Displays a PDF one page at a time inside a WinForms user control, lets the user drag a rectangle
 * to request an additional signature, and shows a tree of signature-verification results. OpenFile
 * resets state, reads page sizes and signature field positions, and builds a PageRowProvider that
 * holds the zoom. It then recreates Panel2's picture box and one hidden label per signature field
 * before DisplayPdfPage renders the current page. Navigation, zoom, rotation and resize all work
 * through shared fields such as currentPage, previousPage, pageProvider and rotation, and end in
 * DisplayPdfPage, which re-renders only when previousPage differs from currentPage. Picture-box
 * mouse handlers convert a dragged rectangle from image pixels to PDF units and raise
 * SignatureAdded, while VerifyEventHelper fills treeView1 from PdfSignatureVerifier results and
 * raises SignatureVerified with a summary level.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using System.Security.Cryptography.X509Certificates;
using App.ErrorLogging;
using VELTARA.Pki;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// UserControl PdfViewer service for comment additional signature.
    /// </summary>
    public class PdfViewer4Cmnt : UserControl
    {
        #region Public Event
        /// <summary>
        /// Register the event when a file has loaded.
        /// </summary>
        public event EventHandler FileLoaded;

        /// <summary>
        /// Register the event when a file has closed.
        /// </summary>
        public event EventHandler FileClosed;

        /// <summary>
        /// Register the event when a zoom-type is changed.
        /// </summary>
        public event EventHandler ZoomTypeChanged;

        /// <summary>
        /// Register the event when a Add signature button orderded by user.
        /// </summary>
        public event AddSignatureEventHandler SignatureAdded;

        /// <summary>
        /// Register the event when a Verify signature button orderded by user.
        /// </summary>
        public event SignatureVerifiedEventHandler SignatureVerified;
        #endregion

        #region Private Member
        /// <summary>
        /// The additional signature selection rectangle.
        /// </summary>
        private Rectangle rectPosition = Rectangle.Empty;

        /// <summary>
        /// Previous page for uyse's function (Goto, Next, Prev).
        /// </summary>
        private int previousPage = -1;

        /// <summary>
        /// Allow or not additional signature selection.
        /// </summary>
        private bool canSelectSignature = false;

        /// <summary>
        /// whether the pdf file has been loaded or not.
        /// </summary>
        private bool opened = false;

        /// <summary>
        /// Current panel2 width.
        /// </summary>
        private int P2Width = 0;

        /// <summary>
        /// Number of times the view is scrolled.
        /// When the view can't scrolled further, and this number is greater than MAX_TIMES, and trigger the Next/Previous actions.
        /// </summary>
        private int timesUp = 0;
        /// <summary>
        /// Number of wheel events counted at a scroll limit, or with no scroll bar, before the
        /// wheel turns the page; with 7, six notches past the bottom do nothing and the seventh
        /// calls GotoNextPage.
        /// </summary>
        private const int MAX_TIMES = 7;
        /// <summary>
        /// Counts wheel events seen while Panel2 sits at its bottom limit; it is cleared only after
        /// GotoNextPage returns without throwing, and timesUp works the same way for the top edge
        /// and GotoPreviousPage.
        /// </summary>
        private int timesDown = 0;

        /// <summary>
        /// Mouse position when dragging.
        /// </summary>
        private int mouseX;
        /// <summary>
        /// Together with mouseX, the picture-box pixel where the selection drag started; recorded
        /// by picImage_MouseDown only while canSelectSignature is set, and read by picImage_MouseUp
        /// to size and place the rectangle in PDF units.
        /// </summary>
        private int mouseY;

        /// <summary>
        /// Full-qualified file name and folder path.
        /// </summary>
        private string currentFile;

        /// <summary>
        /// Rotation rotation.
        /// </summary>
        private ImageRotation rotation;

        /// <summary>
        /// Total pages of the current file.
        /// </summary>
        private int totalPages = 0;

        /// <summary>
        /// The signatures found in the document.
        /// </summary>
        private List<PageSnapshot> signatures = new List<PageSnapshot>();

        /// <summary>
        /// Get settings information from caller form.
        /// </summary>
        private bool allowOnlineChecking = false;
        /// <summary>
        /// CRL locations handed to PdfSignatureVerifier in VerifyEventHelper and to frmVerifier in
        /// DisplaySigDetails; the field is read at each use, so a new value applies from the next
        /// verification on.
        /// </summary>
        private string[] cRLsPath = null;
        /// <summary>
        /// Extra certificates passed only to frmVerifier through its AdditionalCerts property; the
        /// verifier that builds the tree in VerifyEventHelper is not given them.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509Certificate2[] certsPath = null;

        /// <summary>
        /// Page view-type.
        /// </summary>
        private ViewType view;

        /// <summary>
        /// Panel2 Margin.
        /// </summary>
        private Padding margin = new Padding(0, 2, 4, 2);

        /// <summary>
        /// Page index start from 1.
        /// </summary>
        private int currentPage = 0;

        /// <summary>
        /// Number of vertical spaces between the pages.
        /// </summary>
        private float cellHeight;

        /// <summary>
        /// Additional information about the pdf pages.
        /// </summary>
        private PageMetrics[] pdfPages;

        /// <summary>
        /// Page provider holding the viewer's current zoom factor.
        /// </summary>
        private PageRowProvider pageProvider;

        /// <summary>
        /// Viewer's zoom type.
        /// </summary>
        private ZoomType zoomType = ZoomType.Fixed;

        /// <summary>
        /// Factor step for zooming out and zooming in
        /// </summary>
        private float step = 0.25F;

        /// <summary>
        /// Minimum zoom factor
        /// </summary>
        private float minZoomFactor = 0.15F;

        /// <summary>
        /// Maximum zoom factor
        /// </summary>
        private float maxZoomFactor = 6F;
        #endregion

        #region Designer Members
        /// <summary>
        /// Container that owns designer components such as imageList1; it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Button btnGotoNextPage;
        private Button btnGotoPreviousPage;
        /// <summary>
        /// Page number box: DisplayPageAndTotal and the Goto methods write into it, and
        /// cmbPage_KeyPress and cmbPage_Leave read it back to choose the page to show.
        /// </summary>
        private TextBox cmbPage;
        private Label lbTotalPage;
        private Label label2;
        private Label label1;
        private Button btnZoomIn;
        private Button btnZoomOut;
        private Button btnFitWidth;
        private Button btnFitHeight;
        private Label label3;
        private Panel panel2;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Starts rectangle selection for an additional signature; it is disabled while selection
        /// is active, re-enabled by picImage_MouseUp and DisplayPdfPage, and hidden when OpenFile
        /// runs with verify set.
        /// </summary>
        private Button btnSign;
        private Label label4;
        private Panel panel3;
        private ImageList imageList1;
        private Button btnRotate;
        private Label lblNote;
        private Panel panel4;
        private Label lblTitle;
        private Button btnHide;
        /// <summary>
        /// Verification results: one top-level node per signature, whose child nodes carry in Tag
        /// either a CertInfo or a page number that treeView1_NodeMouseDoubleClick acts on.
        /// </summary>
        private TreeView treeView1;
        private Button btnVerify;
        private Button btnGotoLastPage;
        #endregion

        #region Public Properties

        #region Caller's information
        /// <summary>
        /// Get or set the online timestamping accessing allowed or not.
        /// </summary>
        public bool AllowedOnlineChecking
        {
            // Read by VerifyEventHelper and DisplaySigDetails at each call; setting it does not
            // re-run a verification that is already shown.
            get { return allowOnlineChecking; }
            set { allowOnlineChecking = value; }
        }

        /// <summary>
        /// Get or set the CRL urls.
        /// </summary>
        public string[] AdditionalCRLs
        {
            get { return cRLsPath; }
            set { cRLsPath = value; }
        }

        /// <summary>
        /// Get or set the additional certificates.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509Certificate2[] AdditionalCerts
        {
            get { return certsPath; }
            set { certsPath = value; }
        }
        #endregion

        /// <summary>
        /// Get the full-filename.
        /// </summary>
        public string CurrentFilename
        {
            // Set by OpenFile before loading and emptied by Close and InternalReset; rendering,
            // signature lookup, rotation and verification all open the file again from this path.
            get { return currentFile; }
            private set { currentFile = value; }
        }

        /// <summary>
        /// Get or set the rotation info for all pages.
        /// </summary>
        public ImageRotation Rotation
        {
            // Assigning this alone changes nothing on screen; Rotate and btnRotate_Click assign it
            // and then rebuild page sizes, signatures and the rendered page. LoadPages reads it
            // too, so a value set before OpenFile applies to the first render.
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// Get the total pages in the current file.
        /// </summary>
        public int TotalPages
        {
            // Filled from the length of the page-size array in LoadPages and Rotate;
            // DisplayPageOption and every navigation handler keep currentPage within 1 to this
            // value.
            get { return totalPages; }
            private set { totalPages = value; }
        }

        /// <summary>
        /// Get all pages' informations.
        /// </summary>
        internal PageMetrics[] Pages { get { return pdfPages; } }

        /// <summary>
        /// Read by GenerateViewer, GetPagesPerRow and the PageRowProvider options; nothing in this
        /// class assigns the backing field.
        /// </summary>
        public ViewType ViewType { get { return view; } }

        /// <summary>
        /// Top plus Bottom becomes the vertical margin of every PageMetrics built by
        /// GenerateViewer, so a new value takes effect only on the next OpenFile or Rotate.
        /// </summary>
        public Padding PageMargin { get { return margin; } set { margin = value; } }
        /// <summary>
        /// Right padding of PageMargin, 4 pixels with the default Padding(0, 2, 4, 2).
        /// </summary>
        public int HorizontalMargin { get { return PageMargin.Right; } }

        /// <summary>
        /// Current page position. First page is 1.
        /// </summary>
        public int CurrentPageIndex { get { return currentPage; } }

        #region Zoom Properties
        /// <summary>
        /// Get the current zoom-type.
        /// </summary>
        public ZoomType ZoomType
        {
            get { return zoomType; }
            private set
            {
                // The change check means ZoomTypeChanged fires only on a real transition; calling
                // ZoomToWidth twice in a row raises it once.
                if (zoomType != value)
                {
                    zoomType = value;
                    // Code that writes the zoomType field directly, as Close, InternalReset,
                    // VerifyEventHelper and btnHide_Click do, does not pass through here and
                    // raises no event.
                    if (ZoomTypeChanged != null)
                        ZoomTypeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Get the current zoom factor, 1 when no file is loaded.
        /// </summary>
        public float CurrentZoom
        {
            get
            {
                // pageProvider is null before OpenFile and after Close or InternalReset; otherwise
                // the zoom lives in its Options and is changed by Zoom, ZoomIn and ZoomOut.
                if (pageProvider != null)
                    return pageProvider.Options.Zoom;
                return 1F;
            }
        }

        /// <summary>
        /// Get or set the zoom step used to increase and decrease.
        /// </summary>
        public float ZoomStep
        {
            // Amount ZoomIn adds and ZoomOut subtracts, 0.25 by default; Zoom(float) and the fit
            // methods do not use it.
            get { return step; }
            set { step = value; }
        }

        /// <summary>
        /// Get or set the minimum zoom.
        /// </summary>
        public float MinZoomFactor
        {
            // Lower bound applied by ZoomOut only; Zoom(float), the fit methods and the resize
            // handler set whatever factor they compute.
            get { return minZoomFactor; }
            set { minZoomFactor = value; }
        }

        /// <summary>
        /// Get or Set the maximum zoom.
        /// </summary>
        public float MaxZoomFactor
        {
            // Upper bound applied by ZoomIn only; at 5.9 with step 0.25 the sum 6.15 is cut back
            // to 6.
            get { return maxZoomFactor; }
            set { maxZoomFactor = value; }
        }
        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Create a new instances of PdfViewer.
        /// </summary>
        public PdfViewer4Cmnt()
        {
            // InitializeComponent must run first because each later line touches designer-created
            // controls.
            InitializeComponent();
            // Toolbar controls stay disabled until OpenFile succeeds and calls
            // EnableButtons(true).
            EnableButtons(false);
            this.BackColor = SystemColors.Control;
            // The verification tree stays hidden until VerifyEventHelper expands Panel1;
            // btnHide_Click collapses it again.
            splitContainer1.Panel1Collapsed = true;
            splitContainer1.Panel2.MouseWheel += new MouseEventHandler(PdfViewer_MouseWheel); //For avoid run onto another control can't catch mouse wheel event.
        }
        #endregion

        #region Mouse Events
        /// <summary>
        /// Handle the MouseWheel event for control, and call by MouseWheel event for each control inside panel2.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">MouseEventArgs.</param>
        void PdfViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // Processes pending window messages before the scroll position and counters are read.
            Application.DoEvents();
            //Check event is fired by MouseWheel not by MouseHover.
            if (e.Delta == 0)
                return;

            //Check document file is loaded or not.
            if (!opened)
                return;

            // Both flags start false and only the direction matching the sign of Delta can become
            // true: goDown needs a negative Delta, goUp a positive one. The bottom test compares
            // Value with Maximum minus LargeChange, which is at or just below the largest value
            // WinForms lets the user scroll to; any wheel event at that edge increments timesDown,
            // whichever way it turns.
            bool goDown = false, goUp = false;

            //If vertical scroll bar is visible.
            if (splitContainer1.Panel2.VerticalScroll.Visible)
            {
                //If scroll is at bottom
                if (splitContainer1.Panel2.VerticalScroll.Value >= Math.Abs(splitContainer1.Panel2.VerticalScroll.Maximum - splitContainer1.Panel2.VerticalScroll.LargeChange))
                {
                    //increase the scroll trial
                    timesDown++;

                    //If scroll more than MAX_TIMES, do Next Page.
                    goDown = e.Delta < 0 ? (timesDown >= MAX_TIMES ? true : false) : false;
                }
                    //If scroll is at top
                else if (splitContainer1.Panel2.VerticalScroll.Value <= 0)
                {
                    //increase the scroll trial
                    timesUp++;

                    //If scroll more than MAX_TIMES, do Previous Page.
                    goUp = e.Delta > 0 ? (timesUp >= MAX_TIMES ? true : false) : false;
                }
            }
                //If vertical scroll bar is hidden
            else
            {
                //update the trial
                timesDown++;
                // With no vertical scroll bar the whole page fits, so both counters advance on
                // each wheel event; six notches in any direction followed by one downward notch
                // bring timesDown to 7 and go to the next page.
                timesUp++;

                goDown = e.Delta < 0 ? (timesDown >= MAX_TIMES ? true : false) : false;
                goUp = e.Delta > 0 ? (timesUp >= MAX_TIMES ? true : false) : false;
            }

            //If down then do NEXT
            if (goDown)
            {
                // A failed navigation is swallowed and leaves timesDown at its count, so the next
                // downward notch at the edge tries again.
                try
                {
                    GotoNextPage();
                    timesDown = 0;
                }
                catch { }
            }

            //If up then do PREVIOUS
            if (goUp)
            {
                // Same as the downward case: timesUp is cleared only when GotoPreviousPage returns
                // normally.
                try
                {
                    GotoPreviousPage();
                    timesUp = 0;
                }
                catch { }
            }
        }
        #endregion

        #region Viewer's Method
        /// <summary>
        /// Close the current document file.
        /// All controls inside panel2 will disposed here.
        /// </summary>
        public void Close()
        {
            // Clears the same fields as InternalReset, then also disposes Panel2's children and
            // raises FileClosed; it does not touch treeView1.
            currentFile = string.Empty;
            currentPage = 0;
            pageProvider = null;
            totalPages = 0;
            previousPage = -1;
            pdfPages = null;
            zoomType = ZoomType.Fixed;
            // With opened false, the Goto methods, the wheel handler and the resize handler return
            // without acting.
            opened = false;

            cmbPage.Text = "0";
            lbTotalPage.Text = "/ 0  ";

            splitContainer1.Panel1Collapsed = true;

            //Control must dispose after uses, otherwise will cause overuse memory or may cause the programme hanged.
            for (int i = splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
                splitContainer1.Panel2.Controls[i].Dispose();
            splitContainer1.Panel2.Controls.Clear();
            splitContainer1.Panel2.AutoScroll = true;

            EnableButtons(false);

            // FileClosed is raised after the controls are disposed and the buttons disabled, so
            // handlers see the empty state.
            if (FileClosed != null)
                FileClosed(this, EventArgs.Empty);

            GC.Collect();
        }

        /// <summary>
        /// Goto First page.
        /// </summary>
        public void GotoFirstPage()
        {
            if (opened)
            {
                // Writes the number into cmbPage and reuses cmbPage_Leave, which accepts only 1 to
                // totalPages, so the first-page, last-page and arbitrary-page jumps share one
                // validation path.
                cmbPage.Text = "1";
                cmbPage_Leave(null, null);
            }
        }

        /// <summary>
        /// Goto Last page.
        /// </summary>
        public void GotoLastPage()
        {
            if (opened)
            {
                cmbPage.Text = totalPages.ToString();
                cmbPage_Leave(null, null);
            }
        }

        /// <summary>
        /// Goto Next page.
        /// </summary>
        public void GotoNextPage()
        {
            if (opened)
            {
                // Calls the Next button handler directly; at the last page that handler returns
                // without changing anything.
                btnDown_Click(null, null);
            }
        }

        /// <summary>
        /// Goto a specified page.
        /// </summary>
        /// <param name="page">Page number.</param>
        public void GotoPage(int page)
        {
            if (opened)
            {
                // A page outside 1 to totalPages leaves the current page unchanged, because
                // cmbPage_Leave rejects it.
                cmbPage.Text = page.ToString();
                cmbPage_Leave(null, null);
            }
        }

        /// <summary>
        /// Goto Previous page.
        /// </summary>
        public void GotoPreviousPage()
        {
            if (opened)
            {
                btnUp_Click(null, null);
            }
        }

        /// <summary>
        /// Fits to window width.
        /// </summary>
        public void ZoomToWidth()
        {
            // Finds the factor that makes the current page's padded width fill Panel2's client
            // width, reserving room for a vertical scroll bar that is already visible or that the
            // new zoom would bring in, plus 2 pixels. It needs an open file, since pdfPages is
            // indexed with currentPage - 1.
            Application.DoEvents();

            // The first pass subtracts the scroll bar width only when one is already showing.
            int withOffset = splitContainer1.Panel2.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0;
            float k = (splitContainer1.Panel2.ClientSize.Width - withOffset) / pdfPages[currentPage - 1].PaddedSize.Width;

            PageMetrics img = pdfPages[currentPage - 1];
            // If no bar is showing yet but the scaled page would be at least as tall as the client
            // area, a bar will appear, so its width is reserved. Example with a 17-pixel bar:
            // client 800 x 600, padded width 612, page height 792, vertical margin 4 gives k = 800
            // / 612 ≈ 1.307; 792 × 1.307 + 4 ≈ 1039 ≥ 600, so the offset becomes 17, then 19
            // below, and k = 781 / 612 ≈ 1.276.
            if (withOffset == 0) { if ((img.Size.Height * k + img.VerticalMargin >= splitContainer1.Panel2.ClientSize.Height)) withOffset += SystemInformation.VerticalScrollBarWidth; }

            // Two further pixels are kept free beside the page.
            withOffset += 2;
            k = (splitContainer1.Panel2.ClientSize.Width - withOffset) / pdfPages[currentPage - 1].PaddedSize.Width;

            Zoom(k);

            // Zoom resets ZoomType to Fixed, so FitToWidth must be set after it.
            this.ZoomType = ZoomType.FitToWidth;
        }

        /// <summary>
        /// Fits to window height.
        /// </summary>
        public void ZoomToHeight()
        {
            //Calculate the height offset to get the correct size.
            int heightOffset = splitContainer1.Panel2.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;
            // Height counterpart of ZoomToWidth: the first pass subtracts a horizontal bar only if
            // one is visible. With client 800 x 600, padded height 796 and no bar, k = 600 / 796 ≈
            // 0.754.
            float k = (splitContainer1.Panel2.ClientSize.Height - heightOffset)
                / pdfPages[currentPage - 1].PaddedSize.Height;

            PageMetrics img = pdfPages[currentPage - 1];
            // Reserves the horizontal bar's height when the scaled page width plus
            // HorizontalMargin would reach the client width; with page width 612, k ≈ 0.754 and
            // HorizontalMargin 0, about 461 < 800, so k stays as computed. Unlike ZoomToWidth, no
            // extra pixels are added.
            if (heightOffset == 0) { if ((img.Size.Width * k + img.HorizontalMargin >= splitContainer1.Panel2.ClientSize.Width)) heightOffset += SystemInformation.HorizontalScrollBarHeight; }

            k = (splitContainer1.Panel2.ClientSize.Height - heightOffset)
                / pdfPages[currentPage - 1].PaddedSize.Height;

            Zoom(k);
            // Set after Zoom for the same reason as in ZoomToWidth.
            this.ZoomType = ZoomType.FitToHeight;
        }

        /// <summary>
        /// Zoom In.
        /// </summary>
        public void ZoomIn()
        {
            Application.DoEvents();

            // The factor grows by step and is capped at maxZoomFactor before the picture box is
            // adjusted and the page is shown again.
            pageProvider.Options.Zoom += step;
            if (pageProvider.Options.Zoom > maxZoomFactor)
                pageProvider.Options.Zoom = maxZoomFactor;

            PictureBox img = (PictureBox)GetPictureBoxByName(currentPage.ToString());
            // ImageUtil.PictureBoxZoomIn adjusts the picture box first; DisplayPdfPage then
            // re-renders at the new zoom when previousPage differs from currentPage, or otherwise
            // refits the existing bitmap.
            ImageUtil.PictureBoxZoomIn(ref img);
            img.Refresh();

            DisplayPdfPage();

            zoomType = ZoomType.Fixed;
        }

        /// <summary>
        /// Zoom Out.
        /// </summary>
        public void ZoomOut()
        {
            Application.DoEvents();

            // Example: from 0.25, subtracting step 0.25 gives 0, which is raised to minZoomFactor
            // 0.15.
            pageProvider.Options.Zoom -= step;
            if (pageProvider.Options.Zoom < minZoomFactor)
                pageProvider.Options.Zoom = minZoomFactor;

            PictureBox img = (PictureBox)GetPictureBoxByName(currentPage.ToString());
            ImageUtil.PictureBoxZoomOut(ref img);
            img.Refresh();

            DisplayPdfPage();

            this.ZoomType = ZoomType.Fixed;
        }

        /// <summary>
        /// Zoom factor.
        /// </summary>
        /// <param name="zoomFactor">Zoom factor.</param>
        public void Zoom(float zoomFactor)
        {
            Application.DoEvents();

            // Sets any factor without clamping; ZoomToWidth, ZoomToHeight, the resize handler,
            // VerifyEventHelper and btnHide_Click all go through here.
            pageProvider.Options.Zoom = zoomFactor;
            PictureBox img = (PictureBox)GetPictureBoxByName(currentPage.ToString());
            ImageUtil.PictureBoxZoomActual(ref img);
            img.Refresh();

            DisplayPdfPage();

            // Zoom always leaves ZoomType at Fixed; callers that want a fit mode set it afterwards
            // or write back a saved field value.
            this.ZoomType = ZoomType.Fixed;
        }
        #endregion

        #region Helper Private Methods
        /// <summary>
        /// Get Signature information in document file.
        /// </summary>
        /// <param name="pdfFilename">Full-qualified filename.</param>
        /// <returns>The signatures' names, positions and pages.</returns>
        private List<PageSnapshot> GetSignaturePosition(string pdfFilename)
        {
            // Opens the file with iTextSharp's PdfReader and, for each signature field, takes its
            // first widget position. It stores the name, the rectangle in PDF user space, the
            // 1-based page, and in IsSelected whether that signature covers the whole document.
            List<PageSnapshot> ls = new List<PageSnapshot>();
            PdfReader r = null;
            try
            {
                r = new PdfReader(pdfFilename);
                AcroFields af = r.AcroFields;

                List<string> names = af.GetSignatureNames();
                for (int k = 0; k < names.Count; ++k)
                {
                    PageSnapshot x = new PageSnapshot();

                    string name = names[k];
                    x.Name = name;
                    x.IsSelected = af.SignatureCoversWholeDocument(name);
                    AcroFields.FieldPosition fd = af.GetFieldPositions(name)[0];
                    // Bounds keeps PDF values truncated to int: X is the left edge and Y is the
                    // top edge measured up from the page bottom, which DisplayPdfPage later flips
                    // into screen coordinates.
                    x.Bounds = new Rectangle((int)fd.position.Left, (int)fd.position.Top
                        , (int)fd.position.Width, (int)fd.position.Height);
                    x.PageNumber = fd.page;
                    ls.Add(x);
                }
                return ls;
            }
            catch (Exception ex)
            {
                // Any failure, including a field whose position lookup fails, is rethrown as a
                // general Exception with the original as inner exception, so OpenFile and Rotate
                // stop there.
                throw new Exception("File có lỗi hoặc không hợp lệ.", ex);
            }
            finally
            {
                // The reader is closed after both success and failure; the null check covers a
                // constructor that threw.
                if (r != null)
                    r.Close();
            }
        }

        /// <summary>
        /// Enable/Disable all the function buttons.
        /// </summary>
        /// <param name="enable">Enable or not.</param>
        private void EnableButtons(bool enable)
        {
            // Toggles every child of the toolbar panel, including the labels and the page box.
            foreach (Control c in panel1.Controls)
                c.Enabled = enable;
        }

        /// <summary>
        /// Clear and reset all internal value in object.
        /// This method should be called before load another file to save resources and CPU times.
        /// </summary>
        private void InternalReset()
        {
            // Clears file, page, zoom and tree state before a new load. Unlike Close, it keeps
            // Panel2's controls, which ShowAdditionalSignature disposes and recreates during
            // LoadPages, and it raises no event.
            Application.DoEvents();

            currentFile = string.Empty;
            currentPage = 0;
            pageProvider = null;
            totalPages = 0;
            previousPage = -1;
            pdfPages = null;
            zoomType = ZoomType.Fixed;
            opened = false;

            cmbPage.Text = "0";
            lbTotalPage.Text = "/ 0  ";

            splitContainer1.Panel1Collapsed = true;
            treeView1.Nodes.Clear();

            EnableButtons(false);

            GC.Collect();
        }
        #endregion

        #region Open File
        /// <summary>
        /// Open a Pdf document file.
        /// </summary>
        public void OpenFile(string pdfFilename, bool verify = false)
        {
            // A missing file is rejected before any state is reset, so the previous document stays
            // displayed.
            if (!File.Exists(pdfFilename))
                throw new Exception("File không tồn tại.");

            try
            {
                // Old document state is cleared before the new path is stored, because LoadPages
                // and the renderer read currentFile.
                InternalReset();

                currentFile = pdfFilename;
                opened = false;

                LoadPages(pdfFilename);

                EnableButtons(true);

                // FileLoaded fires while opened is still false, so a handler that calls GotoPage
                // or GotoNextPage is ignored.
                if (FileLoaded != null)
                    FileLoaded(this, EventArgs.Empty);

                opened = true;

                // With verify set, the verification tree is built right away and btnSign is
                // hidden.
                if (verify)
                {
                    btnVerify_Click(null, null);
                    btnSign.Visible = false;
                }
            }
            catch (AccessViolationException ex)
            {
                // AccessViolationException is wrapped in a general Exception with a message, and
                // other exceptions propagate; in both cases opened stays false while currentFile
                // already holds the new path.
                throw new Exception("File không hợp lệ.", ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Pages / ApplyRotation / Graphics
        /// <summary>
        /// Get per page informations.
        /// </summary>
        /// <param name="pdfFilename">Full qualified filename.</param>
        private void LoadPages(string pdfFilename)
        {
            // Order matters: page sizes under the current rotation feed GenerateViewer and
            // totalPages, the provider must exist before DisplayPdfPage reads its zoom, and
            // signatures must be read before ShowAdditionalSignature creates one label per entry.
            SizeF[] pagesSize = PdfRenderer.GetPdfPagesSize(pdfFilename, this.Rotation);

            //Setup the variables.
            pdfPages = GenerateViewer(pagesSize, view);
            totalPages = pagesSize.Length;
            pageProvider = new PageRowProvider(pdfFilename, totalPages, new RenderOptions(GetPagesPerRow(), this.ViewType, cellHeight, Rotation, 1F), false);
            signatures = GetSignaturePosition(pdfFilename);
            // Starts at page 1; because InternalReset set previousPage to -1, DisplayPdfPage takes
            // its full render path.
            currentPage = 1;

            //Initialize panel2 components.
            ShowAdditionalSignature();

            PictureBox pic = (PictureBox)GetPictureBoxByName("pic");
            // The freshly created picture box is positioned before the first render.
            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();

            //Display the first page.
            DisplayPdfPage();
        }

        /// <summary>
        /// Display the current page.
        /// </summary>
        private void DisplayPdfPage()
        {
            // Any pending signature selection is cancelled whenever a page is shown, including
            // after a zoom.
            canSelectSignature = false;
            btnSign.Enabled = true;
            rectPosition = Rectangle.Empty;


            PictureBox img = (PictureBox)GetPictureBoxByName(currentPage.ToString());

            // previousPage differs from currentPage after each navigation and after a reset (-1),
            // which forces a fresh render and label placement; otherwise the bitmap already in the
            // box is only refitted.
            if (previousPage != currentPage)
            {
                // DisplayPageOption may clamp currentPage into 1 to totalPages before the page
                // number is shown and the page rendered.
                DisplayPageOption();
                DisplayPageAndTotal();
                System.Drawing.Image renderImg = RenderPdfPageImage(currentPage, ref img);

                // The page is rendered at the provider's zoom and then rotated by ImageUtil using
                // the integer value of Rotation.
                ImageUtil.ApplyRotation(ref renderImg, (int)Rotation);
                LoadPdfPageIntoPictureBox(renderImg, ref img);
                img.Refresh();

                //Place the signature labels onto the image.
                foreach (PageSnapshot x in this.signatures)
                {
                    // Labels are found by signature field name. Labels for other pages are hidden,
                    // while those on this page are moved onto the picture box and placed.
                    Label lbl = GetLabelByName(x.Name);
                    if (currentPage == x.PageNumber) //Label in current page.
                    {
                        // A failure while placing one label is swallowed, so the remaining labels
                        // and the page still display.
                        try
                        {
                            SizeF curPdfSize = GetSelectedCurentPageSize(currentPage);
                            // Scale factors map PDF units to image pixels; a 595 x 842 page
                            // rendered to 1190 x 1684 gives 2 on both axes.
                            float xPdfToImage = (float)img.Image.Width / curPdfSize.Width;
                            float yPdfToImage = (float)img.Image.Height / curPdfSize.Height;

                            int x4sig = 0, y4sig = 0, w4sig = 0, h4sig = 0;
                            switch (rotation)
                            {
                                case ImageRotation.Rotate90:
                                    {
                                        // At 90 degrees the axes swap: the scaled left edge
                                        // becomes the label's y and the scaled top edge its x,
                                        // width and height trade places, and x is then moved left
                                        // by the label width.
                                        y4sig = (int)((float)yPdfToImage * x.Bounds.Left);
                                        x4sig = (int)((float)xPdfToImage * x.Bounds.Top);
                                        w4sig = (int)((float)xPdfToImage * x.Bounds.Height);
                                        h4sig = (int)((float)yPdfToImage * x.Bounds.Width);

                                        x4sig -= w4sig;
                                        break;
                                    }
                                case ImageRotation.Rotate180:
                                    {
                                        // At 180 degrees, x is mirrored against the image width so
                                        // the label's left edge is measured from the right, and y
                                        // is moved up by the label height.
                                        x4sig = (int)((float)xPdfToImage * x.Bounds.Left);
                                        y4sig = (int)((float)yPdfToImage * x.Bounds.Top);
                                        w4sig = (int)((float)xPdfToImage * x.Bounds.Width);
                                        h4sig = (int)((float)xPdfToImage * x.Bounds.Height);

                                        x4sig = img.Image.Width - w4sig - x4sig;
                                        y4sig -= h4sig;
                                        break;
                                    }
                                case ImageRotation.Rotate270:
                                    {
                                        // At 270 degrees the axes swap as at 90 degrees, then y is
                                        // mirrored against the image height and x against the
                                        // image width.
                                        y4sig = (int)((float)yPdfToImage * x.Bounds.Left);
                                        x4sig = (int)((float)xPdfToImage * x.Bounds.Top);
                                        w4sig = (int)((float)xPdfToImage * x.Bounds.Height);
                                        h4sig = (int)((float)yPdfToImage * x.Bounds.Width);

                                        y4sig = img.Image.Height - h4sig - y4sig;
                                        x4sig = img.Image.Width - x4sig;
                                        break;
                                    }
                                default: //0 and not a rotation
                                    {
                                        // Unrotated: PDF y grows upward, so the label top is the
                                        // image height minus the scaled top edge. With scale 2, a
                                        // field at Left 100, Top 200, 150 x 50 lands at (200, 1684
                                        // - 400 = 1284) with size 300 x 100.
                                        x4sig = (int)((float)xPdfToImage * x.Bounds.Left);
                                        y4sig = (int)((float)yPdfToImage * x.Bounds.Top);
                                        w4sig = (int)((float)xPdfToImage * x.Bounds.Width);
                                        h4sig = (int)((float)xPdfToImage * x.Bounds.Height);

                                        y4sig = img.Image.Height - y4sig;
                                        break;
                                    }
                            }

                            lbl.AutoSize = false;
                            lbl.Visible = true;
                            // Reparenting onto the picture box makes Location relative to the page
                            // image rather than to Panel2.
                            lbl.Parent = img; //Add onto picture box
                            lbl.BackColor = Color.Transparent;
                            lbl.Width = w4sig;
                            lbl.Height = h4sig;
                            lbl.Location = new Point(x4sig, y4sig);
                            lbl.Cursor = Cursors.Hand;
                        }
                        catch
                        { //wrong signature rect
                        }
                    }
                    else
                    {
                        lbl.Visible = false;
                    }
                }
                //Put input focus to Panel so it can listent to keyup event
                splitContainer1.Panel2.Focus();

                //Scroll to top
                splitContainer1.Panel2.VerticalScroll.Value = 0;
            }
            else
            {
                // Same page: reuses the bitmap already in the box and only refits its size and
                // location, for example after a zoom change.
                LoadPdfPageIntoPictureBox(img.Image, ref img);
            }
        }

        /// <summary>
        /// Render the image of the given page.
        /// </summary>
        /// <param name="pageIndex">Page number.</param>
        /// <returns>Render image.</returns>
        private Image RenderPdfPageImage(int pageIndex, ref PictureBox pb)
        {
            // Shows a wait cursor around the PdfRenderer call, and sets the cursor through Invoke
            // when called off the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    this.Cursor = Cursors.WaitCursor;
                });
            }
            else
                this.Cursor = Cursors.WaitCursor;

            // Rendering uses the stored file path, the 1-based page index and the provider's
            // current zoom.
            Bitmap img = PdfRenderer.RenderPdfPage(currentFile, pageIndex, pageProvider.Options.Zoom);

            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    this.Cursor = Cursors.Default;
                });
                return img;
            }
            else
                this.Cursor = Cursors.Default;
            return img;
        }

        /// <summary>
        /// Setup buttons whether they are enabled or not.
        /// </summary>
        private void DisplayPageOption()
        {
            // Clamps currentPage and sets the navigation buttons. With 5 pages: page 1 disables
            // Previous and enables Next, page 3 enables both, and page 5 disables Next and enables
            // Previous; a single-page file disables both.
            if (currentPage >= totalPages)
            {
                currentPage = totalPages;
                btnGotoNextPage.Enabled = false;
            }
            else if (currentPage <= 1)
            {
                currentPage = 1;
                btnGotoPreviousPage.Enabled = false;
            }

            if (currentPage < totalPages && totalPages > 1 && currentPage > 1)
            {
                btnGotoNextPage.Enabled = true;
                btnGotoPreviousPage.Enabled = true;
            }

            if (currentPage == totalPages && totalPages > 1 && currentPage > 1)
            {
                btnGotoPreviousPage.Enabled = true;
            }

            if (currentPage == 1 && totalPages > 1)
            {
                btnGotoNextPage.Enabled = true;
            }


            //Disable nav buttons if there is only one page
            if (totalPages == 1)
            {
                btnGotoNextPage.Enabled = false;
                btnGotoPreviousPage.Enabled = false;
            }
        }

        /// <summary>
        /// Load the image into picture box.
        /// </summary>
        /// <param name="img">Given image.</param>
        /// <param name="pb">Destination picture box.</param>
        private static void LoadPdfPageIntoPictureBox(Image img, ref PictureBox pb)
        {
            // A null image leaves the picture box unchanged. The order is orientation swap, resize
            // to the image, relocate, then assign the image.
            if (img != null)
            {
                RecalculatePictureBoxSizes(ref pb, img);
                InitializePictureBox(ref pb, img);

                ImageUtil.RecalcPageLocation(ref pb);

                pb.Image = img;
            }
        }

        /// <summary>
        /// Update the pictureBox's width & height with image width & height.
        /// Or update the image width & height with pictureBox's width & height
        /// </summary>
        /// <param name="pb">picture box</param>
        /// <param name="img">image</param>
        private static void InitializePictureBox(ref PictureBox pb, Image img)
        {
            // The box takes the image's pixel size; the pb.Image branch is reached only when img
            // is null.
            if (img != null)
            {
                pb.Width = img.Width;
                pb.Height = img.Height;
                return;
            }
            pb.Width = pb.Image.Width;
            pb.Height = pb.Image.Height;
        }

        /// <summary>
        /// Check whether the orientation of the image and the picturebox are equal or not.
        /// If not, swap the picturebox's width and height.
        /// </summary>
        /// <param name="pb"></param>
        /// <param name="img"></param>
        private static void RecalculatePictureBoxSizes(ref PictureBox pb, Image img)
        {
            int pbHeight = pb.Height;
            int pbWidth = pb.Width;
            int imgHeight = img.Height;
            int imgWidth = img.Width;

            // True when one of the two is landscape and the other portrait; an 800 x 600 box with
            // a 600 x 900 image becomes 600 x 800. A square box or image never swaps.
            bool isAcceptable = ((pbWidth > pbHeight && imgWidth < imgHeight) ||
                (pbWidth < pbHeight && imgWidth > imgHeight));

            if (isAcceptable == true)
            {
                pb.Width = pbHeight;
                pb.Height = pbWidth;
            }
        }
        #endregion

        #region Panel2 Controls Methods
        /// <summary>
        /// Initialize panel2 with the page picture box and the signature labels.
        /// </summary>
        private void ShowAdditionalSignature()
        {
            // Layout is suspended while Panel2 is emptied and refilled, and resumed once at the
            // end.
            splitContainer1.Panel2.SuspendLayout();
            // Disposing a child removes it from Panel2.Controls, so the loop runs from the end to
            // keep the indices valid.
            for (int i = splitContainer1.Panel2.Controls.Count - 1; i >= 0; i--)
                splitContainer1.Panel2.Controls[i].Dispose();
            splitContainer1.Panel2.Controls.Clear();

            //Add Picture Box inside splitContainer1 panel 2
            PictureBox p = new PictureBox();
            // GetPictureBoxByName and the resize handler find this box again by this fixed name.
            p.Name = "pic";
            splitContainer1.Panel2.Controls.Add(p);

            //Set properties for Picture Box
            p.SizeMode = PictureBoxSizeMode.Zoom;
            p.Dock = DockStyle.None;
            // The initial size leaves room for both scroll bars; LoadPdfPageIntoPictureBox later
            // resizes the box to the rendered image.
            p.Height = splitContainer1.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            p.Width = splitContainer1.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            p.Location = new Point(0, 0);

            //Register some event handler for Pictur Box
            p.MouseUp += new MouseEventHandler(picImage_MouseUp);
            p.Paint += new PaintEventHandler(pic_Paint);
            p.MouseDown += new MouseEventHandler(picImage_MouseDown);
            p.MouseMove += new MouseEventHandler(picImage_MouseMove);

            //Add signature label to Panel 2
            foreach (PageSnapshot x in this.signatures)
            {
                Label l = new Label();
                // The label name equals the signature field name, which GetLabelByName and
                // lblSig_MouseClick rely on; the size here is in PDF units until DisplayPdfPage
                // rescales it.
                l.Name = x.Name;
                l.AutoSize = false;
                l.Visible = false;

                l.BackColor = Color.Transparent;
                l.Width = x.Bounds.Width;
                l.Height = x.Bounds.Height;
                // Each label waits hidden at Panel2's origin until DisplayPdfPage shows its page.
                l.Location = new Point(0, 0);
                l.Cursor = Cursors.Hand;
                l.MouseMove += new MouseEventHandler(lblSig_MouseMove);
                l.MouseLeave += new EventHandler(lblSig_MouseLeave);
                l.MouseClick += new MouseEventHandler(lblSig_MouseClick);

                //Add onto panel.
                splitContainer1.Panel2.Controls.Add(l);
            }

            splitContainer1.Panel2.ResumeLayout();

            // Baseline width for the Fixed-zoom scaling in PdfViewer_Resize.
            P2Width = splitContainer1.Panel2.Width;
        }

        /// <summary>
        /// Handle event when mouse's hover a label.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args.</param>
        private void lblSig_MouseMove(object sender, MouseEventArgs e)
        {
            Label l = (Label)sender;
            // A border appears while the pointer is over a signature and is removed by
            // lblSig_MouseLeave.
            l.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Handle event when mouse's leave a label.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args.</param>
        private void lblSig_MouseLeave(object sender, EventArgs e)
        {
            Label l = (Label)sender;
            l.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Handle event when mouse's click a label.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args.</param>
        private void lblSig_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // The label name is the signature field name handed to the verifier dialog.
                string name = ((Label)sender).Name;

                DisplaySigDetails(name);
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box instead of escaping the click handler.
                MessageBox.Show(ex.Message, "PdfViewer", MessageBoxButtons.OK
                        , MessageBoxIcon.Question);
            }
        }

        /// <summary>
        /// Display information about a signature in one signature fields.
        /// </summary>
        /// <param name="name"></param>
        private void DisplaySigDetails(string name)
        {
            ((Form)this.Parent).TopMost = false;

            // Parent is cast to Form, so this control must sit directly on a Form. TopMost is
            // cleared while the modal frmVerifier runs for this field and set to true afterwards,
            // whatever it was before.
            using (frmVerifier verifier = new frmVerifier(currentFile, name, allowOnlineChecking, cRLsPath)
            {
                AdditionalCerts = this.certsPath
            })
                verifier.ShowDialog();
            ((Form)this.Parent).TopMost = true;
        }
        #endregion

        #region Update Helper Methods
        /// <summary>
        /// Return the page's size by an index.
        /// </summary>
        /// <param name="pageIndex">1-based index.</param>
        /// <returns>Size page.</returns>
        private SizeF GetSelectedCurentPageSize(int pageIndex)
        {
            // pageIndex is 1-based; the size comes from the PageMetrics built for the current
            // rotation.
            return pdfPages[pageIndex - 1].Size;
        }

        /// <summary>
        /// Get the page picture box.
        /// </summary>
        /// <param name="name">The PictureBox's name.</param>
        /// <returns>The picture box.</returns>
        private PictureBox GetPictureBoxByName(string name)
        {
            // Searches Panel2 recursively for the control named "pic" created by
            // ShowAdditionalSignature and casts the first match; if there is none, the indexing
            // throws.
            return (PictureBox)splitContainer1.Panel2.Controls.Find("pic", true)[0];
        }

        /// <summary>
        /// Get signature label by name.
        /// </summary>
        /// <param name="name">The label's name.</param>
        /// <returns>The label, or null.</returns>
        private Label GetLabelByName(string name)
        {
            try
            {
                // Returns the first control with this name anywhere under Panel2, or null when
                // none exists, because the failed index is caught.
                return (Label)splitContainer1.Panel2.Controls.Find(name, true)[0];
            }
            catch { return null; }
        }

        /// <summary>
        /// Generate the page metrics for the given view.
        /// </summary>
        /// <param name="pageSizes">Page array size.</param>
        /// <param name="view">View type.</param>
        /// <returns>Page array.</returns>
        private PageMetrics[] GenerateViewer(SizeF[] pageSizes, ViewType view)
        {
            // viewParts is 1 in single-page view and 2 otherwise, capped by the page count, so a
            // one-page file in a two-up view still groups a single page.
            int viewParts = Math.Min(GetPagesPerRow(), pageSizes.Length);
            List<PageMetrics> agArray = new List<PageMetrics>();

            // With the default margin of 2 above and below, this is 4.
            int verticalMargin = margin.Top + margin.Bottom;
            if (view == ViewType.SinglePage)
            {
                foreach (SizeF s in pageSizes)
                {
                    // Single-page view: one entry per page, with no extra space between pages.
                    PageMetrics ag = new PageMetrics(s, verticalMargin, 0F);
                    agArray.Add(ag);
                }
            }
            else
            {
                int cellHeight = (int)this.cellHeight;
                for (int i = 0; i < pageSizes.Length; i++)
                {
                    // In book view the first entry holds page 0 alone and rows of two start at
                    // index 1; three pages give the entries [0] and [1, 2].
                    if (i == 0 && view == ViewType.BookView)
                    {
                        //Insert a blank first page, when using book view.
                        agArray.Add(new PageMetrics(pageSizes[0], verticalMargin, 0F));
                    }
                    else
                    {
                        float newWidth = 0;
                        float newHeight = 0;
                        List<SizeF> sz = new List<SizeF>();

                        // A row's width is the sum of its pages' widths and its height that of the
                        // tallest page; 600 x 800 and 700 x 900 give 1300 x 900, plus cellHeight
                        // for the one gap.
                        for (int j = i; j < i + viewParts; j++)
                        {
                            sz.Add(pageSizes[j]);
                            newWidth += pageSizes[j].Width;
                            if (pageSizes[j].Height >= newHeight)
                            {
                                newHeight = pageSizes[j].Height;
                            }
                        } //for j =

                        agArray.Add(new PageMetrics(new SizeF(newWidth, newHeight), verticalMargin, cellHeight * (sz.Count - 1)));

                        // Skips the pages just grouped; together with the loop's own increment, i
                        // advances by viewParts.
                        i += (viewParts - 1);
                    } //if i == 0, else
                } // for i=
            } // if viewtype.singleview, else

            return agArray.ToArray();
        }

        /// <summary>
        /// Number of pages per row.
        /// Single view is 1, the other views are 2.
        /// </summary>
        /// <returns>Number of columns.</returns>
        internal int GetPagesPerRow()
        {
            // Every view other than SinglePage lays out two pages per row.
            if (view != ViewType.SinglePage)
                return 2;

            return 1;
        }

        /// <summary>
        /// Display current page and total pages.
        /// </summary>
        private void DisplayPageAndTotal()
        {
            //Display infomations
            lbTotalPage.Text = @"/ " + totalPages.ToString();
            // Shows the clamped currentPage in the box, replacing whatever was typed there.
            cmbPage.Text = currentPage.ToString();
        }
        #endregion

        #region Buttons Clicked Events
        /// <summary>
        /// Next button click
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            // At the last page nothing changes: previousPage is not moved and nothing is rendered.
            if (currentPage >= totalPages)
                return;
            // previousPage is recorded before currentPage changes, which makes DisplayPdfPage take
            // its full render path.
            previousPage = currentPage;
            currentPage++;
            DisplayPdfPage();
        }

        /// <summary>
        /// Back button click
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (currentPage <= 1)
                return;
            previousPage = currentPage;
            currentPage--;
            DisplayPdfPage();
        }

        /// <summary>
        /// Last page button click
        /// </summary>
        private void btnGotoLastPage_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Jumps straight to totalPages, the same way the Next button steps by one.
            if (currentPage >= totalPages)
                return;
            previousPage = currentPage;
            currentPage = totalPages;
            DisplayPdfPage();
        }
        #endregion

        #region ComboxBox Events
        /// <summary>
        /// Keypress
        /// </summary>
        private void cmbPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character code 13 is Enter.
            if (e.KeyChar == (char)13)
            {
                int shownPage = currentPage;
                // TryParse writes 0 into currentPage on failure, and the next check turns that
                // into 1.
                int.TryParse(cmbPage.Text, out currentPage);
                if (currentPage <= 0)
                    currentPage = 1;
                if (currentPage > totalPages)
                    currentPage = totalPages;
                // previousPage moves only when the page really changes, so pressing Enter on the
                // shown number does not touch it.
                if (currentPage != shownPage)
                    previousPage = shownPage;
                // Moving focus to Panel2 makes the box raise Leave, and cmbPage_Leave then renders
                // the page. For example, showing page 2 and typing 4 sets currentPage 4 and
                // previousPage 2 here; Leave then finds 4 in range and displays it.
                splitContainer1.Panel2.Focus();
                // Marking Enter handled keeps the multiline box from receiving the key as typed
                // input.
                e.Handled = true;
            } // chặn các phím đặc biệt

            //chỉ chấp nhận con số
            if (!char.IsControl(e.KeyChar))
            {
                // Printable keys other than digits are dropped, while control keys such as
                // Backspace pass through.
                if (!char.IsNumber(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Go to the page typed in the page box.
        /// </summary>
        private void cmbPage_Leave(object sender, EventArgs e)
        {
            Application.DoEvents();

            int cur = currentPage;
            // cur starts as currentPage but TryParse overwrites it; non-numeric text or a page
            // outside 1 to totalPages leaves the view unchanged.
            if (int.TryParse(cmbPage.Text, out cur))
            {
                if (cur > 0 && cur <= totalPages)
                {
                    // previousPage is updated only for a different page, so re-entering the shown
                    // number refits instead of re-rendering.
                    if (cur != currentPage)
                        previousPage = currentPage;
                    currentPage = cur;
                    DisplayPdfPage();
                }
            }
        }
        #endregion

        #region Mouse event
        /// <summary>
        /// mouse up
        /// </summary>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only after btnSign_Click has enabled selection.
            if (!canSelectSignature)
                return;

            try
            {
                //Get the page reference of the current page, to get the display size in inches coordinate
                //This is also the location size of the page in PDF document
                SizeF pageInfo = GetSelectedCurentPageSize(currentPage);
                PictureBox pictureBox = sender as PictureBox;
                if (pictureBox == null)
                    return;

                // A click without a drag leaves a zero size and is ignored, though the finally
                // block still ends selection mode.
                if (rectPosition.Size.IsEmpty)
                    return;

                // Image pixels per PDF unit on each axis; dividing by these converts picture-box
                // pixels back to PDF units.
                float xPdfToImage = pictureBox.Image.Width / pageInfo.Width;
                float yPdfToImage = pictureBox.Image.Height / pageInfo.Height;

                int x2sig, y2sig, w2sig, h2sig;
                switch (rotation)
                {
                    case ImageRotation.Rotate90:
                        {
                            // At 90 degrees, screen x maps to PDF y and screen y to PDF x, with
                            // width and height exchanged.
                            y2sig = (int)(mouseX / xPdfToImage);
                            x2sig = (int)(mouseY / yPdfToImage);
                            h2sig = (int)((e.X - mouseX) / xPdfToImage);
                            w2sig = (int)((e.Y - mouseY) / yPdfToImage);
                            break;
                        }
                    case ImageRotation.Rotate180:
                        {
                            // At 180 degrees, x is measured from the image's right edge using the
                            // release point.
                            x2sig = (int)((pictureBox.Image.Width - e.X) / xPdfToImage);
                            y2sig = (int)(mouseY / yPdfToImage);
                            w2sig = (int)((e.X - mouseX) / xPdfToImage);
                            h2sig = (int)((e.Y - mouseY) / yPdfToImage);
                            break;
                        }
                    case ImageRotation.Rotate270:
                        {
                            // At 270 degrees the axes swap as at 90 degrees, with both positions
                            // measured from the far image edges using the release point.
                            y2sig = (int)((pictureBox.Image.Width - e.X) / xPdfToImage);
                            x2sig = (int)((pictureBox.Image.Height - e.Y) / yPdfToImage);
                            h2sig = (int)((e.X - mouseX) / xPdfToImage);
                            w2sig = (int)((e.Y - mouseY) / yPdfToImage);
                            break;
                        }
                    default: //0 and others (not valid)
                        {
                            // Unrotated example, scale 2 on an 842-unit-high page: a drag from
                            // (200, 300) to (400, 400) gives x 100, y 842 - 200 = 642 (the bottom
                            // edge in PDF space), width 100 and height 50. Dragging left or up
                            // yields negative sizes, which are passed on as computed.
                            x2sig = (int)(mouseX / xPdfToImage);
                            y2sig = (int)(pageInfo.Height - e.Y / yPdfToImage);
                            w2sig = (int)((e.X - mouseX) / xPdfToImage);
                            h2sig = (int)((e.Y - mouseY) / yPdfToImage);
                            break;
                        }
                }

                // SignatureAdded fires only when a handler exists and the parent's Tag equals
                // "CMNT"; any other Tag throws, and a null Tag skips the event.
                if (SignatureAdded != null)
                {
                    if (this.Parent.Tag != null)
                    {
                        if (!((string)this.Parent.Tag).Equals("CMNT"))
                            throw new Exception("Can call in comment's mode");
                        // The arguments are the page, the converted rectangle in PDF units and the
                        // integer value of the rotation.
                        SignatureAdded(this, new AddSignatureEventArgs(currentPage, x2sig, y2sig, w2sig, h2sig, (int)rotation));
                    }
                }
            }
            finally
            {
                //clear the rectangle
                rectPosition = Rectangle.Empty;

                // Selection mode ends whatever happened: rectangle cleared, cursor restored,
                // btnSign re-enabled, box repainted to erase the red frame, and focus returned to
                // Panel2. An exception from the try block still propagates after this cleanup.
                this.Cursor = Cursors.Default;

                canSelectSignature = false;
                btnSign.Enabled = true;
                ((PictureBox)sender).Invalidate();

                splitContainer1.Panel2.Focus();
            }
        }

        /// <summary>
        /// mouse down
        /// </summary>
        private void picImage_MouseDown(object sender, MouseEventArgs e)
        {
            if (canSelectSignature)
            {
                // The drag start is stored both as rectPosition's location and in mouseX and
                // mouseY.
                rectPosition.Location = e.Location;
                mouseX = e.X;
                mouseY = e.Y;
            }
            // Each press moves focus to Panel2, so it keeps receiving wheel events.
            splitContainer1.Panel2.Select();
            splitContainer1.Panel2.Focus();
        }

        /// <summary>
        /// mouse move
        /// </summary>
        private void picImage_MouseMove(object sender, MouseEventArgs e)
        {
            if (canSelectSignature)
            {
                // The cross cursor stays until picImage_MouseUp restores the default cursor.
                this.Cursor = Cursors.Cross;
                if (e.Button == MouseButtons.Left)
                {
                    // The size is the signed offset from the start point, negative when dragging
                    // left or up.
                    rectPosition.Size = new Size(e.X - rectPosition.X, e.Y - rectPosition.Y);
                }
            }
            ((PictureBox)sender).Invalidate();
        }

        private void pic_Paint(object sender, PaintEventArgs e)
        {
            if (canSelectSignature)
            {
                // Rectangle.IsEmpty is true only when location and size are all zero, so a frame
                // is drawn as soon as a drag has started.
                if (!rectPosition.IsEmpty)
                {
                    int x = rectPosition.X;
                    int y = rectPosition.Y;
                    int width = rectPosition.Width;
                    int height = rectPosition.Height;
                    // Negative sizes are folded into a positive rectangle for drawing only;
                    // starting at (300, 200) and dragging to (250, 150) gives size -50 x -50 and
                    // draws at (250, 150), 50 x 50.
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

        #region Form's control event

        /// <summary>
        /// zoom out.
        /// </summary>
        private void btnZoomOut_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        /// <summary>
        /// zoom in.
        /// </summary>
        private void btnZoomIn_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        /// <summary>
        /// zoom to height.
        /// </summary>
        private void btnFitHeight_Click(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        /// <summary>
        /// zoom to width.
        /// </summary>
        private void btnFitWidth_Click(object sender, EventArgs e)
        {
            ZoomToWidth();
        }

        /// <summary>
        /// start selecting the additional signature's area.
        /// </summary>
        private void btnSign_Click(object sender, EventArgs e)
        {
            // Starts selection mode; the button stays disabled until picImage_MouseUp or the next
            // DisplayPdfPage.
            rectPosition = Rectangle.Empty;
            canSelectSignature = true;
            btnSign.Enabled = false;
        }

        /// <summary>
        /// resize the window.
        /// </summary>
        private void PdfViewer_Resize(object sender, EventArgs e)
        {
            if (opened)
            {
                PictureBox pic = (PictureBox)GetPictureBoxByName("pic");

                // Re-applies the current fit mode on resize. In Fixed mode the zoom scales with
                // Panel2's width change, so zoom 1.0 with width growing from 700 to 910 becomes
                // 1.3.
                switch (zoomType)
                {
                    case ZoomType.FitToHeight:
                        ZoomToHeight();
                        break;
                    case ZoomType.FitToWidth:
                        if (pic.Image != null)
                        {
                            ZoomToWidth();
                        }
                        break;
                    case ZoomType.Fixed:
                        if (pic.Image != null)
                        {
                            float k = (pageProvider.Options.Zoom * splitContainer1.Panel2.Width) / P2Width;
                            Zoom(k);
                        }
                        break;
                }
            }

            // Stored on every resize, opened or not, so the next Fixed-mode scaling uses the
            // latest width.
            P2Width = splitContainer1.Panel2.Width;
        }

        /// <summary>
        /// Hanlde event when rotate button clicked.
        /// Change the image in current page.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs</param>
        private void btnRotate_Click(object sender, EventArgs e)
        {
            // Advances Rotation by one underlying integer value while it is below the number of
            // enum members minus one, otherwise wraps to None; with members valued 0 to 3, the
            // member valued 3 wraps to None.
            if ((int)Rotation < Enum.GetValues(typeof(ImageRotation)).Length - 1)
                Rotation = (ImageRotation)((int)Rotation + 1);
            else
                Rotation = ImageRotation.None;
            Rotate(Rotation);
        }

        /// <summary>
        /// Rebuilds everything that depends on orientation, in the same order as LoadPages, but
        /// keeps currentPage; a fresh PageRowProvider replaces the old one.
        /// </summary>
        public void Rotate(ImageRotation rot)
        {
            Rotation = rot;

            //Get Pages' size again.
            SizeF[] pagesSize = PdfRenderer.GetPdfPagesSize(currentFile, Rotation);

            //Call viewer generator to get pages information.
            pdfPages = GenerateViewer(pagesSize, view);

            this.totalPages = pagesSize.Length;
            pageProvider = new PageRowProvider(currentFile, totalPages, new RenderOptions(GetPagesPerRow(), this.ViewType, cellHeight, Rotation, 1F), false);

            //Reload eeverything again.
            signatures = GetSignaturePosition(currentFile);
            ShowAdditionalSignature();

            PictureBox pic = (PictureBox)GetPictureBoxByName("pic");
            ImageUtil.RecalcPageLocation(ref pic);
            pic.Refresh();

            // DisplayPdfPage takes its full render path only if previousPage differs from
            // currentPage.
            DisplayPdfPage();
        }
        #endregion

        #region VerifyButton Event
        /// <summary>
        /// Event when click 'Verify' button.
        /// </summary>
        private void VerifyEventHelper()
        {
            // Expanding Panel1 narrows Panel2, so the current zoom is applied again to refit the
            // page. Since Zoom forces Fixed, the saved value is written back to the field, which
            // also skips ZoomTypeChanged.
            splitContainer1.Panel1Collapsed = false;
            ZoomType x = zoomType; //tmp
            Zoom(CurrentZoom);
            zoomType = x; //restore this value
            treeView1.Nodes.Clear();

            //Guide to show loading on mouse pointer
            this.Cursor = Cursors.WaitCursor;

            try
            {
                Application.DoEvents();

                // PdfSignatureVerifier receives the file path, the extra CRLs and the online flag;
                // each returned PageSnapshot stands for one signature, and its Annotations keys,
                // PageOptions values, select the messages added below.
                List<PageSnapshot> sigVerifyInfo = new PdfSignatureVerifier(currentFile)
                {
                    AdditionalCrls = cRLsPath,
                    OnlineCheckingAllowed = allowOnlineChecking
                }.VerifySignatures();

                var arrSigInfo = sigVerifyInfo;
                // With no signatures, a single node with image 2 is added and the method returns
                // through finally without raising SignatureVerified.
                if (arrSigInfo.Count <= 0)
                {
                    treeView1.Nodes.Add(new TreeNode("File không chứa chữ ký", 2, 2));
                    return;
                }

                // Summary level for SignatureVerified: 1 when no signature raised an error or
                // warning, 2 when any has a warning or an Option13 entry, 3 when any has an error.
                // It only ever rises.
                int flagCertStatus = 1;
                foreach (PageSnapshot signature in arrSigInfo)
                {
                    Application.DoEvents();
                    TreeNode nodeCert = new TreeNode();

                    TreeNode node = null;
                    TreeNode nodeTmp = null;
                    string s = string.Empty;
                    string dt = string.Empty;
                    CertInfo certInfo = null;
                    bool hasError = false;
                    bool hasWarning = false;

                    // Option13 replaces the detailed checks: the node shows the field name and
                    // that annotation's text under image 0.
                    if (signature.Annotations.ContainsKey(PageOptions.Option13))
                    {
                        nodeCert.Text = signature.Name;
                        nodeCert.ImageIndex = 0;
                        nodeCert.SelectedImageIndex = 0;
                        nodeTmp = new TreeNode(signature.Annotations[PageOptions.Option13], 10, 10);
                        nodeCert.Nodes.Add(nodeTmp);
                        treeView1.Nodes.Add(nodeCert);

                        if (flagCertStatus < 2)
                            flagCertStatus = 2;
                    }
                    else
                    {
                        //Check the cert first, it may be missing.
                        try
                        {
                            // The signer certificate is read from signature.Thumbnail; if that
                            // fails, s holds a placeholder text and certInfo stays null.
                            certInfo = new CertInfo(signature.Thumbnail);
                            s = certInfo.ToString();
                        }
                        catch
                        {
                            s = "(Không tìm thấy thông tin)";
                        }

                        string name = string.Format("{0}: Chữ ký số của {1}"
                                , (object)signature.Name, (object)s);

                        nodeCert.Text = name;

                        nodeTmp = new TreeNode("Chứng thư số", 10, 10); //Cert validity.

                        //Signs error handling.
                        if (signature.Annotations.ContainsKey(PageOptions.Option2))
                        {
                            // Option2 counts as an error.
                            node = new TreeNode("Lỗi: Chữ ký không bao phủ toàn bộ văn bản", 10, 10); //Covered doc error.
                            nodeTmp.Nodes.Add(node);
                            hasError = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option11))
                        {
                            // Option11 marks the node with image 3, which the summary step keeps
                            // when no error or warning is found.
                            nodeCert.ImageIndex = 3;
                            nodeCert.SelectedImageIndex = 3;

                            node = new TreeNode("Lỗi: Văn bản bị sửa sau khi ký", 10, 10); //Doc tampered error
                            nodeTmp.Nodes.Add(node);
                        }
                        else
                        {
                            node = new TreeNode("Văn bản không bị sửa đổi sau khi ký", 10, 10); //Doc ok.
                            nodeTmp.Nodes.Add(node);
                        }

                        //Cert's time status handling
                        if (signature.Annotations.ContainsKey(PageOptions.Option6))
                        {
                            // Option6 counts as an error, Option7 and Option9 as warnings; only
                            // the first matching key in this chain adds a line.
                            node = new TreeNode("Lỗi: Chứng thư chưa có hiệu lực tại thời điểm ký: " + signature.Annotations[PageOptions.Option6], 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasError = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option7))
                        {
                            node = new TreeNode("Lỗi: Chứng thư đã hết hiệu lực tại thời điểm ký: " + signature.Annotations[PageOptions.Option7], 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option9))
                        {
                            node = new TreeNode(EmbeddedResources.ReadPackedString(1788), 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else
                        {
                            node = new TreeNode("Tại thời điểm ký, chứng thư có hiệu lực", 10, 10); //Time ok.
                            nodeTmp.Nodes.Add(node);
                        }

                        //Cert's revocation and timestamp status handling.
                        if (signature.Annotations.ContainsKey(PageOptions.Option3))
                        {
                            // Option3, Option4, Option5, Option8 and Option10 all count as
                            // warnings, and again the first key found wins.
                            node = new TreeNode(EmbeddedResources.ReadPackedString(2150), 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option4))
                        {
                            node = new TreeNode(EmbeddedResources.ReadPackedString(5403), 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option5))
                        {
                            node = new TreeNode(EmbeddedResources.ReadPackedString(5458) + signature.Annotations[PageOptions.Option5], 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option8))
                        {
                            node = new TreeNode("Lỗi: Chứng thư đã hết hiệu lực tại thời điểm ký: " + signature.Annotations[PageOptions.Option8], 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else if (signature.Annotations.ContainsKey(PageOptions.Option10))
                        {
                            node = new TreeNode(EmbeddedResources.ReadPackedString(2223), 10, 10);
                            nodeTmp.Nodes.Add(node);
                            hasWarning = true;
                        }
                        else
                        {
                            node = new TreeNode(EmbeddedResources.ReadPackedString(1897), 10, 10);
                            nodeTmp.Nodes.Add(node);
                        }
                        // The first child group holds the coverage, validity-time and revocation
                        // lines gathered above.
                        nodeCert.Nodes.Add(nodeTmp);

                        //Summarize the status of the signature.
                        if (!hasError && !hasWarning)
                        {
                            // A signature with neither error nor warning gets image 1 unless
                            // Option11 already set image 3.
                            if (nodeCert.ImageIndex != 3)
                            {
                                nodeCert.ImageIndex = 1;
                                nodeCert.SelectedImageIndex = 1;
                            }
                            nodeTmp.Text = EmbeddedResources.ReadPackedString(5563);
                        }
                        else if (hasError)
                        {
                            // Any error sets the top level at once, and later warnings cannot
                            // lower it.
                            flagCertStatus = 3;
                            nodeCert.ImageIndex = 0;
                            nodeCert.SelectedImageIndex = 0;
                            nodeTmp.Text = EmbeddedResources.ReadPackedString(5636);
                        }
                        else
                        {
                            // A warning raises the level to 2 only if it is still 1.
                            if (flagCertStatus < 2)
                                flagCertStatus = 2;
                            nodeCert.ImageIndex = 0;
                            nodeCert.SelectedImageIndex = 0;
                            nodeTmp.Text = EmbeddedResources.ReadPackedString(5719);
                        }

                        // Second group: the signing time or a fixed line depending on IsVisible,
                        // then a signer-certificate node whose Tag is the CertInfo, or null when
                        // the lookup failed.
                        nodeTmp = new TreeNode(EmbeddedResources.ReadPackedString(2705), 10, 10);
                        DateTime timeDT;
                        if (!signature.IsVisible)
                        {
                            try
                            {
                                // DateTime.MinValue stands for an absent time and shows the
                                // placeholder; times are formatted day/month/year with a 24-hour
                                // clock.
                                if (signature.CreatedAt != DateTime.MinValue)
                                {
                                    timeDT = signature.CreatedAt;
                                    dt = timeDT.ToString("dd/MM/yyyy HH:mm:ss");
                                }
                                else
                                {
                                    dt = "(Không tìm thấy thông tin)";
                                }
                            }
                            catch
                            {
                                dt = "(Không tìm thấy thông tin)";
                            }
                            node = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(2379), (object)dt), 10, 10);
                            nodeTmp.Nodes.Add(node);
                        }
                        else
                        {
                            node = new TreeNode("Có chữ ký timestamp trong toàn bộ file", 10, 10);
                            nodeTmp.Nodes.Add(node);
                        }
                        node = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(5873), (object)s), 10, 10);
                        // Comparing with the placeholder text decides whether a CertInfo is
                        // attached for the double-click dialog.
                        node.Tag = s.Equals("(Không tìm thấy thông tin)", StringComparison.InvariantCultureIgnoreCase) ? null : certInfo;
                        nodeTmp.Nodes.Add(node);
                        nodeCert.Nodes.Add(nodeTmp);

                        // The third group, with timestamp details, is added only when Option3 is
                        // absent.
                        if (!signature.Annotations.ContainsKey(PageOptions.Option3))
                        {
                            nodeTmp = new TreeNode("Dấu mốc thời gian", 10, 10);
                            try
                            {
                                if (signature.ModifiedAt != DateTime.MinValue)
                                {
                                    timeDT = signature.ModifiedAt;
                                    dt = timeDT.ToString("dd/MM/yyyy HH:mm:ss");
                                }
                                else
                                {
                                    dt = "(Không tìm thấy thông tin)";
                                }
                            }
                            catch
                            {
                                dt = "(Không tìm thấy thông tin)";
                            }
                            node = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(2508), (object)dt), 10, 10);
                            nodeTmp.Nodes.Add(node);

                            if (!signature.IsVisible)
                            {
                                try
                                {
                                    // The timestamp certificate is read from signature.ImageData,
                                    // and only when IsVisible is false.
                                    certInfo = new CertInfo(signature.ImageData);
                                    s = certInfo.ToString();
                                }
                                catch
                                {
                                    s = "(Không tìm thấy thông tin)";
                                }
                                node = new TreeNode(string.Format(EmbeddedResources.ReadPackedString(5896), (object)s), 10, 10);
                                node.Tag = s.Equals("(Không tìm thấy thông tin)", StringComparison.InvariantCultureIgnoreCase) ? null : certInfo;
                                nodeTmp.Nodes.Add(node);
                            }
                            nodeCert.Nodes.Add(nodeTmp);
                        }

                        // The page node's Tag holds the 1-based page number for double-click
                        // navigation; a failure here leaves out only this node.
                        try
                        {
                            string pageFormat = EmbeddedResources.ReadPackedString(5939);
                            int page = signature.PageNumber;
                            nodeTmp = new TreeNode(string.Format(pageFormat, (object)page.ToString()), 10, 10);
                            nodeTmp.Tag = signature.PageNumber;
                            nodeCert.Nodes.Add(nodeTmp);
                        }
                        catch
                        {
                        }
                        // The signature's node is added to the tree only after all its groups are
                        // built.
                        this.treeView1.Nodes.Add(nodeCert);
                    }
                }

                //fire event to parent.
                if (SignatureVerified != null)
                    SignatureVerified(this, new SignatureVerifiedEventArgs(flagCertStatus));
            }
            catch (Exception)
            {
                // Any exception while verifying or building nodes leaves the tree as far as it got
                // and shows a message box; SignatureVerified is not raised.
                MessageBox.Show("Đã có lỗi xảy ra khi kiểm tra chữ ký số."
                        , "PdfViewer", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            finally
            {
                // The wait cursor is removed on every path, including the early return for a file
                // without signatures.
                this.Cursor = Cursors.Default;
            }
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            VerifyEventHelper();
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            // Collapsing the panel widens Panel2; when a file is open the zoom is applied again,
            // with the same save and restore of zoomType as VerifyEventHelper.
            splitContainer1.Panel1Collapsed = true;
            if (this.opened)
            {
                ZoomType x = zoomType; //tmp
                Zoom(CurrentZoom);
                zoomType = x; //restore this value
            }
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Nodes without a Tag do nothing.
            if (e.Node.Tag == null)
                return;
            try
            {
                ((Form)this.Parent).TopMost = false;
                // For a CertInfo Tag the standard certificate dialog opens and the method returns.
                // For a page-number Tag the as-cast gives null, the property access throws and is
                // caught, and control falls through to page navigation. TopMost is cleared during
                // the attempt and set to true in finally either way.
                X509Certificate2UI.DisplayCertificate((e.Node.Tag as CertInfo).X509, this.Handle);
                return;
            }
            catch { }
            finally
            {
                ((Form)this.Parent).TopMost = true;
            }
            try
            {
                Application.DoEvents();

                int x = currentPage;
                // A Tag whose text parses to a page within 1 to totalPages moves there and renders
                // it, recording previousPage when the page changes.
                if (int.TryParse(e.Node.Tag.ToString(), out x))
                {
                    if (x > 0 && x <= totalPages)
                    {
                        if (x != currentPage)
                            previousPage = currentPage;
                        currentPage = x;
                        DisplayPdfPage();
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Release all the resources used by this.
        /// </summary>
        /// <param name="disposing">Whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, which owns imageList1; the base call disposes the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: toolbar panel1 docked at the top, and splitContainer1 below it with the
        /// tree panel in Panel1 and the auto-scrolling page area in Panel2. It wires the button,
        /// page-box, tree and Resize handlers; several names, fonts and texts come from
        /// EmbeddedResources.ReadPackedString.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PdfViewer4Cmnt));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnVerify = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbTotalPage = new System.Windows.Forms.Label();
            this.cmbPage = new System.Windows.Forms.TextBox();
            this.btnSign = new System.Windows.Forms.Button();
            this.btnRotate = new System.Windows.Forms.Button();
            this.btnFitWidth = new System.Windows.Forms.Button();
            this.btnFitHeight = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnGotoPreviousPage = new System.Windows.Forms.Button();
            this.btnGotoLastPage = new System.Windows.Forms.Button();
            this.btnGotoNextPage = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnHide = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnVerify);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lbTotalPage);
            this.panel1.Controls.Add(this.cmbPage);
            this.panel1.Controls.Add(this.btnSign);
            this.panel1.Controls.Add(this.btnRotate);
            this.panel1.Controls.Add(this.btnFitWidth);
            this.panel1.Controls.Add(this.btnFitHeight);
            this.panel1.Controls.Add(this.btnZoomIn);
            this.panel1.Controls.Add(this.btnZoomOut);
            this.panel1.Controls.Add(this.btnGotoPreviousPage);
            this.panel1.Controls.Add(this.btnGotoLastPage);
            this.panel1.Controls.Add(this.btnGotoNextPage);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = EmbeddedResources.ReadPackedString(6099);
            this.panel1.Size = new System.Drawing.Size(730, 39);
            this.panel1.TabIndex = 1;
            // 
            // btnVerify
            // 
            this.btnVerify.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVerify.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnVerify.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnVerify.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnVerify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnVerify.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVerify.Image = Properties.Resources.verify;
            this.btnVerify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnVerify.Location = new System.Drawing.Point(624, 3);
            this.btnVerify.Name = EmbeddedResources.ReadPackedString(6137);
            this.btnVerify.Size = new System.Drawing.Size(98, 31);
            this.btnVerify.TabIndex = 3;
            this.btnVerify.Text = EmbeddedResources.ReadPackedString(6156);
            this.btnVerify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnVerify.UseVisualStyleBackColor = true;
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6173))));
            this.label1.Location = new System.Drawing.Point(121, 6);
            this.label1.Name = EmbeddedResources.ReadPackedString(6198);
            this.label1.Size = new System.Drawing.Size(10, 24);
            this.label1.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6211))));
            this.label4.Location = new System.Drawing.Point(395, 6);
            this.label4.Name = EmbeddedResources.ReadPackedString(3749);
            this.label4.Size = new System.Drawing.Size(10, 24);
            this.label4.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6236))));
            this.label3.Location = new System.Drawing.Point(304, 6);
            this.label3.Name = EmbeddedResources.ReadPackedString(6261);
            this.label3.Size = new System.Drawing.Size(10, 24);
            this.label3.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject(EmbeddedResources.ReadPackedString(6274))));
            this.label2.Location = new System.Drawing.Point(212, 6);
            this.label2.Name = EmbeddedResources.ReadPackedString(6299);
            this.label2.Size = new System.Drawing.Size(10, 24);
            this.label2.TabIndex = 2;
            // 
            // lbTotalPage
            // 
            this.lbTotalPage.AutoSize = true;
            this.lbTotalPage.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTotalPage.Location = new System.Drawing.Point(177, 10);
            this.lbTotalPage.Name = EmbeddedResources.ReadPackedString(6312);
            this.lbTotalPage.Size = new System.Drawing.Size(22, 16);
            this.lbTotalPage.TabIndex = 2;
            this.lbTotalPage.Text = "/ 0  ";
            // 
            // cmbPage
            // 
            this.cmbPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cmbPage.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6335), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbPage.Location = new System.Drawing.Point(137, 6);
            this.cmbPage.Multiline = true;
            this.cmbPage.Name = EmbeddedResources.ReadPackedString(6366);
            this.cmbPage.Size = new System.Drawing.Size(37, 25);
            this.cmbPage.TabIndex = 1;
            this.cmbPage.Text = "0";
            this.cmbPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.cmbPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPage_KeyPress);
            this.cmbPage.Leave += new System.EventHandler(this.cmbPage_Leave);
            // 
            // btnSign
            // 
            this.btnSign.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSign.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnSign.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnSign.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnSign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSign.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(6124), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSign.Image = Properties.Resources.sign;
            this.btnSign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSign.Location = new System.Drawing.Point(497, 3);
            this.btnSign.Name = EmbeddedResources.ReadPackedString(6395);
            this.btnSign.Size = new System.Drawing.Size(117, 31);
            this.btnSign.TabIndex = 0;
            this.btnSign.Text = EmbeddedResources.ReadPackedString(6410);
            this.btnSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSign.UseVisualStyleBackColor = true;
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnRotate
            // 
            this.btnRotate.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnRotate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnRotate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnRotate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRotate.Image = Properties.Resources.ic_rotation;
            this.btnRotate.Location = new System.Drawing.Point(408, 3);
            this.btnRotate.Name = EmbeddedResources.ReadPackedString(6433);
            this.btnRotate.Size = new System.Drawing.Size(32, 31);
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
            this.btnFitWidth.Location = new System.Drawing.Point(357, 3);
            this.btnFitWidth.Name = EmbeddedResources.ReadPackedString(6456);
            this.btnFitWidth.Size = new System.Drawing.Size(32, 31);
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
            this.btnFitHeight.Location = new System.Drawing.Point(319, 3);
            this.btnFitHeight.Name = EmbeddedResources.ReadPackedString(6479);
            this.btnFitHeight.Size = new System.Drawing.Size(32, 31);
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
            this.btnZoomIn.Location = new System.Drawing.Point(266, 3);
            this.btnZoomIn.Name = EmbeddedResources.ReadPackedString(6500);
            this.btnZoomIn.Size = new System.Drawing.Size(32, 31);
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
            this.btnZoomOut.Location = new System.Drawing.Point(228, 3);
            this.btnZoomOut.Name = EmbeddedResources.ReadPackedString(6519);
            this.btnZoomOut.Size = new System.Drawing.Size(32, 31);
            this.btnZoomOut.TabIndex = 0;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
            // 
            // btnGotoPreviousPage
            // 
            this.btnGotoPreviousPage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnGotoPreviousPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnGotoPreviousPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnGotoPreviousPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGotoPreviousPage.Image = Properties.Resources.arrowup32;
            this.btnGotoPreviousPage.Location = new System.Drawing.Point(8, 3);
            this.btnGotoPreviousPage.Name = EmbeddedResources.ReadPackedString(6540);
            this.btnGotoPreviousPage.Size = new System.Drawing.Size(32, 31);
            this.btnGotoPreviousPage.TabIndex = 0;
            this.btnGotoPreviousPage.UseVisualStyleBackColor = true;
            this.btnGotoPreviousPage.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnGotoLastPage
            // 
            this.btnGotoLastPage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnGotoLastPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnGotoLastPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnGotoLastPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGotoLastPage.Image = Properties.Resources.icon_last_page;
            this.btnGotoLastPage.Location = new System.Drawing.Point(84, 3);
            this.btnGotoLastPage.Name = EmbeddedResources.ReadPackedString(6559);
            this.btnGotoLastPage.Size = new System.Drawing.Size(32, 31);
            this.btnGotoLastPage.TabIndex = 0;
            this.btnGotoLastPage.UseVisualStyleBackColor = true;
            this.btnGotoLastPage.Click += new System.EventHandler(this.btnGotoLastPage_Click);
            // 
            // btnGotoNextPage
            // 
            this.btnGotoNextPage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.btnGotoNextPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnGotoNextPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gray;
            this.btnGotoNextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGotoNextPage.Image = Properties.Resources.arrowdown32;
            this.btnGotoNextPage.Location = new System.Drawing.Point(46, 3);
            this.btnGotoNextPage.Name = EmbeddedResources.ReadPackedString(6590);
            this.btnGotoNextPage.Size = new System.Drawing.Size(32, 31);
            this.btnGotoNextPage.TabIndex = 0;
            this.btnGotoNextPage.UseVisualStyleBackColor = true;
            this.btnGotoNextPage.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 39);
            this.panel2.Name = EmbeddedResources.ReadPackedString(6613);
            this.panel2.Size = new System.Drawing.Size(730, 276);
            this.panel2.TabIndex = 2;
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
            this.splitContainer1.Panel1.Controls.Add(this.panel3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Size = new System.Drawing.Size(730, 276);
            this.splitContainer1.SplitterDistance = 217;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblNote);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.treeView1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = EmbeddedResources.ReadPackedString(6665);
            this.panel3.Size = new System.Drawing.Size(215, 274);
            this.panel3.TabIndex = 1;
            // 
            // lblNote
            // 
            this.lblNote.BackColor = System.Drawing.Color.Ivory;
            this.lblNote.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblNote.Location = new System.Drawing.Point(0, 173);
            this.lblNote.Name = EmbeddedResources.ReadPackedString(6702);
            this.lblNote.Size = new System.Drawing.Size(215, 101);
            this.lblNote.TabIndex = 5;
            this.lblNote.Text = EmbeddedResources.ReadPackedString(6715);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.SystemColors.Control;
            this.panel4.Controls.Add(this.lblTitle);
            this.panel4.Controls.Add(this.btnHide);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = EmbeddedResources.ReadPackedString(7113);
            this.panel4.Size = new System.Drawing.Size(215, 21);
            this.panel4.TabIndex = 4;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font(EmbeddedResources.ReadPackedString(2738), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTitle.Location = new System.Drawing.Point(8, 4);
            this.lblTitle.Name = EmbeddedResources.ReadPackedString(7148);
            this.lblTitle.Size = new System.Drawing.Size(110, 13);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = EmbeddedResources.ReadPackedString(7161);
            // 
            // btnHide
            // 
            this.btnHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnHide.FlatAppearance.BorderSize = 0;
            this.btnHide.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnHide.Image = Properties.Resources.collapse;
            this.btnHide.Location = new System.Drawing.Point(195, 2);
            this.btnHide.Name = EmbeddedResources.ReadPackedString(7194);
            this.btnHide.Size = new System.Drawing.Size(16, 16);
            this.btnHide.TabIndex = 0;
            this.btnHide.UseVisualStyleBackColor = true;
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Indent = 16;
            this.treeView1.Location = new System.Drawing.Point(0, 20);
            this.treeView1.Name = EmbeddedResources.ReadPackedString(7229);
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowLines = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new System.Drawing.Size(215, 157);
            this.treeView1.TabIndex = 3;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(EmbeddedResources.ReadPackedString(7256)))) ?? Properties.Resources.signatureImages;
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, EmbeddedResources.ReadPackedString(7301));
            this.imageList1.Images.SetKeyName(1, EmbeddedResources.ReadPackedString(7322));
            this.imageList1.Images.SetKeyName(2, EmbeddedResources.ReadPackedString(7339));
            this.imageList1.Images.SetKeyName(3, EmbeddedResources.ReadPackedString(7358));
            // 
            // PdfViewer4Cmnt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(675, 315);
            this.Name = EmbeddedResources.ReadPackedString(7379);
            this.Size = new System.Drawing.Size(730, 315);
            this.Resize += new System.EventHandler(this.PdfViewer_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
