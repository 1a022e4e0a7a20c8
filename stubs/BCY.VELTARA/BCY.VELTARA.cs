// Stand-in for BCY.VELTARA, a renamed BouncyCastle, written from SecurePdf2's calls: each class derives from (or wraps)
// the BouncyCastle class of the same name (BouncyCastle.Cryptography, the one iTextSharp.LGPLv2.Core uses), so they pass
// straight to the VELTARA.Base stand-in.
using System.Collections;
using System.IO;
using System.Linq;

namespace BCY.VELTARA.X509
{
    public class X509Certificate : Org.BouncyCastle.X509.X509Certificate
    {
        public X509Certificate(Org.BouncyCastle.Asn1.X509.X509CertificateStructure c) : base(c) { }
    }

    public class X509CertificateParser
    {
        /// <summary>A DER certificate.</summary>
        public X509Certificate ReadCertificate(byte[] input)
        {
            // Only one DER-encoded certificate is parsed here; the BouncyCastle parser also
            // accepts PEM text and certificates held inside PKCS#7 signed data.
            return new X509Certificate(Org.BouncyCastle.Asn1.X509.X509CertificateStructure.GetInstance(Org.BouncyCastle.Asn1.Asn1Object.FromByteArray(input)));
        }
    }
}

namespace BCY.VELTARA.Cms
{
    public class CmsSignedData : Org.BouncyCastle.Cms.CmsSignedData
    {
        public CmsSignedData(byte[] encoded) : base(encoded) { }

        public new SignerInformationStore GetSignerInfos()
        {
            return new SignerInformationStore(base.GetSignerInfos().GetSigners());
        }

        public static CmsSignedData ReplaceSigners(CmsSignedData signedData, SignerInformationStore signerInformationStore)
        {
            return new CmsSignedData(Org.BouncyCastle.Cms.CmsSignedData.ReplaceSigners(signedData, signerInformationStore).GetEncoded());
        }
    }

    public class SignerInformationStore : Org.BouncyCastle.Cms.SignerInformationStore
    {
        public SignerInformationStore(IEnumerable signerInfos) : base(signerInfos.Cast<Org.BouncyCastle.Cms.SignerInformation>().ToList()) { }

        public new ICollection GetSigners()
        {
            return base.GetSigners().Select(signer => new SignerInformation(signer)).ToList();
        }
    }

    public class SignerInformation : Org.BouncyCastle.Cms.SignerInformation
    {
        internal SignerInformation(Org.BouncyCastle.Cms.SignerInformation baseInfo) : base(baseInfo) { }

        public static SignerInformation ReplaceUnsignedAttributes(SignerInformation signerInformation, Asn1.Cms.AttributeTable unsignedAttributes)
        {
            return new SignerInformation(Org.BouncyCastle.Cms.SignerInformation.ReplaceUnsignedAttributes(signerInformation, unsignedAttributes));
        }
    }
}

namespace BCY.VELTARA.Asn1
{
    public class Asn1EncodableVector : Org.BouncyCastle.Asn1.Asn1EncodableVector { }

    public class DerObjectIdentifier : Org.BouncyCastle.Asn1.DerObjectIdentifier
    {
        public DerObjectIdentifier(string identifier) : base(identifier) { }
    }

    public class DerSet : Org.BouncyCastle.Asn1.DerSet
    {
        public DerSet(Org.BouncyCastle.Asn1.Asn1Encodable element) : base(element) { }
    }

    public class DerSequence : Org.BouncyCastle.Asn1.DerSequence
    {
        public DerSequence(Org.BouncyCastle.Asn1.Asn1EncodableVector elementVector) : base(elementVector) { }
    }

    /// <summary>A sequence as Asn1InputStream reads it.</summary>
    public class Asn1Sequence : Org.BouncyCastle.Asn1.Asn1Encodable
    {
        private readonly Org.BouncyCastle.Asn1.Asn1Sequence sequence;

        internal Asn1Sequence(Org.BouncyCastle.Asn1.Asn1Sequence sequence) { this.sequence = sequence; }

        /// <summary>
        /// Unlike BouncyCastle's Asn1Sequence, this wrapper gives access to its elements only
        /// through ToAsn1Object, with no count, indexer or enumeration of its own.
        /// </summary>
        public override Org.BouncyCastle.Asn1.Asn1Object ToAsn1Object() { return sequence; }
    }

    public class Asn1InputStream : Org.BouncyCastle.Asn1.Asn1InputStream
    {
        public Asn1InputStream(Stream input) : base(input) { }

        /// <summary>The next object; a sequence comes as this namespace's Asn1Sequence.</summary>
        public new object ReadObject()
        {
            Org.BouncyCastle.Asn1.Asn1Object next = base.ReadObject();
            Org.BouncyCastle.Asn1.Asn1Sequence sequence = next as Org.BouncyCastle.Asn1.Asn1Sequence;
            return sequence != null ? new Asn1Sequence(sequence) : (object)next;
        }
    }
}

namespace BCY.VELTARA.Asn1.Cms
{
    public class AttributeTable : Org.BouncyCastle.Asn1.Cms.AttributeTable
    {
        public AttributeTable(Org.BouncyCastle.Asn1.Asn1EncodableVector v) : base(v) { }
    }
}
