/*
 * Holds the texts and switches a user interface uses while a bulk operation runs. These are the
 * progress description, the FutureHandling dialog title and message, and whether to show the
 * modify warning and the sync warning on success, each with an optional custom title and text. The
 * chained operation copies its own instance and replaces the three texts with those of its current
 * step, so the warning settings stay those of the chain. Every field is a string or a bool, so a
 * member-wise clone gives a copy whose changes do not reach the original.
 */
using System.Diagnostics;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Storage.BulkOperation.Helper
{
    /// <summary>
    /// Use this instead of deriving from BulkOperationAbstract so you can use a ChainedBulkOperation
    /// without tying your UI to a foreign namespace :)
    /// </summary>
    public class BulkOperationUIOptions : ICopyable
    {
        #region fields

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string progressDescription;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string futureHandlingTitle;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string futureHandlingMessage;

        /// <summary>
        /// On by default, so a new instance shows the modify warning unless this is turned off.
        /// </summary>
        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private bool displayModifyWarning = true;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string customModifyWarningTitle;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string customModifyWarningText;

        /// <summary>
        /// Also on by default, for the sync warning on success.
        /// </summary>
        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private bool displaySyncWarningOnSuccess = true;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string customSyncWarningOnSuccessTitle;

        [ DebuggerBrowsable ( DebuggerBrowsableState.Never ) ]
        private string customSyncWarningOnSuccessText;

        #endregion fields
        #region constructors

        /// <summary>
        /// Leaves every text null and both display flags true.
        /// </summary>
        public BulkOperationUIOptions ( )
        {
        }

        #endregion constructors
        #region properties

        /// <summary>
        /// Textual description of the steps that are going to be performed
        /// by this bulk operation, i.e. "Downloading synced files"
        /// </summary>
        [ CanBeNull ]
        public string ProgressDescription
        {
            get { return progressDescription; }
            set { progressDescription = value; }
        }

        /// <summary>
        /// Title for the FutureHandling dialog, i.e. "Setting up virtual drive"
        /// </summary>
        [ CanBeNull ]
        public string FutureHandlingTitle
        {
            get { return futureHandlingTitle; }
            set { futureHandlingTitle = value; }
        }

        /// <summary>
        /// Content for the FutureHandling dialog, i.e. "Successfully synced virtual drive."
        /// </summary>
        [ CanBeNull ]
        public string FutureHandlingMessage
        {
            get { return futureHandlingMessage; }
            set { futureHandlingMessage = value; }
        }

        public bool DisplayModifyWarning
        {
            get { return displayModifyWarning; }
            set { displayModifyWarning = value; }
        }

        [ CanBeNull ]
        public string CustomModifyWarningTitle
        {
            get { return customModifyWarningTitle; }
            set { customModifyWarningTitle = value; }
        }

        [ CanBeNull ]
        public string CustomModifyWarningText
        {
            get { return customModifyWarningText; }
            set { customModifyWarningText = value; }
        }

        public bool DisplaySyncWarningOnSuccess
        {
            get { return displaySyncWarningOnSuccess; }
            set { displaySyncWarningOnSuccess = value; }
        }

        [ CanBeNull ]
        public string CustomSyncWarningOnSuccessTitle
        {
            get { return customSyncWarningOnSuccessTitle; }
            set { customSyncWarningOnSuccessTitle = value; }
        }

        [ CanBeNull ]
        public string CustomSyncWarningOnSuccessText
        {
            get { return customSyncWarningOnSuccessText; }
            set { customSyncWarningOnSuccessText = value; }
        }

        #endregion properties
        #region methods

        /// <summary>
        /// Copies through MemberwiseClone. All fields are strings or bools, so setting a property
        /// on the copy does not change this object. T must be a type this object can be cast to,
        /// such as BulkOperationUIOptions; otherwise the cast throws InvalidCastException.
        /// </summary>
        public T DeepCopy < T > ( ) where T : class
        {
            T copy = (T) MemberwiseClone ( );

            return copy;
        }

        #endregion methods
    }
}
