using Rentevia.Scapy.HttpClient;
using Rentevia.UI.Dialog.Wpf.ViewModels;
using Rentevia.UI.TaggedFile.Wpf.ViewModels;
using Rentevia.UI.ViewModels._Abstract;
using Rentevia.UI.WPF.Helpers.Navigation;
using Rentevia.UI.WPF.Helpers.RemoteFile;
using GalaSoft.MvvmLight;
using Fenvivia.Common.Aspects;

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
