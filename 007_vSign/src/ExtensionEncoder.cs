/*
 * Static helpers that turn certificate extension objects into readable "Name=value" text. Each
 * extension-specific Get* method reads fields from its extension, renders byte arrays with
 * BuildHexString and joins the pieces with AddSt. General names go through GetGeneralName, which
 * collects values into a Hashtable keyed by name kind and comma-joins repeats. GetHashTableText
 * then turns that table into one "key=value" line per kind. No state is kept between calls: each
 * top-level method builds its own table or string.
 */
using System;
using System.Collections;
using System.IO;
using SBUtils;
using SBX509;
using SBX509Ext;
using SBRDN;
using SBASN1;

namespace vSign
{ 
    /// <summary>
    /// ExtensionEncoder
    /// </summary>
    public class ExtensionEncoder
    {        
        /// <summary>
        /// AddSt
        /// </summary>
        public static string AddSt(string St, string AddSt, string Separator)
        {
            // Joins AddSt onto St with Separator and drops the separator when St is empty. For
            // example, ("a", "b", ", ") gives "a, b" and ("", "b", ", ") gives "b".
            string Result = "";
            if (St != "")
            {
                Result = St + Separator + AddSt;
            }
            else
            {
                Result = AddSt;
            }
            // An empty or null addition leaves St unchanged, so callers can pass optional pieces
            // without leaving a dangling separator.
            if (AddSt == "" || AddSt == null)
            {
                Result = St;
            }
            // Covers the case where St is null and there is nothing to add, so callers always get
            // a non-null string.
            if (Result == null) Result = "";
            // Text from GetHashTableText already ends each line in CRLF, so joining it with a CRLF
            // separator would leave a blank line. This single pass collapses each doubled CRLF
            // back to one.
            Result = Result.Replace("\r\n\r\n", "\r\n");
            return Result;
        }

        /// <summary>
        /// BuildHexString
        /// </summary>
        public static string BuildHexString(byte[] St)
        {
            // A null array renders as an empty string rather than throwing.
            if (St == null) return "";
            string Result = "";
            for (int i = 0; i <= St.Length - 1; i++)
            {
                // Each byte is written in lowercase hex without zero padding and followed by a
                // space. So {0x0A, 0x1F} becomes "a 1f ", trailing space included.
                Result += St[i].ToString("x") + " ";
            }
            return Result;
        }

        /// <summary>
        /// GetRDNValue
        /// </summary>
        public static string GetRDNValue(TElRelativeDistinguishedName Value)
        {            
            string Result = null;
            int i = 0;
            Result = "";
            // Each attribute of the relative distinguished name becomes "OID=hex value", and these
            // are joined with ", ". An RDN with no attributes yields "".
            for (i = 0; i <= Value.Count - 1; i++)
            {
                Result = AddSt(Result, SBUtils.__Global.OIDToStr(Value.get_OIDs(i)) + '=' + BuildHexString(Value.get_Values(i)), ", ");
            }            
            return Result;
        }


        /// <summary>
        /// GetHashTableText
        /// </summary>
        public static string GetHashTableText(ref Hashtable Hash)
        {
            string Result = "";            
            // Hashtable enumeration order is not defined, so the lines may not come out in the
            // order the keys were added.
            foreach (object element in Hash.Keys)
            {
                if (element != null)
                {
                    // Writes one "key=value" line per entry, each ending in CRLF.
                    Result = Result + element.ToString() + "=" + Hash[element].ToString() + "\r\n";
                }
            }            
            return Result;
        }


        /// <summary>
        /// AddValue
        /// </summary>
        public static void AddValue(ref Hashtable Hash, string Key, string Value)
        {
            // Null or empty values are skipped, so a general name with an empty field adds no key.
            if (Value == null) return;
            if (Value.Length == 0) return;
            string S = "";
            try
            {                
                // A missing key returns null from the Hashtable, and ToString on null throws. The
                // catch treats that case as "no existing value".
                S = Hash[Key].ToString();
            }
            catch (Exception)
            {                
                S = "";
            }
            // Repeated values for the same key are joined with a comma and no space. For example,
            // DNS names "a" and "b" give "DNS Name" = "a,b".
            if (S.Length == 0)
                S = Value;
            else
                S = S + "," + Value;
            Hash[Key] = S;
        }

        /// <summary>
        /// GetGeneralName
        /// </summary>
        public static string GetGeneralName(ref Hashtable Target, TElGeneralName Name, string StartTag)
        {
            // Chooses the table key from the name's type and adds its value. A type that matches
            // no branch adds nothing.
            if (Name.NameType == TSBGeneralName.gnRFC822Name)
            {
                AddValue(ref Target, "RFC822 Name", Name.RFC822Name);
            }
            else
                if (Name.NameType == TSBGeneralName.gnDNSName)
                {
                    AddValue(ref Target, "DNS Name", Name.DNSName);
                }
                else
                    if (Name.NameType == TSBGeneralName.gnDirectoryName)
                    {
                        AddValue(ref Target, "Directory Name", GetRDNValue(Name.DirectoryName));
                    }
                    else
                        if (Name.NameType == TSBGeneralName.gnEdiPartyName)
                        {
                            AddValue(ref Target, "Edi Party Name.Name Assigner", Name.EdiPartyName.NameAssigner);
                            AddValue(ref Target, "Edi Party Name.Party Name", Name.EdiPartyName.PartyName);
                        }
                        else
                            if (Name.NameType == TSBGeneralName.gnUri)
                            {
                                AddValue(ref Target, "URI", Name.UniformResourceIdentifier);
                            }
                            else
                                if (Name.NameType == TSBGeneralName.gnIPAddress)
                                {
                                    AddValue(ref Target, "IP Address", Name.IpAddress);
                                }
                                else
                                    if (Name.NameType == TSBGeneralName.gnRegisteredID)
                                    {
                                        AddValue(ref Target, "Registered ID", BuildHexString(Name.RegisteredID));
                                    }
                                    else
                                        if (Name.NameType == TSBGeneralName.gnOtherName)
                                        {
                                            // An other-name is shown as its type OID in the
                                            // library's string form, then "=", then the hex of its
                                            // raw value.
                                            AddValue(ref Target, "Other Name", SBUtils.__Global.OIDToStr(Name.OtherName.OID) + '=' + BuildHexString(Name.OtherName.Value));
                                        }
                                        else
                                            if (Name.NameType == TSBGeneralName.gnUnknown)
                                            {
                                                AddValue(ref Target, "Unknown", "Unknown");
                                            }
            // Returns the text of the whole table, not just this name. When one table is shared
            // across calls, each return therefore includes every name added so far.
            return GetHashTableText(ref Target);
        }

        /// <summary>
        /// GetGeneralNames
        /// </summary>
        public static string GetGeneralNames(TElGeneralNames Names, string StartTag)
        {            
            // All names in the collection share one table, so repeated kinds are merged under one
            // key.
            Hashtable Hash = new Hashtable();
            string Result = "";
            int i = 0;
            for (i = 0; i <= Names.Count - 1; i++)
            {
                // Each call returns the full table text, so the last return already holds every
                // name. An empty collection returns "".
                Result = GetGeneralName(ref Hash, Names.get_Names(i), StartTag);                
            }            
            return Result;
        }

        /// <summary>
        /// GetNameConstraint
        /// </summary>
        public static string GetNameConstraint(TElNameConstraint C, string StartTag)
        {            
            Hashtable Hash = new Hashtable();
            // A fresh table per constraint keeps the names of different subtrees apart.
            string Result = GetGeneralName(ref Hash, C.Base, StartTag);            
            // Example: a DNS base "x.test" with Minimum 0 and Maximum 5 yields "DNS Name=x.test",
            // "Minimum=0" and "Maximum=5" on three lines. AddSt collapses the extra CRLF after the
            // table text.
            Result = AddSt(Result, "Minimum=" + C.Minimum.ToString(), "\r\n");
            Result = AddSt(Result, "Maximum=" + C.Maximum.ToString(), "\r\n");
            return Result;
        }        

        /// <summary>
        /// GetAuthorityInformationAccess
        /// </summary>
        public static string GetAuthorityInformationAccess(TElAuthorityInformationAccessExtension Ext)
        {
            string Result = "";
            string TempStr = "";
            string S = "";            
            Hashtable Hash = new Hashtable();
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                S = GetGeneralName(ref Hash, Ext.get_AccessDescriptions(i).AccessLocation, "Access Location.");
                TempStr = AddSt(TempStr, SBUtils.__Global.OIDToStr(Ext.get_AccessDescriptions(i).AccessMethod), ", ");
            }
            if (TempStr != "")
            {                
            }            
            return Result;
        }

        /// <summary>
        /// GetAuthorityKeyIdentifierValue
        /// </summary>
        public static string GetAuthorityKeyIdentifierValue(TElAuthorityKeyIdentifierExtension Ext)
        {
            string Result = null;            
            Result = "";
            // The serial and key identifier lines are written only when present. The issuer names
            // follow; an empty issuer list leaves the text unchanged because AddSt ignores empty
            // additions.
            if (Ext.AuthorityCertSerial != null) {                
                Result = AddSt(Result, "Authority Cert Serial=" + BuildHexString(Ext.AuthorityCertSerial), "\r\n");
            }
            if (Ext.KeyIdentifier != null) {                
                Result = AddSt(Result, "Key Identifier=" + BuildHexString(Ext.KeyIdentifier), "\r\n");                
            }
            Result = AddSt(Result, GetGeneralNames(Ext.AuthorityCertIssuer, "Authority Cert Issuer."), "\r\n");            
            return Result;
        }

        /// <summary>
        /// GetBasicConstraintValue
        /// </summary>
        public static string GetBasicConstraintValue(TElBasicConstraintsExtension Ext)
        {
            string Result = null;
            // A path length constraint of -1 is shown as "None". For example, a CA with constraint
            // 0 gives "Subject Type=CA" and "Path length constraint=0" on two lines.
            if (Ext.CA)
            {
                Result = string.Format("Subject Type=CA\r\nPath length constraint={0}", (Ext.PathLenConstraint == -1 ? "None" : Ext.PathLenConstraint.ToString()));
            }
            else
            {
                Result = string.Format("Subject Type=End Entity\r\nPath Length Constraint={0}", (Ext.PathLenConstraint == -1 ? "None" : Ext.PathLenConstraint.ToString()));                    
            }            
            return Result;
        }

        /// <summary>
        /// GetCertificatePoliciesValue
        /// </summary>
        public static string GetCertificatePoliciesValue(TElCertificatePoliciesExtension Ext)
        {            
            string Result = "";
            string TempStr = "";
            string CurrentVals = "";
            // Lines for every policy go into one block. CPS URI, Organization and Notice Numbers
            // appear only when non-empty, while Policy Identifier and Explicit Text are always
            // written.
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                if (Ext.get_PolicyInformation(i).CPSURI != "")
                {                    
                    TempStr = AddSt(TempStr, "CPS URI=" + Ext.get_PolicyInformation(i).CPSURI, "\r\n");
                }                
                TempStr = AddSt(TempStr, "Policy Identifier=" + BuildHexString(Ext.get_PolicyInformation(i).PolicyIdentifier), "\r\n");
                TElUserNotice UserNotice = Ext.get_PolicyInformation(i).UserNotice;
                if (UserNotice.Organization != "")
                {                    
                    TempStr = AddSt(TempStr, "Organization=" + UserNotice.Organization, "\r\n");
                }
                CurrentVals = "";
                for (int j = 0; j <= UserNotice.NoticeNumbersCount - 1; j++)
                {
                    // Notice numbers are written in unpadded lowercase hex and separated by
                    // spaces, so 1 and 10 give "1 a".
                    CurrentVals = AddSt(CurrentVals, UserNotice.get_NoticeNumbers(j).ToString("x"), " ");
                }
                if (CurrentVals != "")
                {                    
                    TempStr = AddSt(TempStr, "Notice Numbers=" + CurrentVals, "\r\n");
                }                
                TempStr = AddSt(TempStr, "Explicit Text=" + UserNotice.ExplicitText, "\r\n");
            }
            Result += TempStr;            
            return Result;
        }

        /// <summary>
        /// GetDistributionPointValue
        /// </summary>
        public static string GetDistributionPointValue(TElCRLDistributionPointsExtension Ext)
        {
            string Result = null;
            string S = null;
            TElDistributionPoint Point = null;
            string TempStr = "";
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                Point = Ext.get_DistributionPoints(i);
                // The separator is empty because the general-names text already ends each line
                // with CRLF.
                TempStr = AddSt(TempStr, GetGeneralNames(Point.CRLIssuer, "CRL Issuer."), "");
                TempStr = AddSt(TempStr, GetGeneralNames(Point.Name, "Name."), "");                
                S = "";
                // ReasonFlags is copied into an ArrayList and searched with Contains, which
                // matches only elements equal to the given short. Each test therefore checks for
                // one specific reason value.
                if (new ArrayList(Point.ReasonFlags).Contains((short)1))
                {
                    S = AddSt(S, "Unspecified", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)2))
                {
                    S = AddSt(S, "Key Compromise", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)4))
                {
                    S = AddSt(S, "CA Compromise", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)8))
                {
                    S = AddSt(S, "Affiliation Changed", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)16))
                {
                    S = AddSt(S, "Superseded", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)32))
                {
                    S = AddSt(S, "Cessation Of Operation", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)64))
                {
                    S = AddSt(S, "Certificate Hold", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)128))
                {
                    S = AddSt(S, "Obsolete1", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)256))
                {
                    S = AddSt(S, "Remove From CRL", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)512))
                {
                    S = AddSt(S, "Privilege Withdrawn", ", ");
                }
                if (new ArrayList(Point.ReasonFlags).Contains((short)1024))
                {
                    S = AddSt(S, "AA Compromise", ", ");
                }                
                // Example: a point listing 2 and 4 gets the line "Reason=Key Compromise, CA
                // Compromise". When no value matches, no Reason line is written.
                if ((S != ""))
                {                    
                    TempStr = AddSt(TempStr, "Reason=" + S, "\r\n");
                }
            }
            Result = TempStr;            
            return Result;
        }

        /// <summary>
        /// GetExtendedKeyUsageValue
        /// </summary>
        public static string GetExtendedKeyUsageValue(TElExtendedKeyUsageExtension Ext)
        {
            string Result = null;
            int i = 0;
            Result = "";
            // Known purposes are listed in this fixed order, separated by ", ".
            if (Ext.ServerAuthentication)
            {                
                Result = AddSt(Result, "Server authentication", ", ");
            }
            if (Ext.ClientAuthentication)
            {                
                Result = AddSt(Result, "Client authentication", ", ");
            }
            if (Ext.CodeSigning)
            {                
                Result = AddSt(Result, "Code signing", ", ");
            }
            if (Ext.EmailProtection)
            {                
                Result = AddSt(Result, "E-mail protection", ", ");
            }
            if (Ext.TimeStamping)
            {                
                Result = AddSt(Result, "Time stamping", ", ");
            }            
            // The custom usage count is always written, even when it is 0. The hex form of each
            // custom usage identifier follows it.
            Result = AddSt(Result, "Custom Usage : " + Ext.CustomUsageCount.ToString(), ", ");            
            for (i = 0; i <= Ext.CustomUsageCount - 1; i++)
            {                
                Result = AddSt(Result, BuildHexString(Ext.get_CustomUsages(i)), ", ");
            }            
            return Result;
        }

        /// <summary>
        /// GetKeyUsageValue
        /// </summary>
        public static string GetKeyUsageValue(TElKeyUsageExtension Ext)
        {
            string Result = null;            
            Result = "";

            // Set flags are listed in this fixed order, separated by ", ". With no flag set the
            // result is "".
            if (Ext.DigitalSignature)
            {                
                Result = AddSt(Result, "Digital signature", ", ");
            }
            if (Ext.NonRepudiation)
            {                
                Result = AddSt(Result, "Non-repudation", ", ");
            }
            if (Ext.KeyEncipherment)
            {                
                Result = AddSt(Result, "Key encipherment", ", ");
            }
            if (Ext.DataEncipherment)
            {                
                Result = AddSt(Result, "Data encipherment", ", ");
            }
            if (Ext.KeyAgreement)
            {                
                Result = AddSt(Result, "Key agreement", ", ");
            }
            if (Ext.KeyCertSign)
            {                
                Result = AddSt(Result, "Certificate signing", ", ");
            }
            if (Ext.CRLSign)
            {                
                Result = AddSt(Result, "CRL signing", ", ");
            }
            if (Ext.EncipherOnly)
            {                
                Result = AddSt(Result, "Encipher only", ", ");
            }
            if (Ext.DecipherOnly)
            {                
                Result = AddSt(Result, "Decipher only", ", ");
            }            
            return Result;
        }

        /// <summary>
        /// GetNameConstraints
        /// </summary>
        public static string GetNameConstraints(TElNameConstraintsExtension Ext)
        {
            string Result = null;
            string TempStr = "";
            // Each section header is written only when its list is non-empty, and each
            // constraint's text from GetNameConstraint follows the header.
            if (Ext.ExcludedCount > 0)
            {                
                TempStr = AddSt(TempStr, "Excluded : ", "\r\n");
                for (int i = 0; i <= Ext.ExcludedCount - 1; i++)
                {
                    TempStr = AddSt(TempStr, GetNameConstraint(Ext.get_ExcludedSubtrees(i), ""), "\r\n");
                }
            }
            if (Ext.PermittedCount > 0)
            {                
                TempStr = AddSt(TempStr, "Permitted : ", "\r\n");
                for (int i = 0; i <= Ext.PermittedCount - 1; i++)
                {
                    TempStr = AddSt(TempStr, GetNameConstraint(Ext.get_PermittedSubtrees(i), ""), "\r\n");
                }
            }
            Result = TempStr;            
            return Result;
        }

        /// <summary>
        /// GetIssuerAlternativeNameValue
        /// </summary>
        public static string GetIssuerAlternativeNameValue(TElAlternativeNameExtension Ext)
        {            
            // Renders the same way as GetSubjectAltNameValue: all names of the extension go
            // through one shared table.
            return GetGeneralNames(Ext.Content, "");
        }

        /// <summary>
        /// GetNetscapeCertType
        /// </summary>
        public static string GetNetscapeCertType(TElNetscapeCertTypeExtension Ext)
        {
            int ct = Ext.CertType;
            string Result = "";
            // Each bit of CertType maps to one label. For example, CertType 3 gives "SSL Client,
            // SSL Server" and 0 gives "".
            if ((ct & 1) != 0) Result = AddSt(Result, "SSL Client", ", ");
            if ((ct & 2) != 0) Result = AddSt(Result, "SSL Server", ", ");
            if ((ct & 4) != 0) Result = AddSt(Result, "S/MIME", ", ");
            if ((ct & 8) != 0) Result = AddSt(Result, "Object Signing", ", ");
            if ((ct & 16) != 0) Result = AddSt(Result, "SSL CA", ", ");
            if ((ct & 32) != 0) Result = AddSt(Result, "S/MIME CA", ", ");
            if ((ct & 64) != 0) Result = AddSt(Result, "Object Signing CA", ", ");
            return Result;
        }

        /// <summary>
        /// GetPolicyConstraintsValue
        /// </summary>
        public static string GetPolicyConstraintsValue(TElPolicyConstraintsExtension Ext)
        {            
            string Result = null;
            // Both constraints are written with ToString on two lines.
            Result = "Require Explicit Policy=" + Ext.RequireExplicitPolicy.ToString() + "\r\nInhibit Policy Mapping=" + Ext.InhibitPolicyMapping.ToString();
            return Result;
        }

        /// <summary>
        /// GetPoliciesMappingValue
        /// </summary>
        public static string GetPoliciesMappingValue(TElPolicyMappingsExtension Ext)
        {
            string Result = "";
            string TempStr0 = "";
            string TempStr1 = "";            
            // Issuer and subject policies are built as two lists in the same order, so the i-th
            // entry of one pairs with the i-th entry of the other.
            for (int i = 0; i <= Ext.Count - 1; i++)
            {
                TempStr0 = AddSt(TempStr0, BuildHexString(Ext.get_Policies(i).IssuerDomainPolicy), ", ");
                TempStr1 = AddSt(TempStr1, BuildHexString(Ext.get_Policies(i).SubjectDomainPolicy), ", ");
            }
            Result = "Issuer Domain Policy=" + TempStr0 + "\r\nSubject Domain Policy=" + TempStr1;
            return Result;
        }

        /// <summary>
        /// GetUsagePeriodValue
        /// </summary>
        public static string GetUsagePeriodValue(TElPrivateKeyUsagePeriodExtension Ext)
        {           
            string Result = null;
            // NotAfter is written before NotBefore, each through ToString.
            Result = "Not after=" + Ext.NotAfter.ToString() + "\r\nNot before=" + Ext.NotBefore.ToString();
            return Result;
        }                

        /// <summary>
        /// GetSubjectAltNameValue
        /// </summary>
        public static string GetSubjectAltNameValue(TElAlternativeNameExtension Ext)
        {
            string Result = null;            
            Result = GetGeneralNames(Ext.Content, "");            
            return Result;
        }        
    }
}
