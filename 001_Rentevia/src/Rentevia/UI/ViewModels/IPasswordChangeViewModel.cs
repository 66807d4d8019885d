using GalaSoft.MvvmLight;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Core interface for ViewModels related to changing passwords
    /// </summary>
    public interface IPasswordChangeViewModel
    {
        /// <summary>
        /// Minimum length a password must have
        /// </summary>
        int MinPasswordLength { get; set; }

        /// <summary>
        /// Indicator whether the masterkey is set (user knows old password)
        /// </summary>
        bool IsMasterKeySet { get; set; }

    }
}
