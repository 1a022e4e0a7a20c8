/*
 * Provides the viewer control's public commands (closing, page navigation, zoom and rotation,
 * opening a file) and the private steps that load a document and draw its current page. OpenFile
 * validates the path, clears state through ResetViewer, then LoadDocument reads page sizes, builds
 * the layout and the ThumbnailBuilder renderer, and collects signature data through iText before
 * the first render. Navigation methods act only while isDocumentOpen is true and go through the
 * same page-entry, next and previous handlers that the toolbar uses. Zoom methods change
 * renderer.Settings.Scale, resize the current page box and then call RefreshPageView.
 * RefreshPageView renders a page only when previousPage differs from currentPage, and it places a
 * label over each signature shown on that page.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iText.Forms;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Annot;
using iText.Signatures;
using Paging;
using VELTARACrypto;

#endregion

namespace VELTARA.PdfViewer
{
     public partial class PdfViewer : UserControl
    {

        #region CLOSE FILE

        /// <summary>
        /// Clears document state and the UI, disables the toolbar and raises fileClosed. Unlike
        /// ResetViewer it also empties the document panel and turns off its AutoScroll, but it
        /// leaves the signature tree alone.
        /// </summary>
        public void Close()
        {
            currentFileName = String.Empty;
            currentPage = 1;
            renderer = null;
            pageCount = 1;
            previousPage = EmbeddedNumbers.ReadInt32(4327);
            pages = null;
            savedZoomType = ZoomType.Manual;
            isDocumentOpen = false;

            pageNumberBox.Text = "1";
            pageCountLabel.Text = "1";
            splitContainer.Panel1Collapsed = true;
            // Removes everything hosted in the document panel, including the page boxes.
            splitContainer.Panel2.Controls.Clear();

            splitContainer.Panel2.AutoScroll = false;

            SetViewerEnabled(false);
            // Null check because the event has no handler until a subscriber attaches one.
            if (fileClosed != null)
            {
                fileClosed(this, EventArgs.Empty);
            }
            // Requests an immediate garbage collection once the renderer and page layout
            // references have been dropped.
            GC.Collect();
        }
        #endregion

        #region NAVIGATION

        /// <summary>
        /// Writes an embedded string into the page box and reuses the page-entry handler with null
        /// arguments, so the same path as typed input is used.
        /// </summary>
        public void GotoFirstPage()
        {
            if (isDocumentOpen)
            {
                pageNumberBox.Text = EmbeddedStrings.ReadString(3630);
                OnPageNumberEntered(null, null);
            }
        }

        /// <summary>
        /// The text is the page count, for example "12" for a twelve-page file, and it goes through
        /// the same handler as typed input.
        /// </summary>
        public void GotoLastPage()
        {
            if (isDocumentOpen)
            {
                pageNumberBox.Text = pageCount.ToString();
                OnPageNumberEntered(null, null);
            }
        }

        public void GotoNextPage()
        {
            if (isDocumentOpen)
            {
                OnNextClick(null, null);
            }
        }

        /// <summary>
        /// No range check is done here; the number goes to the page-entry handler as text.
        /// </summary>
        public void GotoPage(int page)
        {
            if (isDocumentOpen)
            {
                pageNumberBox.Text = page.ToString();
                OnPageNumberEntered(null, null);
            }
        }

        public void GotoPreviousPage()
        {
            if (isDocumentOpen)
            {
                OnPreviousClick(null, null);
            }
        }
        #endregion

        #region ZOOM PDF
        /// <summary>
        /// Fits the pdf display to the width of the document area Shows the whole width of the page in the document window and you all scrolling vertically on the page.
        /// </summary>
        public void ZoomToWidth()
        {
            // Lets pending window messages run before the panel's size and scrollbar state are
            // read.
            Application.DoEvents();

            // Reserves the scrollbar width when a vertical scrollbar is already showing.
            int scroll = splitContainer.Panel2.VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0;

            // A first estimate is the available width divided by the padded page width; for
            // example, 800 pixels over a padded width of 400 gives 2.0.
            float zoomFactor =
                (splitContainer.Panel2.ClientSize.Width - scroll) /
                Pages[currentPage - 1].PaddedSize.Width;
            // With no scrollbar yet, the page height at this estimate decides whether one will
            // appear; if page height plus gap reaches the panel height, the scrollbar width is
            // reserved too.
            if (scroll == 0)
            {
                if (Pages[currentPage - 1].BaseSize.Height * zoomFactor +
                    Pages[currentPage - 1].VerticalGap >=
                    splitContainer.Panel2.ClientSize.Height)
                {
                    scroll += SystemInformation.VerticalScrollBarWidth;
                }
            }
            // A fixed 30-pixel margin is added. For example, a width of 800 with a 17-pixel
            // scrollbar leaves 800 - 47 = 753 pixels for the page.
            scroll = scroll + 30;
            zoomFactor =
                (splitContainer.Panel2.ClientSize.Width - scroll) /
                Pages[currentPage - 1].PaddedSize.Width;
            // Zoom sets ZoomType to Manual, so FitWidth must be assigned after it.
            Zoom(zoomFactor);
            this.ZoomType = ZoomType.FitWidth;
        }

        /// <summary>
        /// Fits the pdf display to the height of the document area Shows the whole of a height of the page.
        /// </summary>
        public void ZoomToHeight()
        {
            // Same steps as ZoomToWidth with the axes swapped, using the horizontal scrollbar
            // height and no extra margin.
            int scroll = splitContainer.Panel2.HorizontalScroll.Visible ? SystemInformation.HorizontalScrollBarHeight : 0;

            float zoomFactor =
                (splitContainer.Panel2.ClientSize.Height - scroll) /
                Pages[currentPage - 1].PaddedSize.Height;
            if (scroll == 0)
            {
                if (Pages[currentPage - 1].BaseSize.Width * zoomFactor +
                    Pages[currentPage - 1].HorizontalGap >=
                    splitContainer.Panel2.ClientSize.Width)
                {
                    scroll += SystemInformation.HorizontalScrollBarHeight;
                }
            }
            // Recomputed with any scrollbar height reserved above.
            zoomFactor =
                (splitContainer.Panel2.ClientSize.Height - scroll) /
                Pages[currentPage - 1].PaddedSize.Height;
            Zoom(zoomFactor);
            // Assigned after Zoom because Zoom resets ZoomType to Manual.
            this.ZoomType = ZoomType.FitHeight;
        }

        /// <summary>
        /// Zoom In Pdf.
        /// </summary>
        public void ZoomIn()
        {
            Application.DoEvents();
            // Adds one step and clamps at maxZoomFactor. For example, with scale 1.9, step 0.25
            // and maximum 2.0, the sum 2.15 is cut to 2.0.
            renderer.Settings.Scale += zoomStep;
            if (renderer.Settings.Scale > maxZoomFactor)
            {
                renderer.Settings.Scale = maxZoomFactor;
            }

            // The current page's box is looked up by the page number as text.
            PictureBox image = FindPageBox(
                currentPage.ToString());
            ImageUtil.PictureBoxZoomIn(ref image);
            image.Refresh();
            RefreshPageView();
            // Only savedZoomType is set here; the ZoomType property is not assigned.
            savedZoomType = ZoomType.Manual;
        }

        /// <summary>
        /// Zoom Out PDF.
        /// </summary>
        public void ZoomOut()
        {
            Application.DoEvents();
            // Subtracts one step and clamps at minZoomFactor.
            renderer.Settings.Scale -= zoomStep;
            if (renderer.Settings.Scale < minZoomFactor)
            {
                renderer.Settings.Scale = minZoomFactor;
            }

            PictureBox image = FindPageBox(
                currentPage.ToString());
            ImageUtil.PictureBoxZoomOut(ref image);
            image.Refresh();
            RefreshPageView();
            // ZoomOut sets the ZoomType property, whereas ZoomIn writes savedZoomType.
            this.ZoomType = ZoomType.Manual;

        }

        /// <summary>
        /// Zoom certain size.
        /// </summary>
        /// <param name="zoomFactor"></param>
        public void Zoom(float zoomFactor)
        {
            Application.DoEvents();
            // The factor is applied as given, without the min/max clamp used by ZoomIn and
            // ZoomOut.
            renderer.Settings.Scale = zoomFactor;

            PictureBox image = FindPageBox(
                currentPage.ToString());
            ImageUtil.PictureBoxZoomActual(ref image);
            image.Refresh();
            RefreshPageView();
            this.ZoomType = ZoomType.Manual;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Opens the file with iText, takes its AcroForm without creating one, and builds one entry
        /// per signature name. Any failure is rethrown as an Exception whose message gets a prefix
        /// and whose inner exception is the original.
        /// </summary>
        private List<PdfSignatureInfo> ReadSignatures(string filePath)
        {
            List<PdfSignatureInfo> pdfSignInfos = new List<PdfSignatureInfo>();
            try
            {
                using (iText.Kernel.Pdf.PdfDocument pdfDoc = new iText.Kernel.Pdf.PdfDocument(new PdfReader(filePath)))
                {
                    // The false argument stops iText from adding a form to a document that has
                    // none.
                    PdfAcroForm form = PdfAcroForm.GetAcroForm(pdfDoc, false);
                    SignatureUtil signatureUtil = new SignatureUtil(pdfDoc);
                    IList<String> names = signatureUtil.GetSignatureNames();
                    for (int k = 0; k < names.Count; ++k)
                    {
                        PdfSignatureInfo pdfSignInfo = new PdfSignatureInfo();
                        string name = names[k];
                        pdfSignInfo.SignatureName = name;
                        // True when the signature covers the whole file, that is, when no later
                        // revision was appended after signing.
                        pdfSignInfo.CoverWholeDocument = signatureUtil.SignatureCoversWholeDocument(name);
                        IList<PdfWidgetAnnotation> widgets = form.GetField(name).GetWidgets();
                        // Signatures with no widget are still added, with Page and Position left
                        // unset.
                        if (widgets != null && widgets.Count > 0)
                        {

                            // Only the first widget is used for the on-screen position.
                            iText.Kernel.Geom.Rectangle pos = widgets[0].GetRectangle().ToRectangle();
                            int pageNum = pdfDoc.GetPageNumber(widgets[0].GetPage());
                            pdfSignInfo.Page = pageNum;

                            // Stored as left, top, width and height in PDF units. The origin is at
                            // the bottom left and y grows upward, which is why RefreshPageView
                            // flips y.
                            pdfSignInfo.Position = new float[4]
                            {
                                pos.GetLeft(),
                                pos.GetTop(),
                                pos.GetWidth(),
                                pos.GetHeight()
                            };
                        }
                        pdfSignInfos.Add(pdfSignInfo);
                    }
                    // Returning from inside the using block closes the iText document first.
                    return pdfSignInfos;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Can't read PDF file. Message: " + e.Message, e);
            }

        }

        /// <summary>
        /// Does the same work as LoadDocument with the new rotation, but keeps currentPage instead
        /// of going back to page 1.
        /// </summary>
        public void Rotate(ImageRotation rot)
        {
            Rotation = rot;
            SizeF[] size = PdfRenderer.GetSize(currentFileName, Rotation);
            this.pages = ComputeLayout(size, this.viewType);
            this.pageCount = size.Length;
            this.renderer = new ThumbnailBuilder(currentFileName, pageCount,
                new PageSettings(GetPagesPerRow(), this.ViewType, this.pageSpacing, Rotation,
                    EmbeddedNumbers.ReadSingle(4451)),
                EmbeddedNumbers.ReadInt32(4455) != 0);
            // Signatures are reread so their entries match the rebuilt renderer before
            // RenderPageAndSignatures runs.
            this.signatures = ReadSignatures(currentFileName);
            RenderPageAndSignatures();
            PictureBox Image = FindPageBox(EmbeddedStrings.ReadString(3664));
            ImageUtil.RecalcPageLocation(ref Image);
            Image.Refresh();
            RefreshPageView();
        }

        #region ENABLE PANEL SIGN
        /// <summary>
        /// Only the direct children of toolbarPanel are switched. WinForms makes nested controls
        /// follow their parent's Enabled state.
        /// </summary>
        private void SetViewerEnabled(bool isEnable)
        {
            System.Collections.IEnumerator ie =
                toolbarPanel.Controls.GetEnumerator();
            while (ie.MoveNext())
            {
                Control c = (Control)ie.Current;
                c.Enabled = isEnable;
            }
        }
        #endregion

        /// <summary>
        /// Empty handler: any event routed here does nothing.
        /// </summary>
        private void IgnoreEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clears the same fields as Close plus the signature tree. It neither empties the document
        /// panel nor raises fileClosed.
        /// </summary>
        private void ResetViewer()
        {
            Application.DoEvents();
            currentFileName = String.Empty;
            currentPage = 1;
            renderer = null;
            pageCount = 1;
            previousPage = EmbeddedNumbers.ReadInt32(4467);
            pages = null;
            savedZoomType = ZoomType.Manual;
            isDocumentOpen = false;

            pageNumberBox.Text = "1";
            pageCountLabel.Text = "1";
            splitContainer.Panel1Collapsed = true;
            signatureTree.Nodes.Clear();

            SetViewerEnabled(false);
            GC.Collect();
        }

        #region OPEN FILE

		/// <summary>
		/// Open the *.pdf file.
		/// </summary>
		/// <param name="pdfFilename">One filename</param>
        public void OpenFile(string pdfFilename, bool addSign = true)
        {
            // The check runs before any viewer state is touched, so a missing path leaves the
            // current document shown.
            if (!File.Exists(pdfFilename))
            {
                throw new Exception("File not found!");
            }
            try
            {
                signButton.Visible = addSign;
                ResetViewer();
                currentFileName = pdfFilename;
                // isDocumentOpen gates every navigation method. Its value during LoadDocument and
                // during fileLoaded handlers decides whether navigation calls made from them take
                // effect.
                isDocumentOpen = EmbeddedNumbers.ReadInt32(4487) != 0;
                LoadDocument(pdfFilename);
                SetViewerEnabled(true);

                if (fileLoaded != null)
                {
                    fileLoaded(this, EventArgs.Empty);
                }
                isDocumentOpen = EmbeddedNumbers.ReadInt32(4495) != 0;
                // When signing is not offered, verification runs right away through the verify
                // button's handler.
                if (!addSign)
                {
                    OnVerifyClick(null, null);
                }
            }
            catch (AccessViolationException e)
            {
                throw new Exception("Cann't read PDF file. Pdf file may be not PDF format, changed format or used by another applications!",e);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region LOAD FROM PATH
        private void LoadDocument(string filename)
        {
            // Page sizes come from PdfRenderer with the current rotation, and the page count is
            // the number of sizes returned.
            SizeF[] sizePdf = PdfRenderer.GetSize(filename, Rotation);

            this.pages = ComputeLayout(sizePdf, this.viewType);
            this.pageCount = sizePdf.Length;
            this.renderer = new ThumbnailBuilder(filename, pageCount,
                new PageSettings(GetPagesPerRow(), this.ViewType, this.pageSpacing, Rotation,
                    EmbeddedNumbers.ReadSingle(4499)),
                EmbeddedNumbers.ReadInt32(4503) != 0);
            // Signatures must be read before rendering, because RenderPageAndSignatures and
            // RefreshPageView go through the signatures list.
            this.signatures = ReadSignatures(filename);
            this.currentPage = 1;
            RenderPageAndSignatures();
            PictureBox Image = FindPageBox(EmbeddedStrings.ReadString(3664));
            ImageUtil.RecalcPageLocation(ref Image);
            Image.Refresh();
            RefreshPageView();
        }
        #endregion

        #region LOAD CURRENT PAGE
        /// <summary>
        /// Resets navigation flags, button states and the selection. It then either renders the
        /// current page and places signature labels, or reuses the image already in the page box.
        /// </summary>
        private void RefreshPageView()
        {
            this.canGoBack = false;
            this.canGoForward = false;
            this.signButton.Enabled = EmbeddedNumbers.ReadInt32(4519) != 0;
            this.commentButton.Enabled = EmbeddedNumbers.ReadInt32(4523) != 0;
            this.verifyButton.Enabled = EmbeddedNumbers.ReadInt32(4527) != 0;
            this.selectionBounds = Rectangle.Empty;
            PictureBox Image = FindPageBox(currentPage.ToString());
            // A full render happens only when the page differs from previousPage.
            if (this.previousPage != this.currentPage)
            {
                UpdateNavigationButtons();
                RefreshPageControls();
                Image image = this.RenderPage(this.currentPage, ref Image);
                // The rendered bitmap is rotated by the viewer's Rotation value.
                ImageUtil.ApplyRotation(ref image, (int)this.Rotation);
                SetPageImage(image, ref Image);
                Image.Refresh();
                // Each signature owns a label found by its name. Labels on the current page are
                // placed; all others are hidden.
                foreach (PdfSignatureInfo pdfSign in signatures)
                {
                    Label labelClick =
                        FindLabel(pdfSign.SignatureName);
                    if (this.currentPage == pdfSign.Page)
                    {
                        try
                        {
                            // Scale factors are pixels per PDF unit; for example, a 612-unit-wide
                            // page drawn 1224 pixels wide gives xscale 2.
                            SizeF sizeF = GetPageSize(this.currentPage);
                            float xscale = Image.Image.Width / sizeF.Width;
                            float yscale = Image.Image.Height / sizeF.Height;
                            var x = 0;
                            var y = 0;
                            var width = 0;
                            var height = 0;
                            Rectangle rec = new Rectangle(
                                (int)pdfSign.Position[0], (int)pdfSign.Position[1],
                                (int)pdfSign.Position[2], (int)pdfSign.Position[3]);
                            // Label placement follows pageRotation.
                            switch (pageRotation)
                            {
                                case ImageRotation.Rotate90:
                                    // Axes are swapped: the left edge maps to y and the top edge
                                    // to x, and x then moves left by the width. With xscale 2, top
                                    // 700 and height 50, x = 1400 - 100 = 1300.
                                    y = (int)(yscale * rec.Left);
                                    x = (int)(xscale * rec.Top);
                                    width = (int)(xscale * rec.Height);
                                    height = (int)(yscale * rec.Width);
                                    x -= width;
                                    break;
                                case ImageRotation.Rotate180:
                                    // x is mirrored across the image width. With image width 1224,
                                    // x 200 and width 100, x becomes 924, and y moves up by the
                                    // height.
                                    x = (int)(xscale * rec.Left);
                                    y = (int)(yscale * rec.Top);
                                    width = (int)(xscale * rec.Width);
                                    height = (int)(xscale * rec.Height);
                                    x = Image.Image.Width - width - x;
                                    y -= height;
                                    break;
                                case ImageRotation.Rotate270:
                                    y = (int)(yscale * rec.Left);
                                    x = (int)(xscale * rec.Top);
                                    width = (int)(xscale * rec.Height);
                                    height = (int)(yscale * rec.Width);
                                    // Axes are swapped as in the 90 case, then both coordinates
                                    // are mirrored against the image size.
                                    y = Image.Image.Height - height - y;
                                    x = Image.Image.Width - x;
                                    break;
                                default:
                                    // PDF y grows upward while image y grows downward. With image
                                    // height 1584, yscale 2 and top 700, y = 1584 - 1400 = 184.
                                    x = (int)(xscale * rec.Left);
                                    y = (int)(yscale * rec.Top);
                                    width = (int)(xscale * rec.Width);
                                    height = (int)(xscale * rec.Height);
                                    y = Image.Image.Height - y;
                                    break;
                            }

                            // The label is moved onto the page box with a transparent background
                            // and a hand cursor, covering the signature area.
                            labelClick.AutoSize = false;
                            labelClick.Visible = true;
                            labelClick.Parent = Image;
                            labelClick.BackColor = Color.Transparent;
                            labelClick.Width = width;
                            labelClick.Height = height;
                            labelClick.Location = new Point(x, y);
                            labelClick.Cursor = System.Windows.Forms.Cursors.Hand;
                        }
                        catch { }
                        continue;
                    }
                    labelClick.Visible = false;
                }
                // Focuses the document panel and scrolls to the top, so a newly shown page starts
                // at its first line.
                splitContainer.Panel2.Focus();
                splitContainer.Panel2.VerticalScroll.Value = 0;
                return;
            }
            // For the same page, the image in the box is set again through SetPageImage without a
            // new render.
            SetPageImage(Image.Image, ref Image);
        }
        #endregion

        #region LOAD CURRENT PAGE TO PICTUREBOX AND DISPLAY

        /// <summary>
        /// Shows a wait cursor during rendering and restores the default one afterwards, using
        /// Invoke when called off the UI thread. It loads page i at the renderer's current scale;
        /// RefreshPageView passes the 1-based currentPage.
        /// </summary>
        private Image RenderPage(int i, ref PictureBox image)
        {
            if (InvokeRequired)
            {
                Invoke(
                    ((MethodInvoker)
                     delegate { Cursor = Cursors.WaitCursor; }));
            }
            else
            {
                Cursor = Cursors.WaitCursor;
            }

            Bitmap bitmap = PdfRenderer.LoadBitmapPdf(currentFileName,
           i, renderer.Settings.Scale);

            if (InvokeRequired)
            {
                Invoke(
                    ((MethodInvoker)
                     delegate { Cursor = Cursors.Default; }));
                return bitmap;
            }
            else
            {
                Cursor = Cursors.Default;
                return bitmap;
            }
        }

        #endregion

        #endregion
    }
}
