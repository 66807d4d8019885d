/*
 * Migration info page that counts as required when the stored version is at most 2.2.423.322.
 */
using System;
using System.Windows.Controls;

using Rentevia.Core;

namespace Rentevia.UI.WPF.Views.MigrationInfo.MigrationInfos
{
    public partial class ShareSecureLinksViaWhisplyMigrationInfo : AbstractMigrationPageControl
    {
        public ShareSecureLinksViaWhisplyMigrationInfo()
        {
            InitializeComponent();
        }

        public override Version LastVersionWithoutFeature
        {
            get
            {
                // This threshold matches the provider sync state page, so the two pages compare as
                // equal when sorted.
                return new Version(2, 2, 423, 322);
            }
        }
    }
}
