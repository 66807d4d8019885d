/*
 * Marker attribute with no members, applicable only to properties.
 */
using System;

namespace Fenvivia.Common.Analytics.Pipe
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SecEncryptedPropertyAttribute : Attribute
    {
        
    }
}
