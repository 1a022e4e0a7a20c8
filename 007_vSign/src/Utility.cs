namespace vGovDigitalSign.Utility
{
    /// <summary>
    /// frmCertInfo imports this namespace but uses none of its members; this type only makes the
    /// namespace exist.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
