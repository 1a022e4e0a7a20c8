/*
 * Verifies the digital signatures of the open PDF and shows the results as a tree in the control's
 * left panel. VerifySignatures runs a PdfVerifier configured with the viewer's CRL and online/OCSP
 * settings, then a separate suspect-content check on the same file. It builds one top-level node
 * per signature, with validity, signer, timestamp and page details. As it goes, it tracks a
 * worst-case status across all signatures and passes it to the signatureVerified event. The
 * Dispose override releases the designer components.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using iText.Kernel.Pdf;
using VELTARACrypto;
using iText.Commons.Utils;

namespace VELTARA.PdfViewer
{
	public partial class PdfViewer : UserControl
	{
		/// <summary>
		/// Runs on the UI thread; Application.DoEvents calls keep the form repainting during
		/// verification.
		/// </summary>
		private void VerifySignatures()
		{
			splitContainer.Panel1Collapsed = false;
			// Zoom is given the current zoom only to re-lay out the page now that Panel1 is
			// visible, and savedZoomType is put back afterwards so the call leaves it unchanged.
			ZoomType zoomType = savedZoomType;
			Zoom(CurrentZoom);
			savedZoomType = zoomType;
			signatureTree.Nodes.Clear();
			this.Cursor = Cursors.WaitCursor;
			
			try
			{
				Application.DoEvents();
				List<PdfSignatureInfo> sigs = new PdfVerifier(currentFileName)
				{
					CrlURLs = additionalCrls,
					OnlineCheckingAllowed = allowOnlineChecking,
					OCSPCheckingAllowed = allowOcspChecking,
				}.VerifySignature();
				
				// The early return still resets the cursor in finally, but signatureVerified is
				// not raised.
				if (sigs.Count <= 0)
				{
					signatureTree.Nodes.Add(new TreeNode("No signatures were found", 2, 3));
					return;
				}

				Dictionary<PDFSuspectType, string> suspectDic = PdfSuspectFinder.SuspectCheck(currentFileName);

				if (suspectDic != null)
				{
					if (suspectDic.Count > 0)
						signatureTree.Nodes.Add(new TreeNode("This file contains some suspect such as: " + JsonUtil.SerializeToString(suspectDic), 2, 3));
				}

				// Worst status over all signatures: 0 when all are fully valid, 1 when at least
				// one has a timestamp problem, 2 when any signature or chain is invalid. It is
				// never lowered: valid, then no-timestamp, then invalid gives 0, 1, 2; invalid,
				// then no-timestamp stays 2.
				int imageindex = 0;
				foreach (PdfSignatureInfo PdfSig in sigs)
				{
					Application.DoEvents();
					TreeNode tnTop = new TreeNode(), tn = null, tn1 = null;
					string Name = string.Empty, sDate = string.Empty;
					CertInfo certInfo = null;

					// Default valid value
					bool IsInvalid = false, IsTsaInvalid = false;

					// Extract information for signer certificate
					try
					{
						certInfo = new CertInfo(PdfSig.SignerCertificate);
						Name = certInfo.ToString();
					}
					catch
					{
						Name = "N/A";
					}
					
					string tnInfo = string.Format("Signer {0} {1}", PdfSig.SignatureName, Name);

					tnTop.Text = tnInfo;
					
					tn1 = new TreeNode("Signature Information", 4, 4);

					// A signature that is invalid shows the verifier's own message in place of the
					// unchanged-document text.
					if (PdfSig.SignatureValidity.ContainsKey(PdfSignatureValidity.SIGNATURE_INVALID))
					{
						tn = new TreeNode(PdfSig.SignatureValidity[PdfSignatureValidity.SIGNATURE_INVALID], 5, 5);
						tn1.Nodes.Add(tn);
						IsInvalid = true;
					}
					else
					{
						tn = new TreeNode("This document was not changed since signing", 0, 0);
						tn1.Nodes.Add(tn);
					}

					if (PdfSig.SignatureValidity.ContainsKey(PdfSignatureValidity.CHAIN_INVALID))
					{
						tn = new TreeNode("Certificates Chain Invalid: " + PdfSig.SignatureValidity[PdfSignatureValidity.CHAIN_INVALID], 7, 7);
						tn1.Nodes.Add(tn);
						IsInvalid = true;
					}
					else
					{
						tn = new TreeNode("Signer's certificate is from a trusted source", 0, 0);
						tn1.Nodes.Add(tn);
					}

					// Timestamp Certificate Validity Checking
					if (PdfSig.TSACertificate == null)
					{
						tn = new TreeNode("NO TIMESTAMP", 18, 18);
						tn1.Nodes.Add(tn);
						IsTsaInvalid = true;
					}
					else if (PdfSig.SignatureValidity.ContainsKey(PdfSignatureValidity.TSA_CHAIN_INVALID))
					{
						tn = new TreeNode("Timestamp Invalid: " + PdfSig.SignatureValidity[PdfSignatureValidity.TSA_CHAIN_INVALID], 20, 20);
						tn1.Nodes.Add(tn);
						IsTsaInvalid = true;
					}
					else
					{
						tn = new TreeNode("Timestamp is from a trusted source", 0, 0);
						tn1.Nodes.Add(tn);
					}

					tnTop.Nodes.Add(tn1);

					// Assign signature icon with correct image
					if (!IsInvalid && !IsTsaInvalid)
					{
						if (tnTop.ImageIndex != 1)
						{
							tnTop.ImageIndex = 1;
							tnTop.SelectedImageIndex = 1;
						}

						tn1.Text = "Signature is Valid";
					}
					else if (IsInvalid)
					{
						imageindex = 2;
						tnTop.ImageIndex = 16;
						tnTop.SelectedImageIndex = 16;
						
						tn1.Text = "Signature is not Valid";
					}
					else
					{
						if (imageindex < 1)
							imageindex = 1;
						
						tnTop.ImageIndex = 17;
						tnTop.SelectedImageIndex = 17;
						
						tn1.Text = "Signature is good but the document had been changed";
					}
					
					tn1 = new TreeNode("Signer Certificate", 9, 9);

					if (!PdfSig.IsTsp)
					{
						try
						{
							if (PdfSig.SignDate != DateTime.MinValue)
								sDate = PdfSig.SignDate.ToString("yyyy-MM-dd HH:mm:ss zzz");
							else
								sDate = "N/A";
						}
						catch
						{
							sDate = "N/A";
						}
						
						tn = new TreeNode(string.Format("SigningTime: {0}", sDate), 10, 10);
						tn1.Nodes.Add(tn);
					}
					else
					{
						tn = new TreeNode("RFC3161 - No SigningTime Available", 11, 11);
						tn1.Nodes.Add(tn);
					}

					tn = new TreeNode(string.Format("Signer Certificate: {0}", Name), 12, 12);
					// Tag holds the parsed certificate for later use and is null when parsing
					// failed; if CertInfo was built but ToString threw, the Tag is still null.
					tn.Tag = Name.Equals("N/A", StringComparison.CurrentCultureIgnoreCase) ? null : certInfo;
					
					tn1.Nodes.Add(tn);
					tnTop.Nodes.Add(tn1);
					
					// This section is also added when no TSA certificate exists, because only
					// TSA_CHAIN_INVALID hides it; the date then shows N/A if TimestampDate is
					// MinValue.
					if (!PdfSig.SignatureValidity.ContainsKey(PdfSignatureValidity.TSA_CHAIN_INVALID))
					{
						tn1 = new TreeNode("Timestamp", 6, 6);
						
						try
						{
							// MinValue means no timestamp date; the throw routes it to the same
							// N/A as a formatting failure.
							if (PdfSig.TimestampDate != DateTime.MinValue)
								sDate = PdfSig.TimestampDate.ToString("yyyy-MM-dd HH:mm:ss zzz");
							else
								throw new Exception();
						}
						catch
						{
							sDate = "N/A";
						}

						tn = new TreeNode(string.Format("Timestamp: {0}", sDate), 13, 13);
						tn1.Nodes.Add(tn);

						// For an RFC3161 timestamp signature, no separate timestamp certificate
						// node is added.
						if (!PdfSig.IsTsp)
						{
							try
							{
								certInfo = new CertInfo(PdfSig.TSACertificate);
								Name = certInfo.ToString();
							}
							catch
							{
								Name = "N/A";
							}
							
							tn = new TreeNode(string.Format("Timestamp Certificate: {0}", Name), 14, 14);
							tn.Tag = Name.Equals("N/A", StringComparison.CurrentCultureIgnoreCase) ? null : certInfo;
							tn1.Nodes.Add(tn);
						}

						tnTop.Nodes.Add(tn1);
					}

					// Any failure reading Page only drops this node; the signature itself is still
					// listed. Tag carries the page value.
					try
					{
						TreeNode tn2 = new TreeNode(string.Format("Signature Page: {0}", PdfSig.Page.ToString()), 15, 15);
						tn2.Tag = PdfSig.Page;
						tnTop.Nodes.Add(tn2);
					}
					catch
					{
					}

					signatureTree.Nodes.Add(tnTop);
				}
				if (signatureVerified != null)
					signatureVerified(this, new SignatureVerifiedEventArgs(imageindex));
			}
			catch (Exception ex)
			{
				// A failure anywhere in verification or tree building is shown to the user and
				// logged; nodes already added stay in the tree.
				DialogResult dr = MessageBox.Show("Signature file parsing failed!", "VELTARA PDF Reader", MessageBoxButtons.OK, MessageBoxIcon.Error);
				VELTARACrypto.Utils.WriteLog(ex);
			}
			finally
			{
				// Runs on every path, including the early return for no signatures.
				this.Cursor = Cursors.Default;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
