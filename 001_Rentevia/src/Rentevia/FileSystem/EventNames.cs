using Rentevia.Desktop;

namespace Rentevia.FileSystem
{
    /// <summary>The process a request comes from, by the name of its program file.</summary>
    public static class EventNames
    {
        public const string ExplorerFilename = "explorer.exe";

        public const string UpdateMapFilename = "UpdateMap.exe";

        public static string GetEventName(CbfsEventParams eventParams)
        {
            return Helper.GetProcessName(eventParams) ?? string.Empty;
        }
    }
}
