/*
 * Three protection states; Initial comes first, so it is the default value.
 */
namespace Rentevia.Core.States.Protection
{
    public enum ProtectionState
    {
        Initial, Protected, Released
    }
}
