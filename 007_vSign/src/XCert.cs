/*
 * Wraps a library X.509 certificate to expose its subject common name, organization and first
 * e-mail for display as "Name<email>". The property getters read the certificate passed to the
 * constructor and turn any exception into an empty string. The two static formatters build the
 * same display form directly from either the library certificate type or a .NET X509Certificate2.
 */
using System;
using System.Security.Cryptography.X509Certificates;

using SBX509;
using SBX509Ext;
using SBUtils;

namespace vSign
{
    /// <summary>
    /// Although it derives from TElX509Certificate, every member shown reads the separately held
    /// instance in cert rather than inherited state.
    /// </summary>
    public class XCert : TElX509Certificate
    {
        private TElX509Certificate cert = null;
        public TElX509Certificate Cert { get { return cert; } }

        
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
                    return string.Empty;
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
                    return string.Empty;
                }
            }
        }

        public string Email
        {
            get
            {
                try
                {
                    string eMail = string.Empty;
                    // Returns the first RFC 822 name in the subject alternative name extension, or
                    // empty if there is none. If reading the extension throws, the catch also
                    // yields empty.
                    for (int i = 0; i < cert.Extensions.SubjectAlternativeName.Content.Count; i++)
                    {
                        TElGeneralName generalName = cert.Extensions.SubjectAlternativeName.Content.get_Names(i);
                        if (generalName.NameType == TSBGeneralName.gnRFC822Name)
                        {
                            eMail = generalName.RFC822Name; break;
                        }
                    }
                    return eMail;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public XCert(TElX509Certificate certPrm)
        {
            cert = certPrm;
        }

        public override string ToString()
        {
            // With no e-mail the display is just the common name; otherwise it is the common name
            // followed by the e-mail in angle brackets.
            if (string.IsNullOrEmpty(Email.Trim()))
                return CommonName;
            else
                return string.Format("{0}<{1}>", CommonName, Email);
        }

        public static string FormatTElX509CertName(TElX509Certificate certificate)
        {
            string eMail = string.Empty;

            // Uses the same lookup as the Email property but has no catch, so any exception from
            // the extension or subject name reaches the caller.
            for (int i = 0; i < certificate.Extensions.SubjectAlternativeName.Content.Count; i++)
            {
                TElGeneralName generalName = certificate.Extensions.SubjectAlternativeName.Content.get_Names(i);
                if (generalName.NameType == TSBGeneralName.gnRFC822Name)
                {
                    eMail = generalName.RFC822Name; break;
                }
            }

            string email = eMail;
            string simpleName = certificate.SubjectName.CommonName;
            
            if (string.IsNullOrEmpty(email.Trim()))
                return simpleName;
            else
                return string.Format("{0}<{1}>", simpleName, email);
        }

        public static string FormatX509CertName(X509Certificate2 certificate)
        {
            // Uses the .NET name lookup for the e-mail and simple name; the false argument selects
            // the subject rather than the issuer.
            string email = certificate.GetNameInfo(X509NameType.EmailName, false);
            string simpleName = certificate.GetNameInfo(X509NameType.SimpleName, false);
            if (string.IsNullOrEmpty(email.Trim()))
                return simpleName;
            else
                return string.Format("{0}<{1}>", simpleName, email);
        }
    }
}
