/*
 * Declares the handler signature for events that carry AuthDetailsEventArgs.
 */
namespace Rentevia.KeyServer.Api
{
    public delegate void AuthDetailsChanged(object sender, AuthDetailsEventArgs e);
}
