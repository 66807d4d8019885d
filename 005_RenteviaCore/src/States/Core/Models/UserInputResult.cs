namespace Rentevia.Core.States.Core.Models
{
    /// <summary>
    /// The answer to a prompt; a canceled answer ends the wait with a cancellation.
    /// </summary>
    public class UserInputResult
    {
        public bool Canceled { get; set; }
    }
}
