/*
 * Wraps a .NET X509Certificate2 in CertBase and adds organization and organizational-unit lookups
 * by splitting distinguished-name strings on commas. GetXCert finds a certificate whose ToString
 * text equals a given string. It searches the current user's Personal store first and then the
 * AddressBook store, and only considers certificates whose CertBase KeyUsages include
 * NonRepudiation or DataEncipherment.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using VELTARA.Pki;

namespace vSign
{
    public class XCert2 : CertBase
    {
        /// <summary>
        /// Keeps its own reference to the certificate, alongside the one given to the base
        /// constructor, for the O and OU parsing.
        /// </summary>
        X509Certificate2 cert = null;

        public string O
        {
            get
            {
                try
                {
                    string issuer = cert.Issuer;
                    // Components are trimmed, and the first one that starts with "O=" gives the
                    // value; "OU=" parts do not match because their second character differs. For
                    // example, issuer "CN=Root CA, O=Example Org, C=US" gives "Example Org".
                    string[] issuers = issuer.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    string o = string.Empty;
                    for (int i = 0; i < issuers.Length; i++)
                    {
                        issuer = issuers[i].Trim();
                        if (issuer.IndexOf("O=") == 0)
                        {
                            o = issuer.Substring(2); break;
                        }
                    }
                    return o;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        public string OU
        {
            get
            {
                try
                {
                    string subject = cert.Subject;
                    string[] subjects = subject.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // Same parsing as O, but on the subject name and taking the first "OU="
                    // component. If none is found the result is "".
                    string ou = string.Empty;
                    for (int i = 0; i < subjects.Length; i++)
                    {
                        subject = subjects[i].Trim();
                        if (subject.IndexOf("OU=") == 0)
                        {
                            ou = subject.Substring(3); break;
                        }

                    }
                    return ou;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public XCert2(X509Certificate2 cert)
            : base(cert)
        {
            this.cert = cert;
        }

        public static XCert2 GetXCert(string certStr)
        {
            // Both stores are opened for the current user. Personal is searched before
            // AddressBook, and the first match wins.
            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2 xcert = null;
            XCert2 signCert2 = null;
            X509Certificate2Enumerator crts = null;
            try
            {
                crts = store.Certificates.GetEnumerator();
                while (crts.MoveNext())
                {
                    xcert = crts.Current;
                    signCert2 = new XCert2(xcert);
                    // Only certificates whose key usage allows non-repudiation or data
                    // encipherment are compared.
                    if ((signCert2.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0 || (signCert2.KeyUsages & X509KeyUsageFlags.DataEncipherment) != 0)
                    {
                        // A match needs the exact CertBase display string. Returning here still
                        // runs the finally block, so the store is closed.
                        if (signCert2.ToString() == certStr)
                            return signCert2;
                    }
                }
            }
            finally
            {
                store.Close();
            }


            store = new X509Store(StoreName.AddressBook);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                crts = store.Certificates.GetEnumerator();
                while (crts.MoveNext())
                {
                    xcert = crts.Current;
                    signCert2 = new XCert2(xcert);
                    if ((signCert2.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0 || (signCert2.KeyUsages & X509KeyUsageFlags.DataEncipherment) != 0)
                    {
                        if (signCert2.ToString() == certStr)
                            return signCert2;
                    }
                }
            }
            finally
            {
                store.Close();
            }
            // Returns null when neither store holds a matching certificate.
            return null;
        }
    }
}
