/*
 * Event handlers for the PDF signing control. Page buttons, the page box and tree nodes move
 * currentPage within 1..pageCount, save previousPage, and call UpdateControlStates to refresh the
 * view. Zoom buttons and panel resizes forward to the zoom methods, and a resize re-applies the
 * active fit mode. Three handlers arm a placement mode on the current page's picture box by
 * setting renderGeneration and isSelectionActive, enabling a button and setting a cursor.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using VELTARACrypto;
using Org.BouncyCastle.X509;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewerSigner : UserControl
    {
        #region PRIVATE METHODS
        private void HandleNextPageClick(object sender, EventArgs e)
        {
            // Pending UI messages are processed before the page index is read and changed.
            Application.DoEvents();
            if (currentPage >= pageCount)
                return;

            // previousPage is saved before the move so later code can compare the old and new
            // pages.
            previousPage = currentPage;
            currentPage += 1;
            UpdateControlStates();
        }

        private void HandlePreviousPageClick(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (currentPage <= 1)
                return;

            previousPage = currentPage;
            currentPage -= 1;
            UpdateControlStates();
        }

        private void HandlePageNumberKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // TryParse writes straight into currentPage, so an unparsable entry becomes 0 and
                // the clamp below turns it into page 1; for example, "999" on a 12-page document
                // becomes 12.
                var r = int.TryParse(pageNumberBox.Text, out currentPage);
                if (currentPage <= 0)
                    currentPage = 1;
                else if (currentPage > pageCount)
                    currentPage = pageCount;
                splitContainer.Panel2.Focus();
                e.Handled = true;
            }

            // Only control keys such as backspace and digits reach the box; any other character is
            // swallowed.
            if (!char.IsControl(e.KeyChar)
                && !char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void HandlePageNumberChanged(object sender, EventArgs e)
        {
            Application.DoEvents();
            var tmp = currentPage;
            // Only values from 1 to pageCount are applied; other text leaves the current page as
            // it was.
            if (int.TryParse(pageNumberBox.Text, out tmp) && tmp > 0)
            {
                if (tmp <= pageCount)
                {
                    currentPage = tmp;
                    UpdateControlStates();
                }
            }
        }

        private void HandleZoomOutClick(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void HandleZoomInClick(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void HandleZoomHeightClick(object sender, EventArgs e)
        {
            ZoomToHeight();
        }

        private void HandleZoomWidthClick(object sender, EventArgs e)
        {
            ZoomToWidth();
        }

        private void ShowFirstPage(object sender, EventArgs e)
        {
            // Each of these three handlers enters a placement mode in the same way: the generation
            // counter restarts at 1, selection is turned on, the matching add button is enabled,
            // and the cursor is set on the box named after the current page number.
            renderGeneration = 1;
            isSelectionActive = true;
            addNumberButton.Enabled = true;

            PictureBox signaturePictureBox = FindPageBox(currentPage.ToString());
            SetAddTextCursor(signaturePictureBox, renderedDocument.Settings.ZoomFactor);
        }

        private void ShowPreviousPage(object sender, EventArgs e)
        {
            renderGeneration = 1;
            isSelectionActive = true;
            addDateButton2.Enabled = true;

            PictureBox signaturePictureBox = FindPageBox(currentPage.ToString());
            SetAddTextCursor(signaturePictureBox, renderedDocument.Settings.ZoomFactor);
        }

        private void ShowNextPage(object sender, EventArgs e)
        {
            renderGeneration = 1;
            isSelectionActive = true;
            addSignButton.Enabled = true;
            
            PictureBox signaturePictureBox = FindPageBox(currentPage.ToString());
            // Unlike the two handlers above, this one sets the signature cursor and then shows the
            // signature labels for the current page.
            SetSignatureCursor(signaturePictureBox, renderedDocument.Settings.ZoomFactor);
            UpdateSignatureLabels();
        }

        private void HandlePanelResize(object sender, EventArgs e)
        {
            if (hasDocument)
            {
                if ((int)ZoomType == (int) ZoomType.FitToHeight)
                {
                    ZoomToHeight();
                }
                else if ((int)ZoomType == (int)ZoomType.FitToWidth)
                {
                    PictureBox pictureBoxShow = FindPageBox("Document");
                    if (pictureBoxShow.Image != null)
                    {
                        ZoomToWidth();
                    }
                }
                else if ((int)ZoomType == (int)ZoomType.NoZoom)
                {
                    PictureBox pictureBoxShow = FindPageBox("Document");
                    if (pictureBoxShow.Image != null)
                    {
                        // lastPageIndex holds the panel width from the previous resize, so the
                        // zoom scales by the change in width; for example, zoom 1.0 with the width
                        // going from 800 to 1000 gives 1.25.
                        float ratio = renderedDocument.Settings.ZoomFactor * splitContainer.Panel2.Width / lastPageIndex;
                        Zoom(ratio);
                    }
                }
            }

            // The width is stored even without a document, so the next resize has a base to
            // compare against.
            lastPageIndex = splitContainer.Panel2.Width;
        }

        private void RotateClockwise(object sender, EventArgs e)
        {
            // Steps forward 90 degrees while the result is a defined ImageRotation member;
            // otherwise the rotation wraps back to 0.
            if (Enum.IsDefined(typeof(ImageRotation), (int)Rotation + 90))
            {
                Rotation = (ImageRotation)((int)Rotation + 90);
            }
            else
            {
                Rotation = (ImageRotation)0;
            }
            Rotate(Rotation);
        }

        private void RunSuspectCheck(object sender, EventArgs e)
        {
            // Signatures are verified and shown before the suspect scan of the file at pdfPath;
            // any exception from the scan is reported in the dialog below.
            VerifyAndShowSignatures();
            try
            {
                var suspects = PdfSuspectFinder.SuspectCheck(pdfPath);
            }
            catch (Exception ex)
            {
                var dialogResult = MessageBox.Show(@"Document is signed.  Signed documents cannot be reformatted." + ex.Message,
                    @"Reformat", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void HandlePanel1CollapsedChanged(object sender, EventArgs e)
        {
            // The handler toggles the panel itself, then re-zooms at the current level so the page
            // fits the new width.
            splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
            if (hasDocument)
            {
                ZoomType tmp = zoomMode;
                Zoom(CurrentZoom);
                // zoomMode is restored after Zoom so the mode chosen before the toggle is kept.
                zoomMode = tmp;
            }
        }

        private void HandleCertificateNodeClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node.Tag == null)
                return;
            try
            {
                ((Form)Parent).TopMost = false;
                // A tag that is not a CertInfo makes this cast throw; the exception is swallowed
                // and the tag is then tried as a page number below.
                X509Certificate2UI.DisplayCertificate((((CertInfo)(e.Node.Tag))).X509, this.Handle);
                return;
            }
            catch {}
            finally
            {
                ((Form)Parent).TopMost = true;
            }

            try
            {
                Application.DoEvents();
                var tmp = currentPage;
                if (int.TryParse(e.Node.Tag.ToString(), out tmp) && tmp > 0 && tmp <= pageCount)
                {
                    previousPage = currentPage;
                    currentPage = tmp;
                    UpdateControlStates();
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch{}

        }

        private void ShowLastPage(object sender, EventArgs e)
        {
            Application.DoEvents();
            if (currentPage >= pageCount)
                return;

            previousPage = currentPage;
            currentPage = pageCount;
            UpdateControlStates();
        }

        private void UpdateSignatureLabels()
        {
            Console.WriteLine("DefaultSearchedSignature");
            // Labels are only ever made visible here; labels for signatures on other pages are
            // left as they were.
            foreach (var info in signatures)
            {
                Console.WriteLine("DefaultSearchedSignature - Foreach  - Before");
                Label signatureLabel = FindSignatureLabel(info.SignatureName);

                if (currentPage == info.Page)
                {
                    signatureLabel.Visible = true;
                }
            }
        }
        #endregion
    }
}
