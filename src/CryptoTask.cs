using System;

namespace CryptoToolUI
{
    /// <summary>
    /// The settings of one crypto task, as the user makes them in the main window and as they
    /// are saved to and loaded from a crypto task file.
    /// </summary>
    public class CryptoTask
    {
        public CryptoTask()
        {
            // No machine group is chosen in a new task.
            MachineGroupIndex = -1;
        }

        public DateTime ActivationDate { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public bool IsExpirationByDatePicker { get; set; }

        public bool IsEncryptionFromBeginning { get; set; }

        public string EncryptionStartFrom { get; set; }

        public bool IsSaveToSource { get; set; }

        public string TargetPath { get; set; }

        public string KeyStorePath { get; set; }

        public int MachineGroupIndex { get; set; }

        public bool IsDebugOutput { get; set; }

        public string PatternSuffix { get; set; }

        // The paths of the input zip files, each followed by a comma.
        public string InputFiles { get; set; }
    }
}
