/*
 * Names the three connection states that the core delegate's connection-change callback receives.
 */
namespace Rentevia.Core
{
    public enum ConnectionState
    {
        Online,
        NoConnection,
        SSLError
    }
}
