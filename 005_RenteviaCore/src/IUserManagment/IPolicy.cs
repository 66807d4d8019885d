/*
 * Single policy entry as a string key and value.
 */
using System;

namespace Rentevia.Core.IUserManagment
{
    public interface IPolicy
    {
        String Key { get; set; }
        String Value { get; set; }
    }
}
