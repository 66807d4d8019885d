/*
 * Observable root folder tied to a provider id, holding path, icon, display name and enabled
 * state, plus read-only properties for provider status, path existence, folder name and drive
 * type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using GalaSoft.MvvmLight;

namespace Rentevia.Core.ISessions
{
    public interface IRootFolder : INotifyPropertyChanged
    {
        int ProviderID { get; set; }
        String Path { get; set; }

        Bitmap Icon { get; set; }

        String Name { get; set; }

        bool Enabled { get; set; }

        bool IsProviderFolder { get; }

        bool PathExists { get; }

        String FolderName { get; }

        DriveType DriveType { get; }
    }
}
