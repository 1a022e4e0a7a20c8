// Stand-in for VELTARA.Base.text and VELTARA.Base.text.pdf, a renamed iTextSharp, written from SecurePdf2's calls: signing
// a PDF with a visible stamp through an external signature, and public-key encryption, handing on to iTextSharp.LGPLv2.Core.
// Certificates are BCY.VELTARA's, which are the BouncyCastle certificates that package takes.
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using L = iTextSharp.text;
using LP = iTextSharp.text.pdf;

namespace VELTARA.Base.text
{
    public class Rectangle : L.Rectangle
    {
        public Rectangle(float llx, float lly, float urx, float ury) : base(llx, lly, urx, ury) { }
    }

    public static class Image
    {
        /// <summary>The picture, encoded in the given format.</summary>
        public static L.Image GetInstance(System.Drawing.Image image, ImageFormat format)
        {
            using (MemoryStream encoded = new MemoryStream())
            {
                image.Save(encoded, format);
                return L.Image.GetInstance(encoded.ToArray());
            }
        }
    }
}

namespace VELTARA.Base.text.pdf
{
    public class PdfReader : LP.PdfReader
    {
        public PdfReader(string filename) : base(filename) { }

        public new Rectangle GetPageSize(int index)
        {
            L.Rectangle size = base.GetPageSize(index);
            return new Rectangle(size.Left, size.Bottom, size.Right, size.Top);
        }
    }

    /// <summary>A stamper made to sign: its appearance writes and closes the file.</summary>
    public class PdfStamper
    {
        private readonly LP.PdfStamper stamper;
        private PdfSignatureAppearance appearance;

        private PdfStamper(LP.PdfStamper stamper) { this.stamper = stamper; }

        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion)
        {
            return new PdfStamper(LP.PdfStamper.CreateSignature(reader, os, pdfVersion));
        }

        /// <param name="append">an incremental update, which keeps the signatures already in the file valid</param>
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile, bool append)
        {
            return new PdfStamper(LP.PdfStamper.CreateSignature(reader, os, pdfVersion, tempFile, append));
        }

        public PdfSignatureAppearance SignatureAppearance
        {
            get { return appearance ?? (appearance = new PdfSignatureAppearance(stamper.SignatureAppearance)); }
        }

        /// <summary>Public-key encryption: the document opens with any one recipient's certificate and private key.</summary>
        public void SetEncryption(BCY.VELTARA.X509.X509Certificate[] certs, int[] permissions, int encryptionType)
        {
            stamper.SetEncryption(certs, permissions, encryptionType);
        }

        /// <summary>Nothing left to do: the signature appearance's Close finished the file.</summary>
        public void Close() { }
    }

    public class PdfSignatureAppearance
    {
        /// <summary>What the stamp shows; Graphic is the signature graphic alone, filling the box.</summary>
        public enum SignatureRender { Description, NameAndDescription, GraphicAndDescription, Graphic }

        private readonly LP.PdfSignatureAppearance appearance;

        internal PdfSignatureAppearance(LP.PdfSignatureAppearance appearance) { this.appearance = appearance; }

        public SignatureRender Render { get; set; }

        public DateTime SignDate
        {
            get { return appearance.SignDate; }
            set { appearance.SignDate = value; }
        }

        public string Reason
        {
            get { return appearance.Reason; }
            set { appearance.Reason = value; }
        }

        public string Location
        {
            get { return appearance.Location; }
            set { appearance.Location = value; }
        }

        public bool Acro6Layers
        {
            get { return appearance.Acro6Layers; }
            set { appearance.Acro6Layers = value; }
        }

        public L.Image SignatureGraphic
        {
            get { return appearance.SignatureGraphic; }
            set { appearance.SignatureGraphic = value; }
        }

        public LP.PdfDictionary CryptoDictionary
        {
            get { return appearance.CryptoDictionary; }
            set { appearance.CryptoDictionary = value; }
        }

        public void SetVisibleSignature(L.Rectangle pageRect, int page, string fieldName)
        {
            appearance.SetVisibleSignature(pageRect, page, fieldName);
        }

        public void SetCrypto(Org.BouncyCastle.Crypto.ICipherParameters privKey, BCY.VELTARA.X509.X509Certificate[] certChain, object[] crlList, LP.PdfName filter)
        {
            appearance.SetCrypto(privKey, certChain, crlList, filter);
        }

        /// <summary>Draws the stamp and writes the document with a gap of the given size for each excluded key.</summary>
        public void PreClose(Dictionary<PdfName, int> exclusionSizes)
        {
            if (Render == SignatureRender.Graphic)
            {
                appearance.Render = LP.PdfSignatureAppearance.SignatureRender.Description;
                appearance.Image = appearance.SignatureGraphic;
                appearance.Layer2Text = "";
            }
            else
                appearance.Render = (LP.PdfSignatureAppearance.SignatureRender)Render;
            System.util.NullValueDictionary<LP.PdfName, int> sizes = new System.util.NullValueDictionary<LP.PdfName, int>();
            foreach (KeyValuePair<PdfName, int> size in exclusionSizes)
                sizes[size.Key] = size.Value;
            appearance.PreClose(sizes);
        }

        /// <summary>The document's bytes without the gaps: what the signature covers.</summary>
        public Stream GetRangeStream()
        {
            return appearance.RangeStream;
        }

        /// <summary>Fills the gaps and finishes the document.</summary>
        public void Close(LP.PdfDictionary update)
        {
            appearance.Close(update);
        }
    }

    public class PdfName : LP.PdfName
    {
        public static readonly PdfName ADOBE_PPKLITE = new PdfName("Adobe.PPKLite");
        public static readonly PdfName ADBE_PKCS7_DETACHED = new PdfName("adbe.pkcs7.detached");
        public static readonly PdfName CONTENTS = new PdfName("Contents");

        public PdfName(string name) : base(name) { }
    }

    public class PdfDictionary : LP.PdfDictionary { }

    public class PdfString : LP.PdfString
    {
        public PdfString(byte[] bytes) : base(bytes) { }
    }

    public class PdfDate : LP.PdfDate
    {
        public PdfDate(DateTime d) : base(d) { }
    }

    public class PdfSignature : LP.PdfSignature
    {
        public PdfSignature(LP.PdfName filter, LP.PdfName subFilter) : base(filter, subFilter) { }
    }

    public static class PdfPKCS7
    {
        /// <summary>The subject's name fields (CN, E, O …).</summary>
        public static LP.PdfPkcs7.X509Name GetSubjectFields(BCY.VELTARA.X509.X509Certificate cert)
        {
            return LP.PdfPkcs7.GetSubjectFields(cert);
        }
    }

    /// <summary>Holds the permission and encryption-type constants (PdfWriter.ALLOW_PRINTING, ENCRYPTION_AES_128 …).</summary>
    public abstract class PdfWriter : LP.PdfWriter
    {
        protected PdfWriter() { }
    }

    public static class PdfEncryption
    {
        public static byte[] DigestComputeHash(string algorithm, byte[] data)
        {
            return Org.BouncyCastle.Security.DigestUtilities.CalculateDigest(algorithm, data);
        }
    }

    public interface ITSAClient
    {
        /// <summary>An RFC 3161 token over the imprint.</summary>
        byte[] GetTimeStampToken(byte[] imprint);
    }

    public class TSAClientBouncyCastle : ITSAClient
    {
        private readonly LP.TsaClientBouncyCastle client;

        public TSAClientBouncyCastle(string url, string username, string password)
        {
            client = new LP.TsaClientBouncyCastle(url, username, password);
        }

        public byte[] GetTimeStampToken(byte[] imprint)
        {
            return client.GetTimeStampToken(null, imprint);
        }
    }
}
