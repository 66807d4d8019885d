/*
 * Five named levels; declared order makes Debug 0 and OFF 4.
 */
namespace Rentevia.Core
{
    public enum DebugLevel
    {
        Debug, Default, Info, Error, OFF
    }
}
