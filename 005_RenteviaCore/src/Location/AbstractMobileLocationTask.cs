/*
 * Declares an empty task type with only a parameterless constructor.
 */
namespace Rentevia.Core.Location
{
    public class AbstractMobileLocationTask
    {
        public AbstractMobileLocationTask()
        {
        }
    }
}
