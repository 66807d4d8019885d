/*
 * Base contract for key server records identified by a string Id.
 */
using System;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerIdHolder
    {
        String Id { get; set; }
    }
}
