/*
 * Renders the open PDF as one picture box in the right panel of a split container, with one
 * hidden, hand-cursor label per signature read from the file, and turns mouse actions on that
 * picture box into add-signature and add-comment events. LoadDocument drives the flow: it closes
 * the previous document, reads page sizes, computes the layout, builds a ThumbnailBuilder, reads
 * the signatures, then rebuilds the panel's controls and refreshes the view. The mouse handlers
 * share state. canGoBack marks a single-click placement, while canGoForward marks a drag selection
 * whose start point is held in selectionBounds, renderGeneration and lastPageIndex. On mouse up,
 * pixel coordinates are scaled by the image-to-page size ratio, mapped by the page rotation and
 * raised through signatureAdded or commentAdded, after which both flags are cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Paging;
using VELTARACrypto;

namespace VELTARA.PdfViewer
{
    /// <summary>
    /// The control for view PDF file
    /// </summary>
    public partial class PdfViewer : UserControl
    {
        /// <summary>
        /// Keeps currentPage within 0..pageCount and disables nextButton at the upper end and
        /// previousButton at 0. When pageCount is 0, currentPage becomes 0 and both buttons end up
        /// disabled.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            // The clamping runs first so the later checks see an in-range page. For example,
            // currentPage 7 with pageCount 5 becomes 5 and disables nextButton, and the block
            // after the interior check then enables previousButton.
            if (currentPage >= pageCount)
            {
                currentPage = pageCount;
                nextButton.Enabled = currentPage != pageCount;
            }
            else if (currentPage <= 0)
            {
                currentPage = 0;
                previousButton.Enabled = currentPage != 0;
            }

            // An interior page, such as 2 of 5, enables both buttons.
            if (currentPage < pageCount && pageCount > 0 && currentPage > 0)
            {
                nextButton.Enabled = currentPage != pageCount;
                previousButton.Enabled = currentPage != 0;
            }

            if (currentPage == pageCount && pageCount > 0 && currentPage > 0)
            {
                previousButton.Enabled = currentPage != 0;
            }

            if (currentPage == 0 && pageCount > 0)
            {
                nextButton.Enabled = currentPage != pageCount;
            }

            // With no pages, the first branch has already forced currentPage to 0, so both
            // expressions evaluate to false.
            if (pageCount == 0)
            {
                nextButton.Enabled = currentPage != pageCount;
                previousButton.Enabled = currentPage != 0;
            }
        }

        /// <summary>
        /// A null image leaves the box untouched. Otherwise the order is fixed: orientation swap,
        /// size fit, relocation, and only then the image is assigned.
        /// </summary>
        private static void SetPageImage(System.Drawing.Image currImage, ref PictureBox currPictureBox)
        {
            if (currImage != null)
            {
                SwapDimensionsForOrientation(ref currPictureBox, currImage);

                FitPictureBoxToImage(ref currPictureBox, currImage);

                ImageUtil.RecalcPageLocation(ref currPictureBox);

                currPictureBox.Image = currImage;
            }
        }

        /// <summary>
        /// The null branch reads the box's current Image, so that Image must already be set when no
        /// new image is passed.
        /// </summary>
        private static void FitPictureBoxToImage(ref PictureBox currPictureBox,
            System.Drawing.Image currImage)
        {
            if (currImage != null)
            {
                currPictureBox.Width = currImage.Width;
                currPictureBox.Height = currImage.Height;
            }
            else
            {
                currPictureBox.Width = currPictureBox.Image.Width;
                currPictureBox.Height = currPictureBox.Image.Height;
            }
        }

        /// <summary>
        /// The locals hold the transposed sizes, and the test fires when box and image differ in
        /// orientation. For example, a 600x800 box with a 1000x500 image gives _heightBox 600 &lt;
        /// _widthBox 800 and _heightImage 1000 &gt; _widthImage 500, so the box becomes 800x600.
        /// </summary>
        private static void SwapDimensionsForOrientation(ref PictureBox currPictureBox,
            System.Drawing.Image currImage)
        {
            int _widthBox = currPictureBox.Height;
            int _heightBox = currPictureBox.Width;
            int _widthImage = currImage.Height;
            int _heightImage = currImage.Width;
            if (_heightBox > _widthBox && _heightImage < _widthImage ||
                _heightBox < _widthBox && _heightImage > _widthImage)
            {
                currPictureBox.Width = _widthBox;
                currPictureBox.Height = _heightBox;
            }
        }

        private void RenderPageAndSignatures()
        {
            // The children are disposed from the last index down, because a disposed control
            // leaves the collection and a forward loop would skip entries. Clear then empties
            // whatever remains.
            splitContainer.Panel2.SuspendLayout();
            for (int i = splitContainer.Panel2.Controls.Count - 1; i >= 0; i--)
                splitContainer.Panel2.Controls[i].Dispose();
            splitContainer.Panel2.Controls.Clear();

            var _pbDocument = new PictureBox();
            _pbDocument.Name = "pbDocument";
            this.splitContainer.Panel2.Controls.Add(_pbDocument);
            _pbDocument.SizeMode = PictureBoxSizeMode.StretchImage;
            _pbDocument.Dock = DockStyle.Fill;
            // These sizes subtract the system scrollbar sizes from the panel. Dock is already
            // Fill, so layout may override them once it resumes.
            _pbDocument.Height = this.splitContainer.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            _pbDocument.Width = this.splitContainer.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            _pbDocument.Location = new Point(0, 0);
            _pbDocument.MouseUp += picImage_MouseUp;
            _pbDocument.Paint += DrawSelectionRectangle;
            _pbDocument.MouseDown += BeginSelection;
            _pbDocument.MouseMove += UpdateSelectionRectangle;
            // Each label is named after its signature field so that OnSignatureLabelClick can pass
            // the name to the verifier. Its width and height come from Position[4] and
            // Position[5]. It starts hidden at the origin, so its placement and visibility are set
            // elsewhere.
            foreach (PdfSignatureInfo pdfSignature in signatures)
            {
                Label _Lblsigned = new Label();
                _Lblsigned.Name = pdfSignature.SignatureName;
                _Lblsigned.AutoSize = false;
                _Lblsigned.Visible = false;
                _Lblsigned.BackColor = System.Drawing.Color.Transparent;
                _Lblsigned.Width = (int)pdfSignature.Position[4];
                _Lblsigned.Height = (int)pdfSignature.Position[5];
                _Lblsigned.Location = new Point(0, 0);
                _Lblsigned.Cursor = Cursors.Hand;
                _Lblsigned.MouseMove += HighlightSignatureLabel;
                _Lblsigned.MouseLeave += UnhighlightSignatureLabel;
                _Lblsigned.MouseClick += OnSignatureLabelClick;
                splitContainer.Panel2.Controls.Add(_Lblsigned);
            }

            splitContainer.Panel2.ResumeLayout();

            // Records the panel width at the time of this rebuild, for comparison elsewhere.
            lastPanelWidth = splitContainer.Panel2.Width;
        }

        private void HighlightSignatureLabel(object sender, MouseEventArgs e)
        {
            var _btn = (Label)sender;
            _btn.BorderStyle = BorderStyle.Fixed3D;
        }

        private void UnhighlightSignatureLabel(object sender, EventArgs e)
        {
            var _btn = (Label)sender;
            _btn.BorderStyle = BorderStyle.None;
        }

        private void OnSignatureLabelClick(object sender, MouseEventArgs e)
        {
            // Signature clicks are ignored while a placement or selection mode is active. Any
            // failure in opening the verifier is shown to the user instead of propagating.
            if (canGoBack || canGoForward)
                return;

            try
            {
                var _lblVerifyError = (Label)sender;
                string _fieldName = _lblVerifyError.Name;
                ShowVerifierDialog(_fieldName);
            }
            catch (Exception _ex)
            {
                DialogResult _resultMB = MessageBox.Show(_ex.Message, "Thông báo từ hệ thống", MessageBoxButtons.OK,
                    MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Parent is cast to Form, so this throws unless the control sits directly on a form.
        /// TopMost is set to false while the modal verifier is open and to true afterwards,
        /// regardless of its earlier value.
        /// </summary>
        private void ShowVerifierDialog(string _fieldName)
        {
            ((Form)this.Parent).TopMost = false;
            var _frmVerifier = new frmVerifier(currentFileName, _fieldName, allowOnlineChecking, allowOcspChecking,
                additionalCrls);

            var _resultVerify = _frmVerifier.ShowDialog();
            _frmVerifier.Dispose();
            ((Form)this.Parent).TopMost = true;
        }

        /// <summary>
        /// pageIndex is 1-based; page 1 reads pages[0], and 0 would throw.
        /// </summary>
        private SizeF GetPageSize(int pageIndex)
        {
            return pages[pageIndex - 1].PageRealSizeAfterRot;
        }

        private void LoadDocument(string filePath, int pageShow, float zoomX, ZoomType zoomTypeIndex)
        {
            // The previous document is closed before any new state is assigned. If loading then
            // fails, the viewer is left closed rather than showing the old file.
            Close();
            try
            {
                currentFileName = filePath;
                var _pageSizes = PdfRenderer.GetPageSize(filePath, Rotation);
                pages = ComputeLayout(_pageSizes, viewType);
                // pageCount is taken from the number of page sizes returned, and the
                // ThumbnailBuilder below is sized by it.
                pageCount = _pageSizes.Length;
                renderer = new ThumbnailBuilder(filePath, pageCount, new PageSettings(GetPagesPerRow(),
                    this.ViewType, pageSpacing, Rotation, zoomX), false
                );

                // Signatures must be read before RenderPageAndSignatures, which creates one label
                // per entry.
                signatures = ReadSignatures(filePath);
                currentPage = pageShow;
                RenderPageAndSignatures();

                // The lookup relies on the control name assigned in RenderPageAndSignatures.
                var _pbDocument = FindPageBox("pbDocument");
                ImageUtil.RecalcPageLocation(ref _pbDocument);
                _pbDocument.Refresh();
                RefreshPageView();
                SetViewerEnabled(false);
                if (fileLoaded != null)
                {
                    fileLoaded(this, EventArgs.Empty);
                }

                // isDocumentOpen is set only after every step above succeeds. Either catch below
                // shows a message box instead of rethrowing.
                isDocumentOpen = true;
            }
            catch (AccessViolationException)
            {
                DialogResult _result = MessageBox.Show(
                    "Không thể đọc tài liệu, có thể tài liệu đó đã được bảo vệ, đề nghị đóng ứng dụng và thử lại", "Lỗi",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            catch (Exception)
            {
                DialogResult _result = MessageBox.Show(
                    "Không thể đọc tài liệu, không phải định dạng PDF hoặc tài liệu PDF bị bảo vệ", "Lỗi",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Raises the add-signature event for the clicked point or the dragged rectangle
        /// </summary>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (canGoBack)
            {
                var _pb = sender as PictureBox;
                try
                {
                    // Returning here still runs the finally block, so the placement mode is
                    // cleared even when nothing is raised.
                    if (this.Parent.Tag == null) return;
                    SizeF _size = GetPageSize(currentPage);
                    if (_pb == null) return;
                    // These ratios are image pixels per page unit. For example, an image width of
                    // 1224 on a 612-wide page gives 2, so a click at X 300 maps to 150.
                    var _ratioQuantityW = _pb.Image.Width / _size.Width;
                    var _ratioQuantityH = _pb.Image.Height / _size.Height;
                    int _pdfX = 20, _pdfY = 100;
                    switch (pageRotation)
                    {
                        // In this case the value derived from X goes to _pdfY and the value
                        // derived from Y goes to _pdfX.
                        case ImageRotation.Rotation0:
                            _pdfY = (int)(e.X / _ratioQuantityW);
                            _pdfX = (int)(e.Y / _ratioQuantityH);
                            break;
                        case ImageRotation.Rotation90:
                            _pdfX = (int)((_pb.Image.Width - e.X) / _ratioQuantityW);
                            _pdfY = (int)(e.Y / _ratioQuantityH);
                            break;
                        case ImageRotation.Rotation180:
                            _pdfY = (int)((_pb.Image.Width - e.X) / _ratioQuantityW);
                            _pdfX = (int)((_pb.Image.Height - e.Y) / _ratioQuantityH);
                            break;
                        // Y is flipped against the page height. With height 792, ratio 2 and e.Y
                        // 200, _pdfY = 792 - 100 = 692.
                        case ImageRotation.Rotation270:
                        default:
                            _pdfX = (int)(e.X / _ratioQuantityW);
                            _pdfY = (int)(_size.Height - (e.Y / _ratioQuantityH));
                            break;
                    }

                    // If Parent.Tag differs from the embedded string, an exception leaves the
                    // handler after the finally block runs and no event is raised.
                    if (!((string)this.Parent.Tag).Equals(EmbeddedStrings.ReadString(4121)))
                        throw new Exception(EmbeddedStrings.ReadString(6360));
                    if (signatureAdded != null)
                    {
                        // Placement uses a fixed 150 by 80 size.
                        signatureAdded(this, new AddSignatureEventArgs(currentPage, _pdfX, _pdfY, 150, 80,
                            (int)pageRotation));
                    }
                }
                finally
                {
                    canGoForward = false;
                    canGoBack = false;
                    commentButton.Enabled = true;
                    signButton.Enabled = true;
                    _pb.Cursor = Cursors.Default;
                    _pb.Invalidate();
                    splitContainer.Panel2.Focus();
                }
            }

            else if (canGoForward)
            {
                var _picDialog = sender as PictureBox;
                try
                {
                    SizeF _size = GetPageSize(currentPage);
                    if (_picDialog == null)
                        return;
                    // A click without a drag leaves the size empty. Returning here still clears
                    // the mode in the finally block.
                    if (selectionBounds.Size.IsEmpty)
                        return;
                    var _ratioW = _picDialog.Image.Width / _size.Width;
                    var _ratioH = _picDialog.Image.Height / _size.Height;
                    int _pdfX = 20, _pdfY = 100;
                    int _PdfWidth = 0, _pdfHeight = 0;
                    switch (pageRotation)
                    {
                        case ImageRotation.Rotation0:
                            // renderGeneration and lastPageIndex hold the mouse-down X and Y
                            // stored by BeginSelection. The extents are end minus start, so
                            // dragging up or left yields negative sizes.
                            _pdfY = (int)(renderGeneration / _ratioW);
                            _pdfX = (int)(lastPageIndex / _ratioH);
                            _pdfHeight = (int)((e.X - renderGeneration) / _ratioW);
                            _PdfWidth = (int)((e.Y - lastPageIndex) / _ratioH);
                            break;
                        case ImageRotation.Rotation90:
                            _pdfX = (int)((_picDialog.Image.Width - e.X) / _ratioW);
                            _pdfY = (int)(lastPageIndex / _ratioH);
                            _PdfWidth = (int)((e.X - renderGeneration) / _ratioW);
                            _pdfHeight = (int)((e.Y - lastPageIndex) / _ratioH);
                            break;
                        case ImageRotation.Rotation180:
                            _pdfY = (int)((_picDialog.Image.Width - e.X) / _ratioW);
                            _pdfX = (int)((_picDialog.Image.Height - e.Y) / _ratioH);
                            _pdfHeight = (int)((e.X - renderGeneration) / _ratioW);
                            _PdfWidth = (int)((e.Y - lastPageIndex) / _ratioH);
                            break;
                        case ImageRotation.Rotation270:
                        default:
                            _pdfX = (int)(renderGeneration / _ratioW);
                            _pdfY = (int)(_size.Height - (e.Y / _ratioH));
                            _PdfWidth = (int)((e.X - renderGeneration) / _ratioW);
                            _pdfHeight = (int)((e.Y - lastPageIndex) / _ratioH);
                            break;
                    }

                    // The comment event needs both a subscriber and a non-null Parent.Tag, and the
                    // same Tag check as in placement can throw.
                    if (commentAdded != null && this.Parent.Tag != null)
                    {
                        if (!((string)this.Parent.Tag).Equals(EmbeddedStrings.ReadString(4121)))
                            throw new Exception(EmbeddedStrings.ReadString(6360));
                        commentAdded(this, new AddSignatureEventArgs(currentPage, _pdfX, _pdfY, _PdfWidth,
                            _pdfHeight, (int)pageRotation));
                    }
                }
                finally
                {
                    // Clearing the selection and both flags ends the comment mode, so the next
                    // mouse move no longer draws a rectangle.
                    selectionBounds = Rectangle.Empty;
                    this.Cursor = Cursors.Default;
                    canGoForward = false;
                    canGoBack = false;
                    commentButton.Enabled = true;
                    signButton.Enabled = true;
                    _picDialog.Invalidate();
                    splitContainer.Panel2.Focus();
                }
            }
        }

        private void BeginSelection(object sender, MouseEventArgs e)
        {
            if (canGoForward)
            {
                // Only the location is set here, and UpdateSelectionRectangle grows the size from
                // it.
                selectionBounds.Location = e.Location;
                renderGeneration = e.X;
                lastPageIndex = e.Y;
            }

            // The panel takes focus on every mouse down, whichever mode is active.
            splitContainer.Panel2.Select();
            splitContainer.Panel2.Focus();
        }

        private void UpdateSelectionRectangle(object sender, MouseEventArgs e)
        {
            if (canGoForward)
            {
                this.Cursor = Cursors.Cross;
                if (e.Button == MouseButtons.Left)
                {
                    // The size is measured from the start point and can be negative when dragging
                    // left or up.
                    selectionBounds.Size = new Size(e.X - selectionBounds.X, e.Y - selectionBounds.Y);
                }
            }

            ((PictureBox)sender).Invalidate();
        }

        private void DrawSelectionRectangle(object sender, PaintEventArgs e)
        {
            if (canGoForward)
            {
                if (!selectionBounds.IsEmpty)
                {
                    int _x = selectionBounds.X;
                    int _y = selectionBounds.Y;
                    int _w = selectionBounds.Width;
                    int _h = selectionBounds.Height;
                    // Negative extents are normalized to a positive rectangle. A start of
                    // (100,100) with size (-40,-30) draws at (60,70) with size 40 by 30.
                    if (_w < 0)
                    {
                        _x += _w;
                        _w = -_w;
                    }

                    if (_h < 0)
                    {
                        _y += _h;
                        _h = -_h;
                    }

                    e.Graphics.DrawRectangle(Pens.Red, new Rectangle(_x, _y, _w, _h));
                }
            }
        }

        private PictureBox FindPageBox(string controlName)
        {
            // The search is recursive and returns the first match. If no control has that name,
            // indexing [0] throws.
            return (PictureBox)splitContainer.Panel2.Controls.Find(controlName, true)[0];
        }
    }
}
