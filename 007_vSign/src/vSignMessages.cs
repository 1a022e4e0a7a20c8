/*
 * Declares enums naming the configuration setting keys and the vSign version choices, including
 * None.
 */
namespace vSign
{
    public enum ConfigKey
    {
        UseTsa, UseCrl, UseProxy, TsaUrl, CRLUrl,
        ProxyUser, ProxyPassword, ProxyServer, ProxyPort,
        License, vSignPath
    }

    public enum vSignVersion
    {
        vSign3, vSign2, None
    }
}
