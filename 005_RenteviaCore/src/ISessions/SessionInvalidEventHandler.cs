/*
 * Handler signature that receives a sender and SessionInvalidEventArgs.
 */
using Rentevia.Common.Types;

namespace Rentevia.Core.ISessions
{
    public delegate void SessionInvalidChanged(object sender, SessionInvalidEventArgs e);
}
