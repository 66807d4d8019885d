/*
 * Base class for migration info pages. Each subclass names the last version that lacked its
 * feature, and pages sort by that version. IsRequired checks that version against the current
 * version stored in the settings.
 */
using Rentevia.Core;
using System;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views.MigrationInfo
{
    public abstract class AbstractMigrationPageControl : UserControl, IComparable<AbstractMigrationPageControl>
    {
        public abstract Version LastVersionWithoutFeature { get; }

        public virtual bool IsRequired()
        {
            var alreadyUsedVersion = DefaultRenteviaSettings.Instance.ApplicationSettings.CurrentVersion;
            return !String.IsNullOrWhiteSpace(alreadyUsedVersion) && !(LastVersionWithoutFeature.CompareTo(new Version(alreadyUsedVersion)) < 0);
        }

        public int CompareTo(AbstractMigrationPageControl other)
        {
            return LastVersionWithoutFeature.CompareTo(other.LastVersionWithoutFeature);
        }
    }
}
