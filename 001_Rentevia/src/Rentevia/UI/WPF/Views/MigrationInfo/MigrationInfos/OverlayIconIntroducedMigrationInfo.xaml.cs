/*
 * Migration info page that counts as required when the stored version is at most 2.0.437.408.
 */
using System;
using System.Windows.Controls;

using Rentevia.Core;

namespace Rentevia.UI.WPF.Views.MigrationInfo.MigrationInfos
{
    public partial class OverlayIconIntroducedMigrationInfo : AbstractMigrationPageControl
    {
        public OverlayIconIntroducedMigrationInfo()
        {
            InitializeComponent();
        }

        public override Version LastVersionWithoutFeature
        {
            get
            {
                // This threshold matches the non-decryptable filenames page, so sorting treats the
                // two pages as equal.
                return new Version(2, 0, 437, 408);
            }
        }
    }
}
