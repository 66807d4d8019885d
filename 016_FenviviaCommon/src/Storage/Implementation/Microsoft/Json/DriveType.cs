/*
 * Three drive kinds distinguished by this implementation's JSON types.
 */
namespace Fenvivia.Common.Storage.Implementation.Microsoft.Json
{
    public enum DriveType
    {
        DocumentLibrary,
        Business,
        Personal
    }
}
