// Stand-in for iTextSharp 5, written from the callers, handing on to iTextSharp.LGPLv2.Core and BouncyCastle.
// iTextSharp.text.pdf.security.CertificateUtil: reads the certificate's Authority Information Access extension with BouncyCastle.
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public static class CertificateUtil
    {
        /// <summary>The first OCSP responder URL of the AIA extension, or null.</summary>
        public static string GetOCSPURL(X509Certificate certificate)
        {
            Asn1OctetString value = certificate.GetExtensionValue(X509Extensions.AuthorityInfoAccess);
            if (value == null)
                return null;
            AuthorityInformationAccess aia = AuthorityInformationAccess.GetInstance(Asn1Object.FromByteArray(value.GetOctets()));
            foreach (AccessDescription ad in aia.GetAccessDescriptions())
            {
                if (ad.AccessMethod.Equals(AccessDescription.IdADOcsp)
                    && ad.AccessLocation.TagNo == GeneralName.UniformResourceIdentifier)
                    return DerIA5String.GetInstance(ad.AccessLocation.Name).GetString();
            }
            return null;
        }
    }
}
