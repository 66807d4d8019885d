namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// One progress step for ConsoleProgressBar: the share done (0 to 1) and a message. A struct,
    /// as the bar keeps its last report in a field that it never creates.
    /// </summary>
    public struct ProgressReport
    {
        public double Value { get; set; }

        public string Message { get; set; }
    }
}
