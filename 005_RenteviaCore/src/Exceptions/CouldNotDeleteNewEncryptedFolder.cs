/*
 * Marker exception with no message, so handlers can tell the failure only by its type.
 */
using System;

namespace Rentevia.Core.Exceptions
{
    public class CouldNotDeleteNewEncryptedFolder : Exception
    {
        public CouldNotDeleteNewEncryptedFolder()
        {

        }
    }
}
