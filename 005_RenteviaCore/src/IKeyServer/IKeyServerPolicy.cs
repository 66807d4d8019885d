/*
 * A single policy entry stored as a string key and value.
 */
using System;

namespace Rentevia.Core.IKeyServer
{
    public interface IKeyServerPolicy
    {
        String Key { get; set; }
        String Value { get; set; }
    }
}
