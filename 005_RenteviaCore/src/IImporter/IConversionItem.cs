/*
 * Describes one conversion unit with a source, a target and a status that observers can watch for
 * changes.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Rentevia.Core.IImporter
{
    public interface IConversionItem : INotifyPropertyChanged
    {
        string Source { get; set; }
        string Target { get; set; }

        ConversionStatus Status { get; set; }

        void Convert(CancellationToken ctoken, Action<long> progress);
    }
}
