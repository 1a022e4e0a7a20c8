/*
 * Wraps a .NET X509Certificate2 on top of CertBase, adding organization and organizational-unit
 * lookups by splitting distinguished-name strings on commas. GetXCert looks up a certificate by
 * its display text: it searches the My store, then AddressBook, and skips any certificate whose
 * KeyUsages lack both NonRepudiation and DataEncipherment.
 */
using System;
using VELTARA.Pki;
using System.Security.Cryptography.X509Certificates;

namespace CertificateManage
{
   public class XCert2:CertBase
    {
       private X509Certificate2 cert;
       public string O
       {
           get 
           {
               try
               {
                   // Reads the Issuer name, not the Subject, so this returns the issuer's
                   // organization; OU below reads the Subject.
                   string store = cert.Issuer;
                   string[] elements = store.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                   string ret = string.Empty;
                   for (int i = 0; i < elements.Length; i++)
                   {
                       store = elements[i].Trim();
                       // Requires "O=" at the very start of the trimmed piece, so "OU=..." never
                       // matches: "CN=Root, OU=Dept, O=Org1" splits and trims to "CN=Root",
                       // "OU=Dept", "O=Org1", giving "Org1".
                       if (store.IndexOf("O=") == 0)
                       {
                           ret = store.Substring(2);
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
       public string OU
       {
           get
           {
               try
               {
                   string store = cert.Subject;
                   string[] elements = store.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                   string ret = string.Empty;
                   for (int i = 0; i < elements.Length; i++)
                   {
                       store = elements[i].Trim();
                       // Only the first OU value is returned; with no OU piece the result stays
                       // empty.
                       if (store.IndexOf("OU=") == 0)
                       {
                           ret = store.Substring(3);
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


        public XCert2(X509Certificate2 cert)
            : base(cert)
        {
            this.cert = cert;


        }
        public static XCert2 GetXCert(string certStr)
        {
            // StoreName.My with no location opens the current user's personal store.
            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadWrite);

            X509Certificate2 item;
            XCert2 x;
            X509Certificate2Enumerator excert = store.Certificates.GetEnumerator();
            while (excert.MoveNext())
            {
                item = excert.Current;
                x = new XCert2(item);
                // A certificate with neither NonRepudiation nor DataEncipherment is skipped even
                // when its text matches.
                if ((x.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0
                || (x.KeyUsages & X509KeyUsageFlags.DataEncipherment) != 0)
                {
                    // Closes the store before returning the match; AddressBook is searched only
                    // when My yields none.
                    if (x.ToString() == certStr) { store.Close(); return x; }
                }

            }
            store.Close();
            store = new X509Store(StoreName.AddressBook);
            store.Open(OpenFlags.ReadWrite);
            excert = store.Certificates.GetEnumerator();
            while (excert.MoveNext())
            {
                item = excert.Current;
                x = new XCert2(item);
                if ((x.KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0
                || (x.KeyUsages & X509KeyUsageFlags.DataEncipherment) != 0)
                {
                    if (x.ToString() == certStr) { store.Close(); return x; }
                }

            }
            store.Close();
            // Null means no qualifying certificate in either store has text exactly equal to
            // certStr.
            return null;
        }
    }
}
