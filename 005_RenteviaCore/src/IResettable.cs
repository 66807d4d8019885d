/*
 * Declares a single parameterless Reset operation that implementing types must provide.
 */
namespace Rentevia.Core
{
    public interface IResettable
    {
        void Reset();
    }
}
