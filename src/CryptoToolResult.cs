namespace CryptoToolUI
{
    /// <summary>
    /// What the command-line crypto tool gave for one zip file.
    /// </summary>
    public class CryptoToolResult
    {
        public string FilePath { get; set; }

        public int ExitCode { get; set; }

        public string Message { get; set; }

        // What the tool printed while it ran.
        public string Output { get; set; }
    }
}
