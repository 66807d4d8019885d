namespace Rentevia.Desktop.Settings.Migration
{
    /// <summary>
    ///     Interface for necessary settings migrations
    /// </summary>
    public interface ISettingsMigration
    {
        /// <summary>
        ///     Indicates in which order the migrations should be executed if multiple exist
        /// </summary>
        int ExecutionIndex { get; }

        /// <summary>
        ///     Checks if the migration is required
        /// </summary>
        bool IsRequired();

        /// <summary>
        ///     Executes the migration
        /// </summary>
        void Run();
    }
}
