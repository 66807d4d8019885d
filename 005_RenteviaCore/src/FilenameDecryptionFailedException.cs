namespace Rentevia.Core
{
    using Rentevia.Assets.Strings;

    public class FilenameDecryptionFailedException : SecDetailedException
    {
        public FilenameDecryptionFailedException()
        {
        }

        /// <summary>
        /// Only the failure reason is overridden; other texts come from SecDetailedException.
        /// </summary>
        public override string FailureReason => SecStrings.DESC_CouldNotDecryptTheFilename;
    }
}
