using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VELTARACrypto;
using Paging;

namespace VELTARA.PdfViewer
{
    public partial class PdfViewerSigner : UserControl
    {
        private void UpdatePageButtons()
        {
            if (currentPage >= pageCount)
            {
                currentPage = pageCount;
                zoomInButton.Enabled = false;
            }
            else if (currentPage <= 1)
            {
                currentPage = 1;
                zoomOutButton.Enabled = false;
            }

            if (currentPage < pageCount && pageCount > 1 && currentPage > 1)
            {
                zoomInButton.Enabled = true;
                zoomOutButton.Enabled = true;
            }

            if (currentPage == pageCount && pageCount > 1 && currentPage > 1)
            {
                zoomOutButton.Enabled = true;
            }

            if (currentPage == 1 && pageCount > 1)
            {
                zoomInButton.Enabled = true;
            }

            if (pageCount == EmbeddedNumbers.ReadInt32(6947))
            {
                zoomInButton.Enabled = false;
                zoomOutButton.Enabled = false;
            }
        }

        private static void SetPageImage(Image newImage, ref PictureBox picImage)
        {
            if (newImage != null)
            {
                SwapSizeIfRotated(ref picImage, newImage);
                FitPictureBoxToImage(ref picImage, newImage);
                ImageUtil.RecalcPageLocation(ref picImage);
                picImage.Image = newImage;
            }
        }

        private static void FitPictureBoxToImage(ref PictureBox picImage, Image newImage)
        {
            if (newImage != null)
            {
                picImage.Width = newImage.Width;
                picImage.Height = newImage.Height;
            }
            else
            {
                picImage.Width = picImage.Image.Width;
                picImage.Height = picImage.Image.Height;
            }
        }

        private static void SwapSizeIfRotated(ref PictureBox picImage, Image newImage)
        {
            int oldHeight = picImage.Height;
            int oldWidth = picImage.Width;

            int newHeight = newImage.Height;
            int newWidth = newImage.Width;

            if ((oldWidth > oldHeight && newWidth < newHeight) || (oldWidth < oldHeight && newWidth > newHeight))
            {
                picImage.Width = oldHeight;
                picImage.Height = oldWidth;
            }
        }

        #region
        /// <summary>
        /// method show signaturelabel to pdfviewer
        /// </summary>
        private void BuildPageControls()
        {
            // clear form
            splitContainer.Panel2.SuspendLayout();
            Control[] oldControls = new Control[splitContainer.Panel2.Controls.Count];
            splitContainer.Panel2.Controls.CopyTo(oldControls, 0);
            splitContainer.Panel2.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            PictureBox picImage = new PictureBox
            {
                Name = SIGNATURE_LABEL
            };
            splitContainer.Panel2.Controls.Add(picImage);

            //create imageBox
            picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            picImage.Dock = System.Windows.Forms.DockStyle.Fill;
            picImage.Height = splitContainer.Panel2.Height - SystemInformation.HorizontalScrollBarHeight;
            picImage.Width = splitContainer.Panel2.Width - SystemInformation.VerticalScrollBarWidth;
            picImage.Location = new Point(0, 0);
            picImage.MouseUp += new MouseEventHandler(picImage_MouseUp);

            //create label to signed in viewarea
            foreach (VELTARACrypto.PdfSignatureInfo signedSignature in signatures)
            {
                Label statusLabel = new Label
                {
                    Name = signedSignature.SignatureName,
                    AutoSize = false,
                    Visible = false,
                    BackColor = Color.Transparent,
                    Width = (int)signedSignature.Position[2],
                    Height = (int)signedSignature.Position[3],
                    Location = new Point(0, 0),
                    Cursor = Cursors.Hand
                };
                statusLabel.MouseMove += new MouseEventHandler(OnSignatureMouseMove);
                statusLabel.MouseLeave += new EventHandler(OnSignatureMouseLeave);
                statusLabel.MouseClick += new MouseEventHandler(OnSignatureMouseClick);

                splitContainer.Panel2.Controls.Add(statusLabel);
            }
            splitContainer.Panel2.ResumeLayout();
            lastPageIndex = splitContainer.Panel2.Width;
        }

        /// <summary>
        /// method changed border status label when mouse enter
        /// </summary>
        /// <param name="sender">label description current sign</param>
        /// <param name="e"></param>
        private void OnSignatureMouseMove(object sender, MouseEventArgs e)
        {
            ((Label)sender).BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// method changed border status label when mouse leave
        /// </summary>
        /// <param name="sender">label description current sign</param>
        /// <param name="e"></param>
        private void OnSignatureMouseLeave(object sender, EventArgs e)
        {
            ((Label)sender).BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// action click on a signature
        /// </summary>
        /// <param name="sender">label description current sign</param>
        /// <param name="e"></param>
        private void OnSignatureMouseClick(object sender, MouseEventArgs e)
        {
            if (isSelectionActive)
            {
                return;
            }
            try
            {
                string signatureName = ((Label)sender).Name;
                ShowVerifier(signatureName);
            }
            catch (Exception ex)
            {
                DialogResult exShow = MessageBox.Show(ex.Message, LANGUAGE_WARNING, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

        }
        
        private void ShowVerifier(string sigName)
        {
            ((Form)this.Parent).TopMost = false;
            using (frmVerifier frm = new frmVerifier(pdfPath, sigName, allowOnlineChecking, allowOcspChecking, additionalCrls))
            {
                frm.ShowDialog();
            }
            ((Form)this.Parent).TopMost = true;
        }

        private SizeF GetPageSize(int i)
        {
            return pageInfos[i - 1].BaseSize;
        }

        private void OpenDocument(string pdfFile, int currentPage, float scale, ZoomType zt)
        {
            Close();

            try
            {
                //Save file name is current file opening
                this.pdfPath = pdfFile;

                //Get all pdf file size per page
                SizeF[] fSizes = PdfRenderer.GetPageSizes(pdfFile, Rotation);

                //Get layout size per page
                pageInfos = LayoutPages(fSizes, viewType);

                //Get all page of PDF file
                pageCount = fSizes.Length;

                // get all image data
                renderedDocument = new ThumbnailBuilder(pdfFile, pageCount, new PageSettings(GetPagesPerRow(),
                    this.ViewType, renderDpi, Rotation, scale), EmbeddedNumbers.ReadInt32(7027) != 0);

                // get all list of signed
                signatures = ReadSignatures(pdfFile);

                // Save current page will be open
                this.currentPage = currentPage;

                // Rebuild picture layout
                BuildPageControls();

                //Get page picture box
                PictureBox p = FindPageBox(SIGNATURE_LABEL);
                ImageUtil.RecalcPageLocation(ref p);
                p.Refresh();

                UpdateControlStates();

                SetControlsEnabled(true);

                // catch finish open pdf file event
                if (fileLoaded != null)
                {
                    fileLoaded(this, EventArgs.Empty);
                }

                //Mark all action open queue have done
                hasDocument = true;
            }
            catch (AccessViolationException)
            {
                DialogResult dialogResult = 
                    MessageBox.Show(PARAMETER_NULL_OR_INVALID, ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
            catch (Exception)
            {
                DialogResult dialogResult = 
                    MessageBox.Show(OPEN_FILE_ERROR, ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Catch mouse event click on page picture
        /// </summary>
        /// <param name="sender">PictureBox description image of pdf file</param>
        /// <param name="e"></param>
        public void picImage_MouseUp(object sender, MouseEventArgs e)
        {
            if (isSelectionActive == false)
            {
                return;
            }
            PictureBox p = sender as PictureBox;
            try
            {
                if (this.Parent.Tag == null)
                {
                    return;
                }

                SizeF sizeOfProperty = GetPageSize(currentPage);
                if (p == null)
                {
                    return;
                }
                float percentWidth = p.Image.Width / sizeOfProperty.Width;
                float percentHeigth = p.Image.Height / sizeOfProperty.Height;

                int pointX = 0;
                int pointY = 0;
                switch (rotation)
                {
                    case ImageRotation.Rotate0:
                        pointY = (int)(e.X / percentWidth);
                        pointX = (int)(e.Y / percentHeigth);
                        break;
                    case ImageRotation.Rotate90:
                        pointX = (int)((p.Image.Width - e.X) / percentWidth);
                        pointY = (int)(e.Y / percentHeigth);
                        break;
                    case ImageRotation.Rotate180:
                        pointY = (int)((p.Image.Width - e.X) / percentWidth);
                        pointX = (int)((p.Image.Height - e.Y) / percentHeigth);
                        break;
                    default:
                        pointX = (int)(e.X / percentWidth);
                        pointY = (int)(sizeOfProperty.Height - (e.Y / percentHeigth));
                        break;

                }

                string str = (string)this.Parent.Tag;
                if (!str.Equals("signature"))
                    throw new Exception("Chỉ có thể thêm chữ ký");

                int mode = renderGeneration;
                if (mode == EmbeddedNumbers.ReadInt32(7067))
                {
                    if (dateAdded != null)
                        dateAdded(this, new AddSignatureEventArgs(currentPage, pointX, pointY,
                            EmbeddedNumbers.ReadInt32(7083), EmbeddedNumbers.ReadInt32(7087), (int)rotation));
                }
                else if (mode == EmbeddedNumbers.ReadInt32(7071))
                {
                    if (numberAdded != null)
                        numberAdded(this, new AddSignatureEventArgs(currentPage, pointX, pointY,
                            EmbeddedNumbers.ReadInt32(7075), EmbeddedNumbers.ReadInt32(7079), (int)rotation));
                }
                else if (signatureAdded != null)
                {
                    signatureAdded(this, new AddSignatureEventArgs(currentPage, pointX, pointY,
                        EmbeddedNumbers.ReadInt32(7091), EmbeddedNumbers.ReadInt32(7095), (int)rotation));
                }
            }
            finally
            {
                isSelectionActive = false;
                addSignButton.Enabled = true;
                addNumberButton.Enabled = true;
                addDateButton2.Enabled = true;
                p.Cursor = Cursors.Default;
                p.Invalidate();
                splitContainer.Panel2.Focus();
            }
        }

        private PictureBox FindPageBox(string name)
        {
            return splitContainer.Panel2.Controls.Find(SIGNATURE_LABEL, true)[0] as PictureBox;
        }

        private Label FindSignatureLabel(string name)
        {
            try
            {
                return splitContainer.Panel2.Controls.Find(name, true)[0] as Label;
            }
            catch
            {
                return null;
            }
        }

        private PageMetrics[] LayoutPages(SizeF[] pageSizes, ViewType viewType)
        {
            //set number of pages per row
            int pointOn = Math.Min(GetPagesPerRow(), pageSizes.Length);

            List<PageMetrics> lists = new List<PageMetrics>();
            int pixelsComponentY = this.pageMargin.Top + this.pageMargin.Bottom;

            if (viewType == ViewType.SinglePage)
            {
                foreach (SizeF size in pageSizes)
                {
                    PageMetrics signSize = new PageMetrics(size, pixelsComponentY, 0f);
                    lists.Add(signSize);
                }
            }
            else
            {
                int numberPageBreak = (int)renderDpi;

                for (int i = 0; i < pageSizes.Length; i += 1)
                {
                    if (i == 0 && viewType == ViewType.BookView)
                    {
                        lists.Add(new PageMetrics(pageSizes[0], pixelsComponentY, 0f));
                        continue;
                    }
                    float width = 0;
                    float height = 0;

                    List<SizeF> point = new List<SizeF>();

                    //collect the pages of one row
                    for (int j = i; j < i + pointOn && j < pageSizes.Length; j += 1)
                    {
                        point.Add(pageSizes[j]);
                        width += pageSizes[j].Width;

                        if (pageSizes[j].Height >= height)
                        {
                            height = pageSizes[j].Height;
                        }
                    }

                    //add row to array
                    lists.Add(new PageMetrics(new SizeF(width, height), pixelsComponentY, numberPageBreak * (point.Count - 1)));

                    //Find next row start
                    i = i + pointOn - 1;
                }
            }
            return lists.ToArray();
        }

        internal int GetPagesPerRow()
        {
            if (viewType != ViewType.SinglePage)
            {
                return EmbeddedNumbers.ReadInt32(7183);
            }
            return EmbeddedNumbers.ReadInt32(7187);
        }

        private void UpdatePageStatus()
        {
            filenameLabel.Text = PAGE_NUMBER + pageCount.ToString();
            pageNumberBox.Text = currentPage.ToString();
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Multiselect = false;
            dlgOpen.Filter = FILTER;
            if (dlgOpen.ShowDialog() == DialogResult.OK)
                OpenFile(dlgOpen.FileName, true, false, false);
        }
        #endregion
    }
}
