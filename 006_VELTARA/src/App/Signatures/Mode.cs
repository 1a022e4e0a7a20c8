namespace App.Signatures
{
    /// <summary>OCSP certificate status: Primary = good, Secondary = revoked, Tertiary = unknown.</summary>
    internal enum Mode
    {
        Primary,
        Secondary,
        Tertiary
    }
}
