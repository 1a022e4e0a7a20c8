/*
 * Turns the viewer's toolbar, page-number box, split-panel and tree events into changes of state
 * shared across the partial class, such as currentPage, previousPage, rotation and zoom type. It
 * then calls RefreshPageView, the zoom methods, Rotate or VerifySignatures, which live elsewhere
 * in the class. ComputeLayout turns page sizes into PageMetrics rows: one row per page in
 * continuous view, otherwise side-by-side groups. Before moving to another page, the navigation
 * handlers save the old page in previousPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Paging;
using VELTARACrypto;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewer : UserControl
    {
        /// <summary>
        /// Searches Panel2 and all its descendants for controls with this name and casts the first
        /// match to Label. It returns null when nothing matches, because indexing the empty array
        /// throws, or when the first match is not a Label, because the cast throws.
        /// </summary>
        private Label FindLabel(string strId)
        {
            try
            {
                return (Label)splitContainer.Panel2.Controls.Find(strId, true)[0];
            }
            catch
            {
                return null;
            }
        }

        private PageMetrics[] ComputeLayout(SizeF[] pageSizeBox, ViewType viewType)
        {
            // GetPagesPerRow gives 1 in continuous view and 2 otherwise, so this clamp keeps a
            // one-page document at one page per row.
            int pagePerView = Math.Min(GetPagesPerRow(), pageSizeBox.Length);

            List<PageMetrics> boxs = new List<PageMetrics>();
            // Every row gets the same vertical offset, which is the top margin plus the bottom
            // margin.
            int verticalOffset = pageMargin.Top + pageMargin.Bottom;
            if (viewType == ViewType.Continuous)
            {
                foreach (SizeF pageSize in pageSizeBox)
                {
                    PageMetrics pageBox = new PageMetrics(pageSize, verticalOffset, EmbeddedNumbers.ReadSingle(4851));
                    boxs.Add(pageBox);
                }
            }
            else
            {
                int horizontOffset = (int)pageSpacing;
                // Besides this step, a grouped row adds pagePerView - 1 to i at its end, so the
                // pages already placed in that row are not visited again.
                for (int i = 0; i < pageSizeBox.Length; i += EmbeddedNumbers.ReadInt32(4895))
                {
                    // In TwoPage view the first page is placed alone in its own row, with no
                    // grouping.
                    if (i == 0 && viewType == ViewType.TwoPage)
                        boxs.Add(new PageMetrics(pageSizeBox[0], verticalOffset, EmbeddedNumbers.ReadSingle(4871)));
                    else
                    {
                        float totalPageWidth = EmbeddedNumbers.ReadSingle(4875);
                        float maxPageHeight = EmbeddedNumbers.ReadSingle(4879);
                        List<SizeF> pagesInView = new List<SizeF>();
                        // Collects up to pagePerView pages starting at i and stops at the array's
                        // end. For example, with 2 per row and 5 pages, the last row holds only
                        // index 4.
                        for (int j = i; j < i + pagePerView && j < pageSizeBox.Length; j += 1)
                        {
                            pagesInView.Add(pageSizeBox[j]);
                            totalPageWidth += pageSizeBox[j].Width;
                            // The row takes the height of its tallest page, while its width is the
                            // sum of the page widths added to the starting value.
                            if (pageSizeBox[j].Height >= maxPageHeight)
                            {
                                maxPageHeight = pageSizeBox[j].Height;
                            }
                        }
                        // The horizontal gap is one pageSpacing per gap between pages, truncated
                        // to int. For example, two pages with spacing 10.7 give 10, and a
                        // single-page row gives 0.
                        boxs.Add(new PageMetrics(new SizeF(totalPageWidth, maxPageHeight), verticalOffset, horizontOffset * (pagesInView.Count - 1)));
                        i += pagePerView - 1;
                    }
                }
            }

            return boxs.ToArray();
        }
        internal int GetPagesPerRow()
        {
            if (viewType != ViewType.Continuous)
                return 2;
            return 1;
        }

        private void RefreshPageControls()
        {
            // Shows a stored prefix followed by the total page count, and puts the current page
            // number in the input box.
            pageCountLabel.Text = EmbeddedStrings.ReadString(4183) + pageCount.ToString();
            pageNumberBox.Text = currentPage.ToString();
        }
        private void OnOpenClick(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();
            d.Multiselect = false;
            d.Filter = EmbeddedStrings.ReadString(4188);
            // Only a confirmed choice opens a file; the second argument to OpenFile is a stored
            // flag compared with zero.
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                    OpenFile(d.FileName, EmbeddedNumbers.ReadInt32(4915) != 0);
            }
        }

        private void OnNextClick(object sender, EventArgs e)
        {
            // Lets pending window messages run before the page state changes.
            Application.DoEvents();
            // Does nothing on the last page, so currentPage is never moved past pageCount here.
            if (currentPage >= pageCount)
                return;

            previousPage = currentPage;

            currentPage += EmbeddedNumbers.ReadInt32(4919);

            RefreshPageView();

        }

        private void OnPreviousClick(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Does nothing on page 1, so this handler never moves below the first page.
            if (currentPage <= 1)
                return;

            previousPage = currentPage;

            currentPage -= EmbeddedNumbers.ReadInt32(4927);

            RefreshPageView();

        }

        private void OnPageKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) parses the box straight into currentPage. Text that is not a
            // number sets it to 0, which is then clamped to 1, and values above pageCount are
            // clamped to pageCount. Focus then moves to Panel2, away from the box.
            if (e.KeyChar == 13)
            {
                int.TryParse(pageNumberBox.Text, out currentPage);

                if (currentPage <= 0)
                    currentPage = 1;
                if (currentPage > pageCount)
                    currentPage = pageCount;

                splitContainer.Panel2.Focus();
                e.Handled = true;
            }

            //Ngăn chặn các ký tự không phải số
            if (char.IsControl(e.KeyChar) == false)
            {
                // Swallows any non-control key that is not numeric, so only digits and editing
                // keys such as Backspace reach the box.
                if (char.IsNumber(e.KeyChar) == false)
                {
                    e.Handled = true;
                }
            }
        }

        private void OnPageNumberEntered(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Only a parsed number in 1..pageCount changes the page; any other input leaves
            // currentPage as it was. Unlike the other navigation paths, this one does not update
            // previousPage.
            int new_pageNum = currentPage;

            //nếu nhập vào là số thì
            if (int.TryParse(pageNumberBox.Text, out new_pageNum))
            {
                //nếu nhập vào là số nằm trong vùng hợp lệ
                if ((new_pageNum > 0) && (new_pageNum <= pageCount))
                {
                    currentPage = new_pageNum;
                    RefreshPageView();
                }
            }
        }

        private void OnZoomOutClick(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void OnZoomInClick(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void OnZoomHeightClick(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        private void OnZoomWidthClick(object sender, EventArgs e)
        {

            ZoomToWidth();
        }

        private void OnSignClick(object sender, EventArgs e)
        {
            // Puts the viewer into sign mode and sets the cursor on the current page's box to
            // match the current zoom.
            canGoBack = false;
            canGoForward = true;
            signButton.Enabled = true;
            commentButton.Enabled = false;
            PictureBox pb = FindPageBox(currentPage.ToString());
            SetCursorForZoom(pb, renderer.Settings.Zoom);
        }

        private void OnCommentClick(object sender, EventArgs e)
        {
            // Clears any selection rectangle before entering comment mode.
            selectionBounds = Rectangle.Empty;
            canGoBack = false;
            canGoForward = false;
            signButton.Enabled = true;
            commentButton.Enabled = false;

        }

        private void OnPanelResize(object sender, EventArgs e)
        {
            if (isDocumentOpen)
            {
                // Only FitWidth and Custom check that the looked-up box has an image; FitHeight
                // re-zooms without that check.
                PictureBox pb = FindPageBox(EmbeddedStrings.ReadString(3664));
                if (this.ZoomType == ZoomType.FitHeight)
                {
                    ZoomToHeight();
                }
                else if (this.ZoomType == ZoomType.FitWidth && pb.Image != null)
                {
                    ZoomToWidth();
                }
                else if (this.ZoomType == ZoomType.Custom && pb.Image != null)
                {
                    // Scales the zoom by the change in panel width. For example, zoom 1.0 with the
                    // panel going from 600 to 800 gives 1.333.
                    float newZoom = renderer.Settings.Zoom * splitContainer.Panel2.Width / lastPanelWidth;
                    Zoom(newZoom);
                }
            }
            // Updated on every resize, even with no document open, so the next ratio is always
            // taken against the latest width.
            lastPanelWidth = splitContainer.Panel2.Width;
        }

        private void OnRotateClick(object sender, EventArgs e)
        {
            // While the rotation's integer value is below the number of enum members, it is
            // advanced by a stored step; otherwise it wraps to a stored start value.
            if ((int)Rotation < Enum.GetValues(typeof(ImageRotation)).Length)
            {
                Rotation = (ImageRotation)((int)Rotation + EmbeddedNumbers.ReadInt32(4995));
            }
            else
            {
                Rotation = (ImageRotation)EmbeddedNumbers.ReadInt32(4999);
            }
            Rotate(Rotation);
        }

        private void OnVerifyClick(object sender, EventArgs e)
        {
            VerifySignatures();
        }

        private void OnPanelCollapseChanged(object sender, EventArgs e)
        {

            // Sets the collapse state from a stored flag, then re-applies the current zoom so the
            // pages fit the new panel width. savedZoomType is kept as it was before the Zoom call.
            splitContainer.Panel1Collapsed = EmbeddedNumbers.ReadInt32(5003) != 0;
            if (isDocumentOpen)
            {
                ZoomType oldZooming = savedZoomType;
                Zoom(CurrentZoom);
                savedZoomType = oldZooming;
            }

        }

        private void OnTreeNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A node's tag is either a CertInfo or a page number.
            if (e.Node.Tag == null) return;
            try
            {
                ((Form)this.Parent).TopMost = false;
                // For a CertInfo tag, shows the certificate dialog with the parent form's TopMost
                // turned off, and finally turns it back on. Any other tag makes the as-cast give
                // null, so reading X509 throws; the catch swallows that and control falls through
                // to the page-number path below.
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
                int newPage = currentPage;
                // The tag's text must parse as a page number within 1..pageCount.
                if (int.TryParse(e.Node.Tag.ToString(), out newPage) && (newPage > 0) && (newPage <= pageCount))
                {
                    previousPage = currentPage;
                    currentPage = newPage;
                    RefreshPageView();
                }
            }
            catch { }
        }

        private void OnLastPageClick(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Already on the last page means nothing to do, and previousPage is left unchanged.
            if (currentPage >= pageCount)
                return;
            previousPage = currentPage;

            currentPage = pageCount;
            RefreshPageView();
        }
    }
}
