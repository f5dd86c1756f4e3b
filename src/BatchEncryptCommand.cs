using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Threading;
using CryptoToolUI.Properties;

namespace CryptoToolUI
{
    /// <summary>
    /// Runs the command-line crypto tool once for each input zip file, off the UI thread, and
    /// logs one result for each.
    /// </summary>
    public class BatchEncryptCommand : CommandBase
    {
        public BatchEncryptCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }

        public override void Execute(object parameter)
        {
            // The command lines are made here on the UI thread, from the settings as they are
            // when Encrypt is pressed.
            List<string[]> jobs = new List<string[]>();
            foreach (InputItem item in ViewModel.InputItems)
            {
                jobs.Add(new string[] { item.Path, GetArguments(item.Path) });
            }
            // The tool's path is taken relative to the program's folder unless it is rooted.
            string toolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.CryptoToolPath);

            ViewModel.ProgressBarValue = 0;
            ViewModel.IsProgressBarVisible = true;
            ThreadPool.QueueUserWorkItem(state => EncryptAll(toolPath, jobs));
        }

        private string GetArguments(string zipFile)
        {
            string destination = ViewModel.HasTargetPath ? ViewModel.TargetPath : Path.GetDirectoryName(zipFile);
            // With no key store yet there is no group folder, and the tool reports that.
            string groupFolder = ViewModel.KeyStorePath != null ? ViewModel.MachineGroupPath : string.Empty;
            string arguments = string.Format("-src {0} -keys {1} -dest {2} -suffix {3} -activation {4}",
                Quote(zipFile), Quote(groupFolder), Quote(destination),
                Quote(ViewModel.PatternNameSuffix), ViewModel.ActivationDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            if (ViewModel.ExpiryDate.HasValue)
            {
                arguments += " -expiry " + ViewModel.ExpiryDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            }
            if (ViewModel.IsEncryptionFromLine)
            {
                arguments += " -line " + Quote(ViewModel.EncryptionStartLine);
            }
            if (ViewModel.IsDebugging)
            {
                arguments += " -debug";
            }
            return arguments;
        }

        private static string Quote(string value)
        {
            return "\"" + value + "\"";
        }

        // Each result and the progress are handed back to the UI thread, and the progress bar is
        // hidden when the last zip file is done.
        private void EncryptAll(string toolPath, List<string[]> jobs)
        {
            try
            {
                for (int index = 0; index < jobs.Count; index++)
                {
                    CryptoToolResult result = RunCryptoTool(toolPath, jobs[index][0], jobs[index][1]);
                    double progress = (index + 1) * 100.0 / jobs.Count;
                    ViewModel.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        ViewModel.EncryptionResult.Add(result);
                        ViewModel.ProgressBarValue = progress;
                    }));
                }
            }
            finally
            {
                ViewModel.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => ViewModel.IsProgressBarVisible = false));
            }
        }

        private CryptoToolResult RunCryptoTool(string toolPath, string zipFile, string arguments)
        {
            CryptoToolResult result = new CryptoToolResult();
            result.FilePath = zipFile;
            ProcessStartInfo startInfo = new ProcessStartInfo(toolPath, arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    result.Output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    result.ExitCode = process.ExitCode;
                }
            }
            catch (Win32Exception ex)
            {
                // The tool could not be started at all, so its path is named in the log.
                result.ExitCode = -1;
                result.Message = ex.Message + ": " + toolPath;
                return result;
            }
            string message;
            // A code outside the error table is shown as the number itself.
            result.Message = ViewModel.ErrorMessageCollection.TryGetValue(result.ExitCode, out message) ? message : result.ExitCode.ToString();
            return result;
        }
    }
}
