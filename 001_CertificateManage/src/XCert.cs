/*
 * Wraps an SBX509 certificate to expose its subject common name, organization and first RFC 822
 * email, and builds "name<email>" display text for both SBX509 and .NET certificates. Instance
 * properties read the certificate handed to the constructor rather than inherited base state, and
 * turn any exception into an empty string; the static formatters hold no state.
 */
using System;
using SBX509;
using SBX509Ext;
namespace CertificateManage
{
    public class XCert : TElX509Certificate
    {
        /// <summary>
        /// Wrapped certificate that every instance property reads; the constructor sets it.
        /// </summary>
        private TElX509Certificate cert;
        public TElX509Certificate Cert
        {
            get { return cert; }
        }
        public string CommonName
        {
            get
            {
                try
                {
                    return cert.SubjectName.CommonName;
                }
                catch
                {
                    return String.Empty;
                }
            }
        }
        public string O
        {
            get
            {
                try
                {
                    return cert.SubjectName.Organization;
                }
                catch
                {
                    return String.Empty;
                }
            }
        }
        /// <summary>
        /// Walks the subject alternative names in order and returns the first RFC 822 entry, or
        /// empty when there is none or when any access throws.
        /// </summary>
        public string Email
        {
            get 
            {
                try
                {
                    string ret = string.Empty;
                    for (int i = 0; i < cert.Extensions.SubjectAlternativeName.Content.Count; i++)
                    {
                        TElGeneralName val = cert.Extensions.SubjectAlternativeName.Content[i];
                        if (val.NameType == TSBGeneralName.gnRFC822Name)
                        {
                            ret = val.RFC822Name;
                            break;
                        }

                    }
                    return ret;
                }
                catch
                {
                    return String.Empty;
                }
            }
        }
        public XCert(TElX509Certificate certPrm)
        {
            cert = certPrm;
        }
        public override string ToString()
        {
            // The trim only tests for blank: a whitespace-only email gives the bare common name,
            // otherwise the untrimmed email is placed in angle brackets directly after the name.
            if (String.IsNullOrEmpty(Email.Trim())) return CommonName;
            return String.Format("{0}<{1}>", CommonName, Email);
        }
        /// <summary>
        /// Uses the same email scan and format as ToString, but on any certificate passed in and
        /// with no try block, so a failing property access reaches the caller.
        /// </summary>
        public static string FormatTElX509CertName(TElX509Certificate certificate)
        {

            string email = string.Empty;
            for (int i = 0; i < certificate.Extensions.SubjectAlternativeName.Content.Count; i++)
            {
                TElGeneralName val = certificate.Extensions.SubjectAlternativeName.Content[i];
                if (val.NameType == TSBGeneralName.gnRFC822Name)
                {
                    email = val.RFC822Name;
                    break;
                }
                
            }
            string commonName = certificate.SubjectName.CommonName;
            if (String.IsNullOrEmpty(email.Trim())) return commonName;
            return String.Format("{0}<{1}>", commonName, email);

        }
        public static string FormatX509CertName(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            // Both lookups pass false, so they read the subject rather than the issuer; the result
            // follows the same name<email> rule.
            string email = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.EmailName, false); ;
            string commonName = certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            if (String.IsNullOrEmpty(email.Trim())) return commonName;
            return String.Format("{0}<{1}>", commonName,email);

        }

    }
}
