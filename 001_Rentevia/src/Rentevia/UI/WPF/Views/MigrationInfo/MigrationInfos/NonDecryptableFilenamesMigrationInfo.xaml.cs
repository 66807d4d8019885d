/*
 * Migration info page that counts as required when the stored version is at most 2.0.437.408.
 */
using System;
using System.Windows.Controls;

namespace Rentevia.UI.WPF.Views.MigrationInfo.MigrationInfos
{
    public partial class NonDecryptableFilenamesMigrationInfo : AbstractMigrationPageControl
    {
        public NonDecryptableFilenamesMigrationInfo()
        {
            InitializeComponent();
        }

        public override Version LastVersionWithoutFeature
        {
            get
            {
                // This threshold matches the overlay icon page, so the two pages compare as equal
                // when sorted.
                return new Version(2, 0, 437, 408);
            }
        }
    }
}
