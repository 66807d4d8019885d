// Stands in for Ookii.Dialogs.Wpf (Vista-style common dialogs), which is not served. Only the
// members the program calls: the open-file dialog hands on to WPF's own OpenFileDialog, which
// shows the same Windows common dialog.
using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
    public class VistaOpenFileDialog
    {
        public string InitialDirectory { get; set; }

        public bool RestoreDirectory { get; set; }

        public string Filter { get; set; }

        public bool Multiselect { get; set; }

        public string Title { get; set; }

        public bool CheckFileExists { get; set; }

        public bool DereferenceLinks { get; set; }

        public bool AddExtension { get; set; }

        public string DefaultExt { get; set; }

        public string FileName { get; set; }

        public bool? ShowDialog()
        {
            var dialog = new OpenFileDialog
            {
                InitialDirectory = InitialDirectory,
                RestoreDirectory = RestoreDirectory,
                Filter = Filter,
                Multiselect = Multiselect,
                Title = Title,
                CheckFileExists = CheckFileExists,
                DereferenceLinks = DereferenceLinks,
                AddExtension = AddExtension,
                DefaultExt = DefaultExt,
                FileName = FileName
            };

            bool? result = dialog.ShowDialog();
            FileName = dialog.FileName;
            return result;
        }
    }
}
