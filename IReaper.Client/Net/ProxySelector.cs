/*
 * Proxy choices, stored as short values: none, IE settings, or user-specified.
 */
namespace IReaper.Net
{
    public enum ProxySelector : short
    {
        None = 0, IE = 1, UserSpecified = 2
    }
}
