/*
 * Adds a user switch to the base analytics values, which UpdateServerSettings takes in from
 * another set.
 */
using Fenvivia.Common.Storage.Settings;
using System.ComponentModel;

namespace Rentevia.Core
{
    public interface IAnalyticsSettings : IBaseAnalyticsSettings, ISettings, INotifyPropertyChanged
    {
        bool UserEnabled { get; set; }

        void UpdateServerSettings(IBaseAnalyticsSettings settings);
    }
}
