namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Tells a password dialog whether the entered password may be submitted.
    /// </summary>
    public interface IPasswordValidator
    {
        bool IsPasswordValid(string password);
    }
}
