// Stand-in for SecureBlackbox's certificate classes: namespaces the callers import whose members belong to the XML/PKCS#7/TSP part, written from the callers, handing on to BouncyCastle and System.Security.
// Each holds one internal type only so that its `using` compiles; that part's classes go in beside it.
namespace SBASN1 { internal static class NamespaceAnchor { } }
namespace SBAttrCertClasses { internal static class NamespaceAnchor { } }
namespace SBCryptoProv { internal static class NamespaceAnchor { } }
namespace SBFileStorage { internal static class NamespaceAnchor { } }
namespace SBMIME { internal static class NamespaceAnchor { } }
namespace SBPKCS7 { internal static class NamespaceAnchor { } }
namespace SBPKCS9 { internal static class NamespaceAnchor { } }
namespace SBPKCS12 { internal static class NamespaceAnchor { } }
namespace SBStrUtils { internal static class NamespaceAnchor { } }
namespace SBTSPCommon { internal static class NamespaceAnchor { } }
namespace SBXMLAdES { internal static class NamespaceAnchor { } }
namespace SBXMLCrypt { internal static class NamespaceAnchor { } }
namespace SBXMLDefs { internal static class NamespaceAnchor { } }
namespace SBXMLEnc { internal static class NamespaceAnchor { } }
namespace SBXMLSpec { internal static class NamespaceAnchor { } }
namespace SecureBlackbox.XMLSecurity { internal static class NamespaceAnchor { } }
