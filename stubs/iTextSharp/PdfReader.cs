// Stand-in for iTextSharp 5, written from the callers, handing on to iTextSharp.LGPLv2.Core and BouncyCastle.
// iTextSharp.text.pdf: reading a PDF, its signature fields and revisions, and the tokeniser the verifiers count %%EOF with.
extern alias lgpl;
using System;
using System.Collections.Generic;
using System.IO;
using iTextSharp.text.pdf.security;
using L = lgpl::iTextSharp.text.pdf;

namespace iTextSharp.text.pdf
{
    public class PdfReader : IDisposable
    {
        internal readonly L.PdfReader Inner;
        private AcroFields acroFields;

        public PdfReader(string filename) { Inner = new L.PdfReader(filename); }
        public PdfReader(string filename, byte[] ownerPassword) { Inner = new L.PdfReader(filename, ownerPassword); }
        public PdfReader(byte[] pdfIn) { Inner = new L.PdfReader(pdfIn); }
        public PdfReader(byte[] pdfIn, byte[] ownerPassword) { Inner = new L.PdfReader(pdfIn, ownerPassword); }
        public PdfReader(Stream isp) { Inner = new L.PdfReader(isp, false); }
        public PdfReader(Stream isp, byte[] ownerPassword) { Inner = new L.PdfReader(isp, ownerPassword, false); }

        public AcroFields AcroFields { get { return acroFields ?? (acroFields = new AcroFields(this, Inner.AcroFields)); } }
        public int NumberOfPages { get { return Inner.NumberOfPages; } }
        public int FileLength { get { return Inner.FileLength; } }
        public bool IsEncrypted() { return Inner.IsEncrypted(); }
        public int GetPageRotation(int index) { return Inner.GetPageRotation(index); }
        public Rectangle GetPageSize(int index) { return new Rectangle(Inner.GetPageSize(index)); }
        public Rectangle GetPageSizeWithRotation(int index) { return new Rectangle(Inner.GetPageSizeWithRotation(index)); }
        public Rectangle GetCropBox(int index) { return new Rectangle(Inner.GetCropBox(index)); }
        public int GetCertificationLevel() { return Inner.GetCertificationLevel(); }
        public IDictionary<string, string> Info { get { return new Dictionary<string, string>(Inner.Info); } }

        public void Close() { Inner.Close(); }
        public void Dispose() { Close(); }

        /// <summary>The bytes the ranges (pairs of offset, length) of a signature's /ByteRange cover.</summary>
        internal byte[] ReadRanges(int[] ranges)
        {
            L.RandomAccessFileOrArray rf = Inner.SafeFile;
            var ms = new MemoryStream();
            try
            {
                rf.ReOpen();
                var buf = new byte[8192];
                for (int k = 0; k + 1 < ranges.Length; k += 2)
                {
                    rf.Seek(ranges[k]);
                    int left = ranges[k + 1];
                    while (left > 0)
                    {
                        int n = rf.Read(buf, 0, Math.Min(buf.Length, left));
                        if (n <= 0) throw new IOException("The signature's byte range goes past the end of the file.");
                        ms.Write(buf, 0, n);
                        left -= n;
                    }
                }
            }
            finally
            {
                try { rf.Close(); } catch (IOException) { }
            }
            return ms.ToArray();
        }
    }

    public class AcroFields
    {
        /// <summary>Where a field's widget sits: its page (from 1) and box in user units.</summary>
        public class FieldPosition
        {
            public int page;
            public Rectangle position;
        }

        private readonly PdfReader reader;
        internal readonly L.AcroFields Inner;
        internal AcroFields(PdfReader reader, L.AcroFields inner) { this.reader = reader; Inner = inner; }

        public List<string> GetSignatureNames() { return new List<string>(Inner.GetSignatureNames()); }
        public List<string> GetBlankSignatureNames() { return new List<string>(Inner.GetBlankSignatureNames()); }
        public bool SignatureCoversWholeDocument(string name) { return Inner.SignatureCoversWholeDocument(name); }
        public int TotalRevisions { get { return Inner.TotalRevisions; } }
        public int GetRevision(string field) { return Inner.GetRevision(field); }
        /// <summary>The file as it was when the field was signed, as a seekable stream of known length (or null).</summary>
        public Stream ExtractRevision(string field)
        {
            Stream revision = Inner.ExtractRevision(field);
            if (revision == null) return null;
            var ms = new MemoryStream();
            using (revision)
            {
                var buf = new byte[8192];
                int n;
                while ((n = revision.Read(buf, 0, buf.Length)) > 0) ms.Write(buf, 0, n); // the package's stream ends with -1
            }
            ms.Position = 0;
            return ms;
        }
        public string GetField(string name) { return Inner.GetField(name); }
        public bool SetField(string name, string value) { return Inner.SetField(name, value); }

        /// <summary>The positions of the field's widgets, or null if there is no such field.</summary>
        public IList<FieldPosition> GetFieldPositions(string name)
        {
            float[] f = Inner.GetFieldPositions(name);
            if (f == null) return null;
            var list = new List<FieldPosition>(f.Length / 5);
            for (int k = 0; k + 4 < f.Length; k += 5)
                list.Add(new FieldPosition { page = (int)f[k], position = new Rectangle(f[k + 1], f[k + 2], f[k + 3], f[k + 4]) });
            return list;
        }

        /// <summary>Reads the signature of the field: a document timestamp (ETSI.RFC3161) or a PKCS#7/CAdES signature.</summary>
        public PdfPKCS7 VerifySignature(string name)
        {
            L.PdfDictionary v = Inner.GetSignatureDictionary(name);
            if (v == null) return null;
            L.PdfName sub = v.GetAsName(L.PdfName.Subfilter);
            if (sub != null && sub.ToString() == "/ETSI.RFC3161")
            {
                L.PdfString contents = v.GetAsString(L.PdfName.Contents);
                L.PdfArray br = v.GetAsArray(L.PdfName.Byterange);
                if (contents == null || br == null) throw new ArgumentException("The timestamp signature has no /Contents or /ByteRange.");
                var ranges = new int[br.Size];
                for (int k = 0; k < ranges.Length; ++k) ranges[k] = br.GetAsNumber(k).IntValue;
                return new PdfPKCS7(contents.GetOriginalBytes(), reader.ReadRanges(ranges));
            }
            return new PdfPKCS7(Inner.VerifySignature(name));
        }
    }

    public class RandomAccessFileOrArray
    {
        internal readonly L.RandomAccessFileOrArray Inner;
        public RandomAccessFileOrArray(Stream isp) { Inner = new L.RandomAccessFileOrArray(isp, false); }
        public RandomAccessFileOrArray(byte[] arrayIn) { Inner = new L.RandomAccessFileOrArray(arrayIn); }
        public RandomAccessFileOrArray(string filename) { Inner = new L.RandomAccessFileOrArray(filename); }
        public long Length { get { return Inner.Length; } }
        public long FilePointer { get { return Inner.FilePointer; } }
        public void Seek(long pos) { Inner.Seek(pos); }
        public int Read() { return Inner.Read(); }
        public int Read(byte[] b, int off, int len) { return Inner.Read(b, off, len); }
        public void Close() { Inner.Close(); }
    }

    public class PRTokeniser
    {
        private readonly L.PrTokeniser inner;
        public PRTokeniser(RandomAccessFileOrArray file) { inner = new L.PrTokeniser(file.Inner); }
        public PRTokeniser(byte[] pdfIn) { inner = new L.PrTokeniser(pdfIn); }

        public long FilePointer { get { return inner.FilePointer; } }
        public long Length { get { return inner.Length; } }
        /// <summary>
        /// A position above int.MaxValue fails here with an OverflowException from the checked
        /// cast, while iTextSharp 5's PRTokeniser seeks by long, so offsets past 2 GB can't be
        /// reached through this stub.
        /// </summary>
        public void Seek(long pos) { inner.Seek(checked((int)pos)); }
        public int Read() { return inner.Read(); }
        public bool NextToken() { return inner.NextToken(); }
        public string StringValue { get { return inner.StringValue; } }
        public int IntValue { get { return inner.IntValue; } }
        /// <summary>Reads a line, or as much of it as fits in the buffer, skipping the white space before it.</summary>
        public bool ReadLineSegment(byte[] input) { return inner.ReadLineSegment(input); }
        /// <summary>As ReadLineSegment(input); the package reads NUL bytes as white space either way.</summary>
        public bool ReadLineSegment(byte[] input, bool isNullWhitespace) { return inner.ReadLineSegment(input); }
        public void Close() { inner.Close(); }
    }

    public static class PdfEncodings
    {
        public static string ConvertToString(byte[] bytes, string encoding) { return L.PdfEncodings.ConvertToString(bytes, encoding); }
        public static byte[] ConvertToBytes(string text, string encoding) { return L.PdfEncodings.ConvertToBytes(text, encoding); }
    }
}
