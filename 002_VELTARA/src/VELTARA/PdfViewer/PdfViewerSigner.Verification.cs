/*
 * Verifies the digital signatures of the PDF at pdfPath and lists the results in outlineTree, one
 * top node per signature with child nodes for validity, signing certificate, timestamp and page. A
 * PdfVerifier built from the control's CRL list and online and OCSP flags produces the signature
 * infos, and PdfSuspectFinder adds a warning node when it reports findings. Each signature is
 * graded valid, invalid or suspicious from its SignatureValidity keys and timestamp state, and the
 * worst grade is passed to signatureVerified subscribers. A failure anywhere in verification shows
 * an error box instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iText.Signatures;
using iText.Kernel.Pdf;
using VELTARACrypto;
using iText.Forms;
using iText.Commons.Utils;
using iText.Kernel.Exceptions;


namespace VELTARA.PdfViewer {
    public partial class PdfViewerSigner : UserControl {
        /// <summary>
        /// Collapses the side panel, rebuilds outlineTree from scratch and raises signatureVerified
        /// once all signatures are listed; the wait cursor is always restored in the finally block.
        /// </summary>
        private void VerifyAndShowSignatures() {
			this.splitContainer.Panel1Collapsed = true;
			// Zoom may change zoomMode, so the mode is saved and put back after re-zooming to the
			// layout left by the collapsed panel.
			ZoomType oldZoomType = this.zoomMode;
			this.Zoom(this.CurrentZoom);
			this.zoomMode = oldZoomType;
			
			outlineTree.Nodes.Clear();
			Cursor = Cursors.WaitCursor;
			try {
				// Lets the form repaint before the verifier runs, since the work happens on the UI
				// thread.
				Application.DoEvents();
				List<PdfSignatureInfo> infos = new PdfVerifier(pdfPath) {
                    CrlURLs = this.additionalCrls,
                    OnlineCheckingAllowed = this.allowOnlineChecking,
                    OCSPCheckingAllowed = this.allowOcspChecking
                }.VerifySignature();
                // With no signature infos, a single node with image 0 is shown and the method
                // returns without raising signatureVerified.
                if (infos.Count==0){
                    string content = "Chữ ký trên tài liệu không hợp lệ!";
                    string imageUrl = "0";
                    string textColor = "0";
                    outlineTree.Nodes.Add(new TreeNode(content, int.Parse(imageUrl), int.Parse(textColor)));
					return;
                }

                // A null or empty result adds no node; otherwise the findings are serialized to
                // JSON and shown in one warning node.
                Dictionary<PDFSuspectType, string> errsspect = PdfSuspectFinder.SuspectCheck(pdfPath);
                if (errsspect != null)
                {
                    if (errsspect.Count > 0)
                    {
                        string content = "Chữ ký có dấu hiệu đáng ngờ: "+JsonUtil.SerializeToString(errsspect);
                        string imageUrl = "1";
                        string textColor = "0";
                        outlineTree.Nodes.Add(new TreeNode(content,int.Parse(imageUrl), int.Parse(textColor)));
                    }
                }

                // Worst grade over all signatures: 0 when every one is valid, 1 when any is
                // invalid, 2 when some are suspicious but none invalid.
                int totalValidSign = 0;

                #region fill signature tree, id: 20240630
                foreach (PdfSignatureInfo si in infos) {
                    Application.DoEvents();
                    TreeNode ndNode = new TreeNode();
                    TreeNode ndNodeVali = null;
					TreeNode ndChiTiet = null;
                    string showInfo = string.Empty;
                    string strDate = string.Empty;
                    CertInfo ci = null;
                    bool isErr = false;
                    bool isErrTime = false;
                    // If the signer certificate cannot be read, the text falls back to the
                    // placeholder and ci stays null.
                    try {
						ci = new CertInfo(si.SignerCertificate);
						showInfo = ci.ToString();
					} catch {
						showInfo = "Không xác nhận";
					}
					string nodeSign = string.Format("Chữ ký {0} thực hiện bởi {1}", si.SignatureName, showInfo);
					ndNode.Text = nodeSign;

                    ndChiTiet = new TreeNode("Thông tin chữ ký", 3, 4);

                    // The presence of a key in SignatureValidity, whatever its text, adds a node
                    // showing that text and marks the signature as erroneous.
                    if (si.SignatureValidity.ContainsKey(PdfSignatureValidity.VALID))
                    {
                        ndNodeVali = new TreeNode(si.SignatureValidity[PdfSignatureValidity.VALID], 5, 6);
                        ndChiTiet.Nodes.Add(ndNodeVali);
                        isErr = true;
                    }
                    else
                    {
						ndNodeVali = new TreeNode("Hợp lệ ", 16, 15);
						ndChiTiet.Nodes.Add(ndNodeVali);
					}
                    if (si.SignatureValidity.ContainsKey(PdfSignatureValidity.DCTM_CONTENT_ERROR))
                    {
                        ndNodeVali = new TreeNode("[DCTM]" + si.SignatureValidity[PdfSignatureValidity.DCTM_CONTENT_ERROR], 5, 6);
                        ndChiTiet.Nodes.Add(ndNodeVali);
                        isErr = true;
                    }
                    else
                    {
						ndNodeVali = new TreeNode("[DCTM]Hợp lệ", 16, 15);
						ndChiTiet.Nodes.Add(ndNodeVali);
					}

                    // A missing TSA certificate, or a VERIFICATE_ERROR key when one exists, marks
                    // only the timestamp as faulty.
                    if (si.TSACertificate == null)
                    {
						ndNodeVali = new TreeNode("Thừa nhận chậm", 8, 9);
						ndChiTiet.Nodes.Add(ndNodeVali);
						isErrTime = true;
					} else {
                        if (si.SignatureValidity.ContainsKey(PdfSignatureValidity.VERIFICATE_ERROR))
                        {
							ndNodeVali = new TreeNode("Dấu thời gian : " + si.SignatureValidity[PdfSignatureValidity.VERIFICATE_ERROR], 0, 0);
                            ndChiTiet.Nodes.Add(ndNodeVali);
                            isErrTime = true;
                        }
                        else
                        {
							ndNodeVali = new TreeNode("Dấu thời gian hợp lệ", 17, 17);
							ndChiTiet.Nodes.Add(ndNodeVali);
						}
                    }

                    ndNode.Nodes.Add(ndChiTiet);

                    // A content error outranks a timestamp problem; only a timestamp problem
                    // yields the suspicious grade.
                    if (isErr == false && isErrTime == false)
                    {
                        if (ndNode.ImageIndex != 20)
                        {
                            ndNode.ImageIndex = 11;
                            ndNode.SelectedImageIndex = 12;
						}
						ndChiTiet.Text = "Thông tin chữ ký - Hợp lệ";
                    }
                    else if (isErr == true)
                    {
                        // Set unconditionally, so an invalid signature fixes the result at 1 for
                        // the rest of the loop.
                        totalValidSign = 1;
                        ndNode.ImageIndex = 19;
                        ndNode.SelectedImageIndex = 20;
						ndChiTiet.Text = "Thông tin chữ ký - Không hợp lệ";
					}
                    else
                    {
                        // Only upgrades from 0, so a 1 already recorded stays; for example invalid
                        // then suspicious ends at 1, suspicious then invalid also ends at 1.
                        if (totalValidSign == 0)
                        {
                            totalValidSign = 2;
                        }
                        ndNode.ImageIndex = 5;
                        ndNode.SelectedImageIndex = 6;
						ndChiTiet.Text = "Thông tin chữ ký - Đáng nghi";
					}

					ndChiTiet = new TreeNode("Thông tin chứng thư số ký", 7, 7);
                    // A timestamp-service signature gets a marker node in place of the signing
                    // time.
                    if (!si.IsTsp)
                    {
						try {
							if (si.SignDate != DateTime.MinValue)
							{
								DateTime dt = si.SignDate;
								strDate = dt.ToString("dd/MM/yyyy HH:mm:ss");
							}
							else
							{
								strDate = "Không xác nhận";
							}
						} catch {
							strDate = "Không xác nhận";
						}
						ndNodeVali = new TreeNode(string.Format("Thời gian ký: {0}", strDate), 21, 21);
						ndChiTiet.Nodes.Add(ndNodeVali);
					}
                    else
                    {
						ndNodeVali = new TreeNode("Là dịch vụ dấu thời gian", 25, 25);
						ndChiTiet.Nodes.Add(ndNodeVali);
					}

                    ndNodeVali = new TreeNode(string.Format("Tổ chức phát hành:{0}", showInfo), 25, 25);
                    // Tag holds the CertInfo only when parsing succeeded and is null otherwise, so
                    // code reading this Tag must allow null.
                    ndNodeVali.Tag = showInfo.Equals("Không xác nhận", StringComparison.InvariantCultureIgnoreCase) ? null : ci;
					ndChiTiet.Nodes.Add(ndNodeVali);
					ndNode.Nodes.Add(ndChiTiet);

                    // The timestamp subtree is added only when the DCTM_TIMESTAMP_ERROR key is
                    // absent.
                    if (!si.SignatureValidity.ContainsKey(PdfSignatureValidity.DCTM_TIMESTAMP_ERROR))
                    {
                        ndChiTiet = new TreeNode("Dấu thời gian từ VELTARA Timestamp", 23, 24);
						try {
							if (si.TimestampDate != DateTime.MinValue) {
								DateTime dt = si.TimestampDate;
								strDate = dt.ToString("dd/MM/yyyy HH:mm:ss");
							} else {
								// Thrown so that a missing date and a formatting failure share the
								// same placeholder in the catch.
								throw new Exception("Không xác nhận");
							}
						} catch {
							strDate = "Không xác nhận";
						}
						ndNodeVali = new TreeNode(string.Format("Thời gian: {0}", strDate), 26, 26);
						ndChiTiet.Nodes.Add(ndNodeVali);
						if (!si.IsTsp)
						{
							try {
								// ci is reused for the TSA certificate, and its Tag below follows
								// the same null rule as the signer node.
								ci = new CertInfo(si.TSACertificate);
								showInfo = ci.ToString();
							} catch {
								showInfo = "Không xác nhận";
							}
							ndNodeVali = new TreeNode(string.Format("Tổ chức phát hành:{0}", showInfo), 24, 25);
							ndNodeVali.Tag = showInfo.Equals("Không xác nhận", StringComparison.InvariantCultureIgnoreCase) ? null : ci;
							ndChiTiet.Nodes.Add(ndNodeVali);
						}
						ndNode.Nodes.Add(ndChiTiet);
					}

					TreeNode ndTrang = new TreeNode();
                    try
                    {
                        ndTrang = new TreeNode(string.Format("Chữ ký tại trang : {0}", si.Page.ToString()), 18, 18);
                        // The page number is kept in Tag so a selected node can be mapped back to
                        // its page.
                        ndTrang.Tag = si.Page;
                        ndNode.Nodes.Add(ndTrang);
                    }
                    catch
                    {
                    }
					outlineTree.Nodes.Add(ndNode);


				}
                #endregion

                // Raised only after every signature has been added, carrying the grade computed
                // above.
                if (signatureVerified != null)
                {
                    signatureVerified(this, new SignatureVerifiedEventArgs(totalValidSign));
                }

            } catch (Exception) {
				MessageBox.Show("Tập tin chứa chữ ký đã bị hỏng hoặc đang bị ứng dụng khác sử dụng. Chữ ký không thể xác nhận.", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

        /// <summary>
        /// Releases the designer components container only on explicit disposal, then lets the base
        /// control release its handle.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
