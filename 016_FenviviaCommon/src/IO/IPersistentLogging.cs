/*
 * Declares turning persistent logging on with arguments and off again, and reading those arguments
 * back.
 */
namespace Fenvivia.Common.IO
{
    public interface IPersistentLogging
    {
        string[] Arguments { get;  }

        void Enable(string[] arguments);
        
        void Disable();
    }
}
