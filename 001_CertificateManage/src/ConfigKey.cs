/*
 * Lists eleven named keys: three Use switches, two URLs, four proxy settings, License and
 * vSignPath.
 */
namespace CertificateManage
{
    public enum ConfigKey
    {
        UseTsa,
        UseCrl,
        UseProxy,
        TsaUrl,
        CRLUrl,
        ProxyUser,
        ProxyPassword,
        ProxyServer,
        ProxyPort,
        License,
        vSignPath
    }
}
