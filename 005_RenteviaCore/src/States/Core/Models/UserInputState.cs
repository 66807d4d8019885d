using System;

namespace Rentevia.Core.States.Core.Models
{
    /// <summary>
    /// A prompt handed to the user interface, which answers through CompletionHandler.
    /// </summary>
    public class UserInputState<T> where T : UserInputResult
    {
        public Action<T> CompletionHandler { get; set; }
    }
}
