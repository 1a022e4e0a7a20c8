/*
 * Implements the viewer's public commands: page navigation, zooming, rotation and opening a PDF,
 * plus the rendering step they all lead to. The navigation methods write a target into the
 * page-number box or call the next/previous click handlers, so every page change goes through
 * those handlers. OpenFile resets the viewer and then calls LoadDocument, which reads page sizes,
 * builds the ThumbnailBuilder and reads signature fields with iText before UpdateControlStates
 * renders the current page. The zoom methods change renderedDocument.Settings.Scale, which
 * RenderPage reads for its next bitmap, and Rotate repeats the load sequence with the new
 * rotation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Paging;
using VELTARACrypto;

namespace VELTARA.PdfViewer
{
	public partial class PdfViewerSigner : UserControl
	{
		/// <summary>
		/// Every navigation method returns at once while no document is loaded, so none of them
		/// touch the page box of an empty viewer.
		/// </summary>
		public void GotoFirstPage()
		{
			if (!this.hasDocument)
			{
				return;
			}
			this.pageNumberBox.Text = "1";
			this.HandlePageNumberChanged(null, null);
		}

		public void GotoLastPage()
		{
			if (!this.hasDocument)
			{
				return;
			}
			this.pageNumberBox.Text = this.pageCount.ToString();
			this.HandlePageNumberChanged(null, null);
		}

		public void GotoNextPage()
		{
			if (!this.hasDocument)
			{
				return;
			}
			this.HandleNextPageClick(null, null);
		}

		public void GotoPage(int page)
		{
			if (!this.hasDocument)
			{
				return;
			}
			// No range check happens here; the requested number goes into the page box as text,
			// and HandlePageNumberChanged handles it as if the user had typed it.
			this.pageNumberBox.Text = page.ToString();
			this.HandlePageNumberChanged(null, null);
		}

		public void GotoPreviousPage()
		{
			if (!this.hasDocument)
			{
				return;
			}
			this.HandlePreviousPageClick(null, null);
		}

		/// <summary>
		/// Fits the current page to the panel width in two passes. Example: client width 824, no
		/// vertical scrollbar and padded width 800 give a first factor of 1.03. If the page height
		/// at that factor plus the vertical gap reaches the panel height, a scrollbar will appear,
		/// so its width (say 17) is reserved. The 24-pixel margin is then added, giving (824 - 41)
		/// / 800 ≈ 0.979.
		/// </summary>
		public void ZoomToWidth()
		{
			Application.DoEvents();
			int num = (!this.splitContainer.Panel2.VerticalScroll.Visible) ? 0 : SystemInformation.VerticalScrollBarWidth;
			float num2 = (float)(this.splitContainer.Panel2.ClientSize.Width - num) / this.PageInfos[this.currentPage - 1].PaddedSize.Width;
			PageMetrics pageMetrics = this.PageInfos[this.currentPage - 1];
			if (num == 0 && pageMetrics.BaseSize.Height * num2 + (float)pageMetrics.VerticalGap >= (float)this.splitContainer.Panel2.ClientSize.Height)
			{
				num += SystemInformation.VerticalScrollBarWidth;
			}
			num += 24;
			num2 = (float)(this.splitContainer.Panel2.ClientSize.Width - num) / this.PageInfos[this.currentPage - 1].PaddedSize.Width;
			// Zoom sets ZoomType to None, so FitWidth has to be assigned after it.
			this.Zoom(num2);
			this.ZoomType = ZoomType.FitWidth;
		}

		/// <summary>
		/// Mirrors ZoomToWidth along the other axis, reserving room for a horizontal scrollbar that
		/// the fitted width would cause. Unlike ZoomToWidth, it adds no fixed margin and does not
		/// pump messages first.
		/// </summary>
		public void ZoomToHeight()
		{
			int num = (!this.splitContainer.Panel2.HorizontalScroll.Visible) ? 0 : SystemInformation.HorizontalScrollBarHeight;
			float num2 = (float)(this.splitContainer.Panel2.ClientSize.Height - num) / this.PageInfos[this.currentPage - 1].PaddedSize.Height;
			PageMetrics pageMetrics = this.PageInfos[this.currentPage - 1];
			if (num == 0 && pageMetrics.BaseSize.Width * num2 + (float)pageMetrics.HorizontalGap >= (float)this.splitContainer.Panel2.ClientSize.Width)
			{
				num += SystemInformation.HorizontalScrollBarHeight;
			}
			num2 = (float)(this.splitContainer.Panel2.ClientSize.Height - num) / this.PageInfos[this.currentPage - 1].PaddedSize.Height;
			this.Zoom(num2);
			this.ZoomType = ZoomType.FitHeight;
		}

		public void ZoomIn()
		{
			Application.DoEvents();
			// The scale is clamped after the step. For example, with scale 1.0, step 0.25 and
			// maxZoom 1.1, the result is 1.1 rather than 1.25.
			this.renderedDocument.Settings.Scale += this.zoomStep;
			if (this.renderedDocument.Settings.Scale > this.maxZoom)
			{
				this.renderedDocument.Settings.Scale = this.maxZoom;
			}
			PictureBox picturebox = this.FindPageBox(this.currentPage.ToString());
			ImageUtil.PictureBoxZoomIn(ref picturebox);
			picturebox.Refresh();
			this.UpdateControlStates();
			this.zoomMode = ZoomType.None;
		}

		public void ZoomOut()
		{
			Application.DoEvents();
			// Clamped from below at minZoom in the same way ZoomIn clamps from above.
			this.renderedDocument.Settings.Scale -= this.zoomStep;
			if (this.renderedDocument.Settings.Scale < this.minZoom)
			{
				this.renderedDocument.Settings.Scale = this.minZoom;
			}
			PictureBox picturebox = this.FindPageBox(this.currentPage.ToString());
			ImageUtil.PictureBoxZoomOut(ref picturebox);
			picturebox.Refresh();
			this.UpdateControlStates();
			this.ZoomType = ZoomType.None;
		}

		public void Zoom(float zoomFactor)
		{
			Application.DoEvents();
			// The factor is applied as given, with no minZoom or maxZoom clamp.
			this.renderedDocument.Settings.Scale = zoomFactor;
			PictureBox picturebox = this.FindPageBox(this.currentPage.ToString());
			ImageUtil.PictureBoxZoomActual(ref picturebox);
			picturebox.Refresh();
			this.UpdateControlStates();
			this.ZoomType = ZoomType.None;
		}

		/// <summary>
		/// Opens the file with iText and returns one PdfSignatureInfo per signature name, in the
		/// order SignatureUtil reports them. Any failure, including opening or parsing errors, is
		/// rethrown wrapped in an Exception whose message carries the inner message.
		/// </summary>
		private List<PdfSignatureInfo> ReadSignatures(string fileName)
		{
			List<PdfSignatureInfo> list = new List<PdfSignatureInfo>();
			List<PdfSignatureInfo> result;
			try
			{
				using (iText.Kernel.Pdf.PdfDocument pdfDocument = new iText.Kernel.Pdf.PdfDocument(new iText.Kernel.Pdf.PdfReader(fileName)))
				{
					// Passing true makes iText create an AcroForm when the document has none, so
					// acroForm is not null for a file without a form.
					iText.Forms.PdfAcroForm acroForm = iText.Forms.PdfAcroForm.GetAcroForm(pdfDocument, true);
					iText.Signatures.SignatureUtil signatureUtil = new iText.Signatures.SignatureUtil(pdfDocument);
					IList<string> signatureNames = signatureUtil.GetSignatureNames();
					for (int i = 0; i < signatureNames.Count; i++)
					{
						PdfSignatureInfo pdfSignatureInfo = new PdfSignatureInfo();
						string text = signatureNames[i];
						pdfSignatureInfo.SignatureName = text;
						pdfSignatureInfo.CoverWholeDocument = signatureUtil.SignatureCoversWholeDocument(text);
						IList<iText.Kernel.Pdf.Annot.PdfWidgetAnnotation> widgets = acroForm.GetField(text).GetWidgets();
						// Only the first widget sets the page and rectangle. A signature with no
						// widgets keeps Page and Position unset, and UpdateControlStates then
						// skips placing its label because of its catch.
						if (widgets != null && widgets.Count > 0)
						{
							iText.Kernel.Geom.Rectangle rectangle = widgets[0].GetRectangle().ToRectangle();
							int pageNumber = pdfDocument.GetPageNumber(widgets[0].GetPage());
							pdfSignatureInfo.Page = pageNumber;
							// The order is left, top, width, height in PDF user space, where top
							// is the upper edge measured up from the bottom of the page;
							// UpdateControlStates depends on this order.
							pdfSignatureInfo.Position = new float[]
							{
								rectangle.GetLeft(),
								rectangle.GetTop(),
								rectangle.GetWidth(),
								rectangle.GetHeight()
							};
						}
						list.Add(pdfSignatureInfo);
					}
					result = list;
				}
			}
			catch (Exception innerException)
			{
				throw new Exception("Can not get the CTS Information => Error: " + innerException.Message, innerException);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the layout, renderer and signature list for the new rotation through the same
		/// steps as LoadDocument, except that currentPage is left as it was.
		/// </summary>
		public void Rotate(ImageRotation rot)
		{
			this.Rotation = rot;
			SizeF[] array = PdfRenderer.GetPageSizes(this.pdfPath, this.Rotation);
			this.pageInfos = this.LayoutPages(array, this.viewType);
			this.pageCount = array.Length;
			this.renderedDocument = new ThumbnailBuilder(this.pdfPath, this.pageCount, new PageSettings(this.GetPagesPerRow(), this.ViewType, this.renderDpi, this.Rotation, EmbeddedNumbers.ReadSingle(6759)), true);
			this.signatures = this.ReadSignatures(this.pdfPath);
			this.BuildPageControls();
			PictureBox picBox = this.FindPageBox("");
			ImageUtil.RecalcPageLocation(ref picBox);
			picBox.Refresh();
			this.UpdateControlStates();
		}

		/// <summary>
		/// Only the direct children of the two panels are switched; controls nested deeper keep
		/// their own Enabled value.
		/// </summary>
		private void SetControlsEnabled(bool enabled)
		{
			using (IEnumerator<Control> enumerator = Enumerable.Cast<Control>(this.headerPanel.Controls).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Control control = enumerator.Current;
					control.Enabled = enabled;
				}
			}
			using (IEnumerator<Control> enumerator2 = Enumerable.Cast<Control>(this.contentPanel.Controls).GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					Control control2 = enumerator2.Current;
					control2.Enabled = enabled;
				}
			}
		}

		private void HandleIgnoredEvent(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Returns every document field to its empty state and disables the panel controls. The
		/// forced collection lets the dropped renderer and page data be collected at once rather
		/// than at the next normal collection.
		/// </summary>
		private void ResetViewer()
		{
			Application.DoEvents();
			this.pdfPath = string.Empty;
			this.currentPage = 1;
			this.renderedDocument = null;
			this.pageCount = 1;
			this.previousPage = 1;
			this.pageInfos = null;
			this.zoomMode = ZoomType.None;
			this.hasDocument = false;
			this.pageNumberBox.Text = "0";
			this.filenameLabel.Text = "/0";
			this.splitContainer.Panel1Collapsed = true;
			this.outlineTree.Nodes.Clear();
			this.SetControlsEnabled(false);
			GC.Collect();
		}

		public void OpenFile(string pdfFilename, bool addNumber = false, bool addDate = false, bool addSign = true)
		{
			// A missing file throws before any viewer state is changed.
			if (!File.Exists(pdfFilename))
			{
				throw new Exception("Can not open the file");
			}
			try
			{
				this.addSignButton.Visible = addSign;
				this.addDateButton2.Visible = addDate;
				this.addNumberButton.Visible = addNumber;
				this.ResetViewer();
				this.pdfPath = pdfFilename;
				this.hasDocument = true;
				try
				{
					this.LoadDocument(pdfFilename);
				}
				catch
				{
					// A failed load leaves the viewer partly filled, so it is reset again before
					// the exception is passed on.
					this.ResetViewer();
					throw;
				}
				this.SetControlsEnabled(true);
				// The fileLoaded event is raised only after LoadDocument has succeeded.
				if (this.fileLoaded != null)
				{
					this.fileLoaded(this, EventArgs.Empty);
				}
				this.hasDocument = true;
				// When opened without the sign button, the document goes straight to
				// RunSuspectCheck.
				if (!addSign)
				{
					this.RunSuspectCheck(null, null);
				}
			}
			catch (AccessViolationException innerException)
			{
				// An access violation from native rendering is rethrown as an ordinary Exception
				// whose message comes from EmbeddedStrings.
				throw new Exception(EmbeddedStrings.ReadString(3748), innerException);
			}
			catch (Exception value)
			{
				throw value;
			}
		}

		private void LoadDocument(string fileName)
		{
			SizeF[] array = PdfRenderer.GetPageSizes(fileName, this.Rotation);
			this.pageInfos = this.LayoutPages(array, this.viewType);
			this.pageCount = array.Length;
			this.renderedDocument = new ThumbnailBuilder(fileName, this.pageCount, new PageSettings(this.GetPagesPerRow(), this.ViewType, this.renderDpi, this.Rotation, EmbeddedNumbers.ReadSingle(6807)), true);
			this.signatures = this.ReadSignatures(fileName);
			// Loading always starts on page 1, unlike Rotate.
			this.currentPage = 1;
			this.BuildPageControls();
			PictureBox picBox = this.FindPageBox("");
			ImageUtil.RecalcPageLocation(ref picBox);
			picBox.Refresh();
			this.UpdateControlStates();
		}

		private void UpdateControlStates()
		{
			// The add buttons are enabled only on the last page, and addDateButton only away from
			// page 1. For a one-page document this means the three add buttons are enabled and
			// addDateButton is disabled.
			this.isSelectionActive = (this.currentPage != 1);
			this.addSignButton.Enabled = (this.currentPage == this.pageCount);
			this.addDateButton2.Enabled = (this.currentPage == this.pageCount);
			this.addNumberButton.Enabled = (this.currentPage == this.pageCount);
			this.addDateButton.Enabled = this.isSelectionActive;
			PictureBox picturebox = this.FindPageBox(this.currentPage.ToString());
			// Pages are re-rendered and signature labels repositioned only when currentPage
			// differs from previousPage; otherwise the current image is reapplied as it is.
			if (this.previousPage != this.currentPage)
			{
				this.UpdatePageButtons();
				this.UpdatePageStatus();
				Image image = this.RenderPage(this.currentPage, ref picturebox);
				ImageUtil.ApplyRotation(ref image, (int)this.Rotation);
				this.SetPageImage(image, ref picturebox);
				picturebox.Refresh();
				using (List<PdfSignatureInfo>.Enumerator enumerator = this.signatures.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						PdfSignatureInfo current = enumerator.Current;
						Label label = this.FindSignatureLabel(current.SignatureName);
						if (this.currentPage == current.Page)
						{
							try
							{
								SizeF sizeF = this.GetPageSize(this.currentPage);
								// The scale factors map PDF points to image pixels. Example: a
								// 600×800 page rendered at 1200×1600 gives num = num2 = 2.
								float num = (float)picturebox.Image.Width / sizeF.Width;
								float num2 = (float)picturebox.Image.Height / sizeF.Height;
								int y = 0;
								int x = 0;
								int num3 = 0;
								int num4 = 0;
								Rectangle rectangle = new Rectangle((int)current.Position[0], (int)current.Position[1], (int)current.Position[2], (int)current.Position[3]);
								// In every branch y is the horizontal offset and x the vertical
								// one, matching new Point(y, x) below; num3 is the label width and
								// num4 its height.
								switch (this.rotation)
								{
								case ImageRotation.Rotation90:
									x = (int)(num2 * (float)rectangle.Left);
									y = (int)(num * (float)rectangle.Top);
									num3 = (int)(num * (float)rectangle.Height);
									num4 = (int)(num2 * (float)rectangle.Width);
									y -= num3;
									break;
								case ImageRotation.Rotation180:
									y = (int)(num * (float)rectangle.Left);
									x = (int)(num2 * (float)rectangle.Top);
									num3 = (int)(num * (float)rectangle.Width);
									num4 = (int)(num * (float)rectangle.Height);
									// At 180°, the left offset is mirrored against the image width
									// and the top edge is moved up by the label height.
									y = picturebox.Image.Width - num3 - y;
									x -= num4;
									break;
								case ImageRotation.Rotation270:
									x = (int)(num2 * (float)rectangle.Left);
									y = (int)(num * (float)rectangle.Top);
									num3 = (int)(num * (float)rectangle.Height);
									num4 = (int)(num2 * (float)rectangle.Width);
									x = picturebox.Image.Height - num4 - x;
									y = picturebox.Image.Width - y;
									break;
								default:
									y = (int)(num * (float)rectangle.Left);
									x = (int)(num2 * (float)rectangle.Top);
									num3 = (int)(num * (float)rectangle.Width);
									num4 = (int)(num * (float)rectangle.Height);
									// The PDF y axis runs upward, so the top edge is flipped.
									// Continuing the example, a top of 700 scales to 1400 and
									// becomes 1600 − 1400 = 200 pixels from the image top.
									x = picturebox.Image.Height - x;
									break;
								}
								label.AutoSize = false;
								label.Visible = true;
								label.Parent = picturebox;
								label.BackColor = Color.Transparent;
								label.Width = num3;
								label.Height = num4;
								label.Location = new Point(y, x);
								label.Cursor = Cursors.Hand;
								// The continue skips the hide below, so only labels for signatures
								// on the current page stay visible.
								continue;
							}
							catch
							{
								continue;
							}
						}
						label.Visible = false;
					}
				}
				this.splitContainer.Panel2.Focus();
				// After a page change, the scroll position goes back to the top of the new page.
				this.splitContainer.Panel2.VerticalScroll.Value = 0;
				return;
			}
			this.SetPageImage(picturebox.Image, ref picturebox);
		}

		/// <summary>
		/// Renders the page bitmap at the current scale with a wait cursor shown. When called off
		/// the UI thread, the cursor changes are marshalled through Invoke, while the rendering
		/// itself runs on the calling thread.
		/// </summary>
		private Image RenderPage(int pageNumber, ref PictureBox pictureBox)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.ShowWaitCursor));
			}
			else
			{
				this.Cursor = Cursors.WaitCursor;
			}
			Bitmap result = PdfRenderer.RenderPageBitmap(this.pdfPath, pageNumber, this.renderedDocument.Settings.Scale);
			if (this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(this.ShowDefaultCursor));
				return result;
			}
			this.Cursor = Cursors.Default;
			return result;
		}
	}
}
