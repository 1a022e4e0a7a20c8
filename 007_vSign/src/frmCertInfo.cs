/*
 * Shows the contents of one X.509 certificate in a fixed-size dialog and checks whether it is
 * currently valid. The form must be built with a non-null certificate. When it loads,
 * DisplayCertificateInfo fills a two-column list with basic fields, issuer and subject names,
 * public key details, private key presence and every included extension. Each row also carries a
 * third, hidden subitem with the full text, which appears in the read-only box below the list when
 * the row is selected. When the form is first shown, a separate status check builds an XCert2 from
 * the certificate plus proxy and CRL settings and turns its result code into two status labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using SBX509Ext;
using SBX509;
using System.Net;
using vGovDigitalSign.Utility;
using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace vSign
{
    /// <summary>
    /// Dialog form: the constructor stores the certificate, the Load handler fills the list, and
    /// the Shown handler runs the validity check.
    /// </summary>
    public class frmCertInfo : XtraForm
    {
        /// <summary>
        /// The certificate being shown; the constructor refuses null, and both Load and Shown read
        /// it.
        /// </summary>
        private SBX509.TElX509Certificate cert;

        /// <summary>
        /// Replacing the certificate through this setter does not refresh the list or labels;
        /// DisplayCertificateInfo must be called again for that.
        /// </summary>
        public SBX509.TElX509Certificate Certificate
        {
            get { return cert; }
            set { cert = value; }
        }
        public PictureBox imgCertificate;
        public Label lblIssuedByLabel;
        public Label lnlIssuedToLabel;
        public Label lblIssuedBy;
        public Label lblIssuedTo;
        public Label lblValidFromLabel;
        public Label lblValidFrom;
        public Label lblValidToLabel;
        public Label lblValidTo;
        /// <summary>
        /// Multiline read-only box that shows the hidden third subitem of the selected list row.
        /// </summary>
        public TextBox memAdditional;
        /// <summary>
        /// Details-view list with only two columns, so each row's third subitem is stored but not
        /// drawn as a column.
        /// </summary>
        public ListView lvCertProperties;
        public ColumnHeader column1;
        public ColumnHeader column2;
        public Label label1;
        private SimpleButton simpleButton1;
        public Label label3;
        /// <summary>
        /// Italic label for the detail text that goes with the status code; it stays empty for a
        /// valid result or when the check fails.
        /// </summary>
        private Label lbCertState;
        public Label lblstatus;
        public Label label2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

		/// <summary>
		/// Builds the controls before storing the certificate, so an exception thrown here comes
		/// after InitializeComponent has already run.
		/// </summary>
		public frmCertInfo(SBX509.TElX509Certificate cert)
		{
			//
			// Required for Designer support
			//
            InitializeComponent();
            this.cert = cert;
			// A null certificate stops construction with an exception, so the later handlers can
			// dereference cert without checking it.
			if (this.cert == null)
				throw new Exception("Không tìm thấy chứng thư số");
		}

        /// <summary>
        /// Runs before the form is first shown and fills the list and header labels from the stored
        /// certificate.
        /// </summary>
        private void frmCertInfo_Load(object sender, System.EventArgs e)
        {
            // Any exception during display is swallowed, so a certificate that fails partway
            // through leaves only the rows added up to that point.
            try
            {
                DisplayCertificateInfo(cert);
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds the whole property list in a fixed order: basic fields, issuer, validity,
        /// subject, size, signature, self-signed flag, public key, private key state, then
        /// extensions through DisplayExtensions.
        /// </summary>
        public void DisplayCertificateInfo(SBX509.TElX509Certificate Cert)
        {
            // Redrawing is suspended while the rows are added; the finally block resumes it even
            // if a step throws.
            lvCertProperties.BeginUpdate();
            try
            {
                // Clearing first keeps repeated calls from duplicating rows.
                lvCertProperties.Items.Clear();

                AddListValue("Version", Cert.Version.ToString());
                AddListValue("Serial number", ExtensionEncoder.BuildHexString(Cert.SerialNumber));
                AddListValue("Signature algorithm", GetEncryptionAlghorithm(Cert.SignatureAlgorithm));
                AddRDN("Issuer", Cert.IssuerRDN);
                // The header shows the issuer common name, or the organization when the trimmed
                // common name is empty.
                lblIssuedBy.Text = Cert.IssuerName.CommonName.Trim();
                if (lblIssuedBy.Text == "")
                    lblIssuedBy.Text = Cert.IssuerName.Organization;
                AddListValue("IssuerUniqueID", ExtensionEncoder.BuildHexString(Cert.IssuerUniqueID));

                lblValidFrom.Text = Cert.ValidFrom.ToString();
                // The date string goes in both the visible value and the detail text.
                AddListValue("Valid from", lblValidFrom.Text, Cert.ValidFrom.ToString());

                lblValidTo.Text = Cert.ValidTo.ToString();
                AddListValue("Valid to", lblValidTo.Text, Cert.ValidTo.ToString());

                AddRDN("Subject", Cert.SubjectRDN);

                lblIssuedTo.Text = Cert.SubjectName.CommonName.Trim();
                if (lblIssuedTo.Text == "")
                    lblIssuedTo.Text = Cert.SubjectName.Organization;
                AddListValue("SubjectUniqueID", ExtensionEncoder.BuildHexString(Cert.SubjectUniqueID));

                AddListValue("Size", Cert.CertificateSize.ToString());

                AddListValue("Signature", ExtensionEncoder.BuildHexString(Cert.Signature));


                // Written as a separate row with the literal text True or False.
                if (Cert.SelfSigned)
                {
                    AddListValue("Self-signed", "True");
                }
                else
                {
                    AddListValue("Self-signed", "False");
                }

                // Shared output buffers and lengths for whichever key-parameter call the algorithm
                // branch makes.
                byte[] P = null, Q = null, G = null, Y = null;
                int PLen = 0, QLen = 0, GLen = 0, YLen = 0;
                // The algorithm codes tested here, 0, 4, 0x15 (21) and 6, are the ones
                // GetEncryptionAlghorithm maps to RSA, DSA, EC and DH; any other code adds no
                // public key row.
                if (Cert.PublicKeyAlgorithm == 0)
                {
                    PLen = 0;
                    QLen = 0;
                    // The first call is made with null buffers and zero lengths so the lengths it
                    // returns can size the arrays; the second call then fills them.
                    Cert.GetRSAParams(ref P, ref PLen, ref Q, ref QLen);
                    P = new byte[PLen];
                    Q = new byte[QLen];
                    Cert.GetRSAParams(ref P, ref PLen, ref Q, ref QLen);
                    // The visible text gives the bit count as PLen times 8, so a 256-byte first
                    // parameter shows as RSA (2048); the detail text holds both values in hex on
                    // separate lines.
                    AddListValue("Public key", "RSA (" + (PLen * 8) + ')', "RSAModulus = " + ExtensionEncoder.BuildHexString(P) + "\r\nRSAPublicKey = " + ExtensionEncoder.BuildHexString(Q));
                }
                else if (Cert.PublicKeyAlgorithm == 4)
                {
                    PLen = 0;
                    QLen = 0;
                    GLen = 0;
                    YLen = 0;
                    // Same two-call sizing as the RSA branch, with four buffers instead of two.
                    Cert.GetDSSParams(ref P, ref PLen, ref Q, ref QLen, ref G, ref GLen, ref Y, ref YLen);
                    P = new byte[PLen];
                    Q = new byte[QLen];
                    G = new byte[GLen];
                    Y = new byte[YLen];
                    Cert.GetDSSParams(ref P, ref PLen, ref Q, ref QLen, ref G, ref GLen, ref Y, ref YLen);
                    // Here the bit count comes from YLen, the length of the fourth buffer, and all
                    // four values go into the detail text.
                    AddListValue("Public key", "DSA (" + (YLen * 8) + ')', ("DSSP = " + ExtensionEncoder.BuildHexString(P)) + "\r\nDSSQ = " + ExtensionEncoder.BuildHexString(Q) + "\r\nDSSG = " + ExtensionEncoder.BuildHexString(G) + "\r\nDSSY = " + ExtensionEncoder.BuildHexString(Y));
                }
                else if (Cert.PublicKeyAlgorithm == 0x15)
                {
                    PLen = 0;
                    // Same two-call pattern through the key material object, writing at offset 0.
                    Cert.KeyMaterial.SavePublic(ref P, 0, ref PLen);
                    P = new byte[PLen];
                    Cert.KeyMaterial.SavePublic(ref P, 0, ref PLen);
                    // Cuts the buffer to the length reported by the second call before it is
                    // hex-encoded.
                    SBUtils.__Global.SetLength(ref P, PLen);

                    // The bit count is read from the key material and the curve name comes from
                    // GetCurveName on the algorithm identifier's curve OID.
                    AddListValue("Public key", "EC ( " + ((SBCustomCrypto.TElKeyMaterial)Cert.KeyMaterial).Bits.ToString() + " bit)", ExtensionEncoder.BuildHexString(P) + "\r\nCurve : " + GetCurveName(((SBAlgorithmIdentifier.TElECAlgorithmIdentifier)Cert.PublicKeyAlgorithmIdentifier).Curve));
                }
                else if (Cert.PublicKeyAlgorithm == 6)
                {
                    PLen = 0;
                    QLen = 0;
                    GLen = 0;
                    // Same two-call sizing with three buffers.
                    Cert.GetDHParams(ref P, ref PLen, ref Q, ref QLen, ref G, ref GLen);
                    P = new byte[PLen];
                    Q = new byte[QLen];
                    G = new byte[GLen];
                    Cert.GetDHParams(ref P, ref PLen, ref Q, ref QLen, ref G, ref GLen);
                    // The bit count is GLen times 8, and the three buffers are hex-encoded in the
                    // order P, Q, G under the labels shown.
                    AddListValue("Public key", "DH (" + (GLen * 8) + ')', ("DHP = " + ExtensionEncoder.BuildHexString(P)) + "\r\nDHG = " + ExtensionEncoder.BuildHexString(Q) + "\r\nDHY = " + ExtensionEncoder.BuildHexString(G));
                }
                // Only whether a private key is attached is reported; no key data is read.
                if (!Cert.PrivateKeyExists)
                {
                    AddListValue("Private Key", "Not Available");
                }
                else
                {
                    AddListValue("Private Key", "Available, Not Exportable");
                }
                // Extension rows come last, after all basic fields.
                DisplayExtensions(Cert);
            }
            finally
            {
                // Always ends the update started above, so the list is never left frozen.
                lvCertProperties.EndUpdate();
            }
        }

        /// <summary>
        /// Core row builder that the other two overloads call. Visible value has line breaks
        /// replaced with spaces; the third subitem gets the Additional text, or the Value itself
        /// when Additional is empty.
        /// </summary>
        public void AddListValue(string FieldName, string Value, string Additional, int ImageIndex)
        {
            // A row is skipped when both texts are null or both are blank after trimming.
            if (Value == null && Additional == null)
                return;
            if (Value.Trim() == "" && Additional.Trim() == "")
                return;
            ListViewItem item = new ListViewItem(FieldName, ImageIndex);
            // Flattening line breaks keeps multi-line values to one row in the visible column.
            item.SubItems.Add(Value.Replace("\r\n", " "));
            // For example, Value "a\r\nb" with Additional "" gives a visible "a b" and a hidden
            // "a\r\nb".
            if (Additional != "")
            {
                item.SubItems.Add(Additional);
            }
            else
            {
                item.SubItems.Add(Value);
            }
            lvCertProperties.Items.Add(item);
        }

        /// <summary>
        /// Uses image index 4; extension rows pass 5 to the four-argument form.
        /// </summary>
        public void AddListValue(string FieldName, string Value, string Additional)
        {
            AddListValue(FieldName, Value, Additional, 4);
        }

        /// <summary>
        /// Empty Additional means the hidden subitem repeats Value.
        /// </summary>
        public void AddListValue(string FieldName, string Value)
        {
            AddListValue(FieldName, Value, "");
        }

        /// <summary>
        /// Joins AddSt onto SrcSt with the separator, in front when AddToStart is true. For example
        /// ("X", "Y", ",", true) gives "Y,X", with false it gives "X,Y", and an empty SrcSt returns
        /// just "Y" with no separator.
        /// </summary>
        public string ConcateString(string SrcSt, string AddSt, string SeparatorSt, bool AddToStart)
        {
            string result = "";
            if (SrcSt != "")
            {
                if (AddToStart) result = AddSt + SeparatorSt + SrcSt;
                else result = SrcSt + SeparatorSt + AddSt;
            }
            else result = AddSt;
            return result;
        }

        /// <summary>
        /// Maps the seven name attribute OIDs compared below to readable names by content
        /// comparison; anything else becomes UnknownField.
        /// </summary>
        public static string GetStringByOID(byte[] S)
        {
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_COMMON_NAME))
                return "CommonName";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_COUNTRY))
                return "Country";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_LOCALITY))
                return "Locality";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_STATE_OR_PROVINCE))
                return "StateOrProvince";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_ORGANIZATION))
                return "Organization";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_ORGANIZATION_UNIT))
                return "OrganizationUnit";
            if (SBUtils.__Global.CompareContent(S, SBUtils.__Global.SB_CERT_OID_EMAIL))
                return "Email";
            return "UnknownField";
        }

        /// <summary>
        /// Compares the curve OID against each named curve constant in turn and returns a label
        /// with size and field type; an unmatched non-empty OID falls back to its dotted text.
        /// </summary>
        public string GetCurveName(byte[] OID)
        {
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP112R1)) return "SECP112R1 (112 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP112R2)) return "SECP112R2 (112 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP128R1)) return "SECP128R1 (128 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP128R2)) return "SECP128R2 (128 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP160K1)) return "SECP160K1 (160 bit, koblitz curve, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP160R1)) return "SECP160R1 (160 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP160R2)) return "SECP160R2 (160 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP192K1)) return "SECP192K1 (192 bit, koblitz curve, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP192R1)) return "SECP192R1 (192 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP224K1)) return "SECP224K1 (224 bit, koblitz curve, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP224R1)) return "SECP224R1 (224 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP256K1)) return "SECP256K1 (256 bit, koblitz curve, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP256R1)) return "SECP256R1 (256 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP384R1)) return "SECP384R1 (384 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECP521R1)) return "SECP521R1 (521 bit, prime field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT113R1)) return "SECT113R1 (113 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT113R2)) return "SECT113R2 (113 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT131R1)) return "SECT131R1 (131 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT131R2)) return "SECT131R2 (131 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT163K1)) return "SECT163K1 (163 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT163R1)) return "SECT163R1 (163 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT163R2)) return "SECT163R2 (163 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT193R1)) return "SECT193R1 (193 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT193R2)) return "SECT193R2 (193 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT233K1)) return "SECT233K1 (233 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT233R1)) return "SECT233R1 (233 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT239K1)) return "SECT239K1 (239 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT283K1)) return "SECT283K1 (283 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT283R1)) return "SECT283R1 (283 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT409K1)) return "SECT409K1 (409 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT409R1)) return "SECT409R1 (409 bit, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT571K1)) return "SECT571K1 (571 bit, koblitz curve, binary field)";
            if (SBUtils.__Global.CompareContent(OID, SBConstants.__Global.SB_OID_EC_SECT571R1)) return "SECT571R1 (571 bit, binary field)";
            // An empty OID is shown as an implicitly specified curve rather than as dotted text.
            if (OID.Length > 0) return SBUtils.__Global.OIDToStr(OID); else return "(curve is specified implicitly)";
        }

        /// <summary>
        /// Builds one row for a distinguished name: a comma-joined list of values and a detail text
        /// with one "Name = value" line per attribute. The common name, or the organization while
        /// no common name has been seen yet, is moved to the front.
        /// </summary>
        public void AddRDN(string FieldName, SBRDN.TElRelativeDistinguishedName Data)
        {
            string AllValue = "";
            string AllAdditionalValue = "";
            // Becomes true at the first common name and stays true, so organizations after it are
            // no longer moved to the front.
            bool HaveCommonName = false;
            for (int i = 0; i <= Data.Count - 1; i++)
            {
                byte[] DataOID = Data.get_OIDs(i);
                string S = GetStringByOID(DataOID);
                // Compares against the upper-case form of the name GetStringByOID returned.
                bool IsCommonName = S.ToUpper() == "COMMONNAME";

                if (IsCommonName)
                {
                    HaveCommonName = true;
                }

                // Example with attributes Country=X, Organization=Y, CommonName=Z in that order:
                // Country is appended to give "X", Organization is put in front to give "Y,X", and
                // the common name is put in front to give "Z,Y,X".
                if (!HaveCommonName)
                {
                    IsCommonName = S.ToUpper() == "ORGANIZATION";
                }

                string AddValue = Encoding.UTF8.GetString(Data.get_Values(i));
                // The detail text is built the same way with line breaks, so the example above
                // gives CommonName, Organization, Country lines in that order.
                AllAdditionalValue = ConcateString(AllAdditionalValue, S + " = " + AddValue, "\r\n", IsCommonName);
                AllValue = ConcateString(AllValue, AddValue, ",", IsCommonName);
            }

            AddListValue(FieldName, AllValue, AllAdditionalValue);

        }


        /// <summary>
        /// Adds one extension row only when the extension's bit is set in the included-extensions
        /// mask. A formatted value is used when given, otherwise the raw bytes in hex.
        /// </summary>
        public void AddExtension(SBX509.TElX509Certificate Cert, string Name, SBX509Ext.TElCustomExtension Ext, int CheckValue, string ValueSt)
        {
            // CheckValue is a single bit tested with a bitwise AND against the Included mask.
            if ((Cert.Extensions.Included & CheckValue) == 0)
                return;
            // With an empty formatted value, the raw extension value is shown in hex and the
            // hidden subitem falls back to that same hex text.
            if (ValueSt == "")
            {
                AddListValue(Name, ExtensionEncoder.BuildHexString(Ext.Value), "", 5);
            }
            else
            {
                AddListValue(Name, ValueSt, ValueSt, 5);
            }
        }

        /// <summary>
        /// Every call below builds its formatted string before AddExtension checks the Included
        /// bit, so each formatter runs whether or not the extension is present.
        /// </summary>
        public void DisplayExtensions(SBX509.TElX509Certificate Cert)
        {

            AddExtension(Cert, "AuthorityInformationAccess", Cert.Extensions.AuthorityInformationAccess,
                8192,
                ExtensionEncoder.GetAuthorityInformationAccess(Cert.Extensions.AuthorityInformationAccess));
            AddExtension(Cert, "Authority Key Identifier", Cert.Extensions.AuthorityKeyIdentifier,
                1,
                ExtensionEncoder.GetAuthorityKeyIdentifierValue(Cert.Extensions.AuthorityKeyIdentifier));
            AddExtension(Cert, "Basic constraints", Cert.Extensions.BasicConstraints,
                256,
                ExtensionEncoder.GetBasicConstraintValue(Cert.Extensions.BasicConstraints));
            AddExtension(Cert, "CertificatePolicies", Cert.Extensions.CertificatePolicies,
                16,
                ExtensionEncoder.GetCertificatePoliciesValue(Cert.Extensions.CertificatePolicies));
            // Text extensions pass their Content directly instead of going through an encoder.
            AddExtension(Cert, "CommonName", Cert.Extensions.CommonName, 4194304,
                Cert.Extensions.CommonName.Content);
            AddExtension(Cert, "CRLDistributionPoints", Cert.Extensions.CRLDistributionPoints,
                4096,
                ExtensionEncoder.GetDistributionPointValue(Cert.Extensions.CRLDistributionPoints));
            AddExtension(Cert, "Extended key usage", Cert.Extensions.ExtendedKeyUsage,
                2048,
                ExtensionEncoder.GetExtendedKeyUsageValue(Cert.Extensions.ExtendedKeyUsage));
            AddExtension(Cert, "IssuerAlternativeName", Cert.Extensions.IssuerAlternativeName,
                128,
                ExtensionEncoder.GetIssuerAlternativeNameValue(Cert.Extensions.IssuerAlternativeName));
            AddExtension(Cert, "Key usage", Cert.Extensions.KeyUsage, 4,
                ExtensionEncoder.GetKeyUsageValue(Cert.Extensions.KeyUsage));
            AddExtension(Cert, "NameConstraints", Cert.Extensions.NameConstraints,
                512,
                ExtensionEncoder.GetNameConstraints(Cert.Extensions.NameConstraints));
            AddExtension(Cert, "NetscapeBaseURL", Cert.Extensions.NetscapeBaseURL, 32768,
                Cert.Extensions.NetscapeBaseURL.Content);
            AddExtension(Cert, "NetscapeCAPolicy", Cert.Extensions.NetscapeCAPolicy, 524288,
                Cert.Extensions.NetscapeCAPolicy.Content);
            AddExtension(Cert, "NetscapeCARevokeURL", Cert.Extensions.NetscapeCARevokeURL, 131072,
                Cert.Extensions.NetscapeCARevokeURL.Content);
            AddExtension(Cert, "NetscapeCertType", Cert.Extensions.NetscapeCertType, 16384,
                ExtensionEncoder.GetNetscapeCertType(Cert.Extensions.NetscapeCertType));
            AddExtension(Cert, "NetscapeComment", Cert.Extensions.NetscapeComment, 2097152,
                Cert.Extensions.NetscapeComment.Content);
            AddExtension(Cert, "NetscapeRenewalURL", Cert.Extensions.NetscapeRenewalURL, 262144,
                Cert.Extensions.NetscapeRenewalURL.Content);
            AddExtension(Cert, "NetscapeRevokeURL", Cert.Extensions.NetscapeRevokeURL, 65536,
                Cert.Extensions.NetscapeRevokeURL.Content);
            AddExtension(Cert, "NetscapeServerName", Cert.Extensions.NetscapeServerName, 1048576,
                Cert.Extensions.NetscapeServerName.Content);
            AddExtension(Cert, "PolicyConstraints", Cert.Extensions.PolicyConstraints, 1024,
                ExtensionEncoder.GetPolicyConstraintsValue(Cert.Extensions.PolicyConstraints));
            AddExtension(Cert, "PolicyMappings", Cert.Extensions.PolicyMappings, 32,
                ExtensionEncoder.GetPoliciesMappingValue(Cert.Extensions.PolicyMappings));
            AddExtension(Cert, "PrivateKeyUsagePeriod", Cert.Extensions.PrivateKeyUsagePeriod, 8,
                ExtensionEncoder.GetUsagePeriodValue(Cert.Extensions.PrivateKeyUsagePeriod));
            AddExtension(Cert, "SubjectAlternativeName", Cert.Extensions.SubjectAlternativeName, 64,
                ExtensionEncoder.GetSubjectAltNameValue(Cert.Extensions.SubjectAlternativeName));
            AddExtension(Cert, "SubjectKeyIdentifier", Cert.Extensions.SubjectKeyIdentifier, 2,
                ExtensionEncoder.BuildHexString(Cert.Extensions.SubjectKeyIdentifier.KeyIdentifier));
            // Any extension not covered above is listed under its dotted OID with its raw value in
            // hex.
            for (int i = 0; i <= Cert.Extensions.OtherCount - 1; i++)
            {
                AddListValue(SBUtils.__Global.OIDToStr(Cert.Extensions.get_OtherExtensions(i).OID), ExtensionEncoder.BuildHexString(Cert.Extensions.get_OtherExtensions(i).Value), "", 5);
            }
        }

        /// <summary>
        /// Turns the library's numeric algorithm code into a display name; codes with no case, such
        /// as 13, 14 or anything above 22, give Unknown.
        /// </summary>
        public static string GetEncryptionAlghorithm(int Algorithm)
        {
            string result = null;
            switch (Algorithm)
            {
                case 0:
                    result = "RSA";
                    break;
                case 1:
                    result = "MD2 with RSA";
                    break;
                case 2:
                    result = "MD5 with RSA";
                    break;
                case 3:
                    result = "SHA1 with RSA";
                    break;
                case 4:
                    result = "DSA";
                    break;
                case 5:
                    result = "DSA with SHA1";
                    break;
                case 6:
                    result = "DH";
                    break;
                case 7:
                    result = "SHA224 with RSA";
                    break;
                case 8:
                    result = "SHA256 with RSA";
                    break;
                case 9:
                    result = "SHA384 with RSA";
                    break;
                case 10:
                    result = "SHA512 with RSA";
                    break;
                case 11:
                    result = "RSA-PSS";
                    break;
                case 12:
                    result = "RSA-OAEP";
                    break;
                case 21:
                    result = "EC";
                    break;
                case 16:
                    result = "Recommended ECDSA";
                    break;
                case 15:
                    result = "SHA1 with ECDSA";
                    break;
                case 17:
                    result = "SHA224 with ECDSA";
                    break;
                case 18:
                    result = "SHA256 with ECDSA";
                    break;
                case 19:
                    result = "SHA384 with ECDSA";
                    break;
                case 20:
                    result = "SHA512 with ECDSA";
                    break;
                case 22:
                    result = "Specified ECDSA";
                    break;
                default:
                    result = "Unknown";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns the subject common name, or the organization when the common name is empty, and
        /// an empty string if reading either throws.
        /// </summary>
        public static string GetCertDisplayName(SBX509.TElX509Certificate Cert)
        {
            string result = null;
            try
            {
                result = Cert.SubjectName.CommonName;
                if (result == "") result = Cert.SubjectName.Organization;
            }
            catch
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Copies the full detail text of the selected row into the box below the list.
        /// </summary>
        private void lvCertProperties_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Cleared first so the box goes blank when the selection is removed.
                memAdditional.Text = "";
                if (lvCertProperties.SelectedItems.Count == 0)
                    return;
                ListViewItem item = lvCertProperties.SelectedItems[0];
                if (item == null)
                    return;
                // Index 2 is the hidden third subitem that AddListValue always adds.
                memAdditional.Text = item.SubItems[2].Text;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// The button is also the form's CancelButton, so Escape closes the dialog as well.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs once after the form first appears, so the window is already visible while the
        /// status check runs under a wait cursor.
        /// </summary>
        private void frmCertInfo_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                try
                {
                    try
                    {
                        // Proxy and CRL settings are taken from a configuration object created for
                        // this path.
                        VELTARAConfig configTool = new VELTARAConfig("SOFTWARE\\vSign");
                        WebProxy webProxy = configTool.UseProxy ? configTool.Proxy : null;
                        // The check works on a converted copy of the certificate and is timed to
                        // the current local time.
                        XCert2 xCert = new XCert2(cert.ToX509Certificate2(false));
                        xCert.TimeChecking = DateTime.Now;
                        xCert.Proxy = webProxy;
                        // A null CRL URL is passed when the CRL setting is off.
                        xCert.CrlUrl = configTool.UseCrl ? configTool.CrlUrl : null;
                        // The returned code is mapped below: 0 is the valid text, 1 to 4 and 9 are
                        // the cannot-check text, and 5 to 8 are the invalid text, each with its
                        // own detail except 0 and 9.
                        int certState = xCert.CertChecking();
                        string rs = "", description = "";
                        // A code outside 0 to 9 matches no case, so the status line ends with an
                        // empty result and the detail label is cleared.
                        switch (certState)
                        {
                            case 0:
                                rs = "Hợp lệ";
                                break;
                            case 1:
                                rs = "Không kiểm tra được";
                                description = " Không tải được danh sách hủy bỏ.";
                                break;
                            case 2:
                                rs = "Không kiểm tra được";
                                description = " Không tìm thấy danh sách hủy bỏ.";
                                break;
                            case 3:
                                rs = "Không kiểm tra được";
                                description = " Danh sách hủy bỏ không hợp lệ.";
                                break;
                            case 4:
                                rs = "Không kiểm tra được";
                                description = " Chưa cập nhật danh sách hủy bỏ.";
                                break;
                            case 5:
                                rs = "Không hợp lệ";
                                description = " Chứng thư số đã bị hủy bỏ.";
                                break;
                            case 6:
                                rs = "Không hợp lệ";
                                description = " Chứng thư số không đúng định dạng.";
                                break;
                            case 7:
                                rs = "Không hợp lệ";
                                description = " Chứng thư số hết hạn.";
                                break;
                            case 8:
                                rs = "Không hợp lệ";
                                description = " Lỗi đường dẫn chứng thực.";
                                break;
                            case 9:
                                rs = "Không kiểm tra được";
                                break;
                        }
                        lblstatus.Text = string.Format("Tình trạng chứng thư số: {0}", rs);
                        lbCertState.Text = description;
                    }
                    catch
                    {
                        // Any exception from configuration, conversion or the check shows the
                        // cannot-check status with no detail.
                        lblstatus.Text = string.Format("Tình trạng chứng thư số: Không kiểm tra được");
                        lbCertState.Text = "";
                    }

                    // The type label depends only on whether the displayed subject name contains
                    // "(M)" and runs even when the status check failed.
                    int index = lblIssuedTo.Text.LastIndexOf("(M)");
                    if (index == -1)
                    {
                        label3.Text = "Loại chứng thư số: Ký";
                    }
                    else label3.Text = "Loại chứng thư số: Mã";
                }
                catch { }
            }
            finally
            {
                // The cursor is restored even when an exception reaches the outer handler.
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, then lets the base form
            // release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCertInfo));
            this.lblIssuedByLabel = new System.Windows.Forms.Label();
            this.lnlIssuedToLabel = new System.Windows.Forms.Label();
            this.lblIssuedBy = new System.Windows.Forms.Label();
            this.lblIssuedTo = new System.Windows.Forms.Label();
            this.lblValidFromLabel = new System.Windows.Forms.Label();
            this.lblValidFrom = new System.Windows.Forms.Label();
            this.lblValidToLabel = new System.Windows.Forms.Label();
            this.lblValidTo = new System.Windows.Forms.Label();
            this.memAdditional = new System.Windows.Forms.TextBox();
            this.lvCertProperties = new System.Windows.Forms.ListView();
            this.column1 = new System.Windows.Forms.ColumnHeader();
            this.column2 = new System.Windows.Forms.ColumnHeader();
            this.imgCertificate = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblstatus = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.label3 = new System.Windows.Forms.Label();
            this.lbCertState = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.imgCertificate)).BeginInit();
            this.SuspendLayout();
            // 
            // lblIssuedByLabel
            // 
            this.lblIssuedByLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblIssuedByLabel.Location = new System.Drawing.Point(61, 9);
            this.lblIssuedByLabel.Name = "lblIssuedByLabel";
            this.lblIssuedByLabel.Size = new System.Drawing.Size(121, 13);
            this.lblIssuedByLabel.TabIndex = 12;
            this.lblIssuedByLabel.Text = "Tổ chức phát hành:";
            // 
            // lnlIssuedToLabel
            // 
            this.lnlIssuedToLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lnlIssuedToLabel.Location = new System.Drawing.Point(62, 33);
            this.lnlIssuedToLabel.Name = "lnlIssuedToLabel";
            this.lnlIssuedToLabel.Size = new System.Drawing.Size(73, 13);
            this.lnlIssuedToLabel.TabIndex = 13;
            this.lnlIssuedToLabel.Text = "Chủ sở hữu:";
            // 
            // lblIssuedBy
            // 
            this.lblIssuedBy.Location = new System.Drawing.Point(184, 9);
            this.lblIssuedBy.Name = "lblIssuedBy";
            this.lblIssuedBy.Size = new System.Drawing.Size(219, 13);
            this.lblIssuedBy.TabIndex = 14;
            this.lblIssuedBy.Text = "lblIssuedBy";
            // 
            // lblIssuedTo
            // 
            this.lblIssuedTo.Location = new System.Drawing.Point(141, 33);
            this.lblIssuedTo.Name = "lblIssuedTo";
            this.lblIssuedTo.Size = new System.Drawing.Size(205, 13);
            this.lblIssuedTo.TabIndex = 15;
            this.lblIssuedTo.Text = "lblIssuedTo";
            // 
            // lblValidFromLabel
            // 
            this.lblValidFromLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblValidFromLabel.Location = new System.Drawing.Point(181, 57);
            this.lblValidFromLabel.Name = "lblValidFromLabel";
            this.lblValidFromLabel.Size = new System.Drawing.Size(52, 13);
            this.lblValidFromLabel.TabIndex = 16;
            this.lblValidFromLabel.Text = "Từ ngày ";
            // 
            // lblValidFrom
            // 
            this.lblValidFrom.Location = new System.Drawing.Point(232, 57);
            this.lblValidFrom.Name = "lblValidFrom";
            this.lblValidFrom.Size = new System.Drawing.Size(72, 13);
            this.lblValidFrom.TabIndex = 17;
            this.lblValidFrom.Text = "01.01.1999";
            // 
            // lblValidToLabel
            // 
            this.lblValidToLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblValidToLabel.Location = new System.Drawing.Point(310, 57);
            this.lblValidToLabel.Name = "lblValidToLabel";
            this.lblValidToLabel.Size = new System.Drawing.Size(26, 13);
            this.lblValidToLabel.TabIndex = 18;
            this.lblValidToLabel.Text = "đến";
            // 
            // lblValidTo
            // 
            this.lblValidTo.Location = new System.Drawing.Point(342, 57);
            this.lblValidTo.Name = "lblValidTo";
            this.lblValidTo.Size = new System.Drawing.Size(71, 13);
            this.lblValidTo.TabIndex = 19;
            this.lblValidTo.Text = "01.01.2000";
            // 
            // memAdditional
            // 
            this.memAdditional.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.memAdditional.Location = new System.Drawing.Point(10, 400);
            this.memAdditional.Multiline = true;
            this.memAdditional.Name = "memAdditional";
            this.memAdditional.ReadOnly = true;
            this.memAdditional.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.memAdditional.Size = new System.Drawing.Size(426, 65);
            this.memAdditional.TabIndex = 9;
            // 
            // lvCertProperties
            // 
            this.lvCertProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this.lvCertProperties.AutoArrange = false;
            this.lvCertProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.column1,
            this.column2});
            this.lvCertProperties.FullRowSelect = true;
            this.lvCertProperties.GridLines = true;
            this.lvCertProperties.HideSelection = false;
            this.lvCertProperties.HoverSelection = true;
            this.lvCertProperties.Location = new System.Drawing.Point(10, 151);
            this.lvCertProperties.MultiSelect = false;
            this.lvCertProperties.Name = "lvCertProperties";
            this.lvCertProperties.Size = new System.Drawing.Size(426, 243);
            this.lvCertProperties.TabIndex = 11;
            this.lvCertProperties.UseCompatibleStateImageBehavior = false;
            this.lvCertProperties.View = System.Windows.Forms.View.Details;
            this.lvCertProperties.SelectedIndexChanged += new System.EventHandler(this.lvCertProperties_SelectedIndexChanged);
            // 
            // column1
            // 
            this.column1.Text = "Tên trường";
            this.column1.Width = 197;
            // 
            // column2
            // 
            this.column2.Text = "Giá trị";
            this.column2.Width = 203;
            // 
            // imgCertificate
            // 
            this.imgCertificate.Image = ((System.Drawing.Image)(resources.GetObject("imgCertificate.Image")));
            this.imgCertificate.Location = new System.Drawing.Point(12, 17);
            this.imgCertificate.Name = "imgCertificate";
            this.imgCertificate.Size = new System.Drawing.Size(32, 24);
            this.imgCertificate.TabIndex = 10;
            this.imgCertificate.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 135);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "Thông tin chi tiết:";
            // 
            // lblstatus
            // 
            this.lblstatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblstatus.Location = new System.Drawing.Point(61, 83);
            this.lblstatus.Name = "lblstatus";
            this.lblstatus.Size = new System.Drawing.Size(351, 14);
            this.lblstatus.TabIndex = 22;
            this.lblstatus.Text = "Tình trạng chứng thư số: ...";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(61, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Thời gian hiệu lực:";
            // 
            // simpleButton1
            // 
            this.simpleButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButton1.Location = new System.Drawing.Point(184, 479);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 24;
            this.simpleButton1.Text = "Đóng";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(61, 110);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(340, 17);
            this.label3.TabIndex = 25;
            this.label3.Text = "Loại chứng thư số: ...";
            // 
            // lbCertState
            // 
            this.lbCertState.AutoSize = true;
            this.lbCertState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCertState.Location = new System.Drawing.Point(202, 97);
            this.lbCertState.Name = "lbCertState";
            this.lbCertState.Size = new System.Drawing.Size(0, 13);
            this.lbCertState.TabIndex = 26;
            // 
            // frmCertInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButton1;
            this.ClientSize = new System.Drawing.Size(448, 516);
            this.Controls.Add(this.lbCertState);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblstatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.imgCertificate);
            this.Controls.Add(this.lblIssuedByLabel);
            this.Controls.Add(this.lnlIssuedToLabel);
            this.Controls.Add(this.lblIssuedBy);
            this.Controls.Add(this.lblIssuedTo);
            this.Controls.Add(this.lblValidFromLabel);
            this.Controls.Add(this.lblValidFrom);
            this.Controls.Add(this.lblValidToLabel);
            this.Controls.Add(this.lblValidTo);
            this.Controls.Add(this.memAdditional);
            this.Controls.Add(this.lvCertProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Black";
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(456, 542);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(456, 542);
            this.Name = "frmCertInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Thông tin của chứng thư số";
            this.Shown += new System.EventHandler(this.frmCertInfo_Shown);
            this.Load += new System.EventHandler(this.frmCertInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imgCertificate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
