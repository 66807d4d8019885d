namespace Rentevia.FileSystem
{
    /// <summary>How paths on the drive are written.</summary>
    public static class FileStructureHelper
    {
        /// <summary>The drive's root, in front of every virtual path.</summary>
        public const string DossierRootPath = @"\";
    }
}
