using System;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Threading;
using System.Windows.Forms;

internal static class Launcher {
    [STAThread]
    static void Main(string[] args) {
        try {
            // Resolved from the executable's folder, not the working directory.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string script = Path.Combine(root, "scripts", "windows", "launcher.ps1");
            if (!File.Exists(script)) {
                throw new FileNotFoundException("请完整解压 ZIP 后，在同一目录启动 RoundArchiveLauncher.exe。");
            }
            InitialSessionState state = InitialSessionState.CreateDefault2();
            // Bypass applies only to this runspace, so machine-wide policy is left unchanged.
            state.ExecutionPolicy = Microsoft.PowerShell.ExecutionPolicy.Bypass;
            using (Runspace runspace = RunspaceFactory.CreateRunspace(state)) {
                using (PowerShell shell = PowerShell.Create()) {
                    runspace.ApartmentState = ApartmentState.STA;
                    runspace.ThreadOptions = PSThreadOptions.UseCurrentThread;
                    runspace.Open();
                    shell.Runspace = runspace;
                    shell.AddCommand(script);
                    // A value-taking flag given last fails the bounds check and is reported as
                    // unrecognised.
                    for (int index = 0; index < args.Length; index++) {
                        // Any number of leading dashes is stripped, so "-Port" and "--Port" match
                        // alike; names stay case-sensitive.
                        string key = args[index].TrimStart('-');
                        if (key == "NoBrowser") {
                            shell.AddParameter(key, true);
                        } else if ((key == "DataDir" || key == "Port" || key == "ArchiveCache") && ++index < args.Length) {
                            shell.AddParameter(key, args[index]);
                        } else {
                            throw new ArgumentException("无法识别启动参数：" + key);
                        }
                    }
                    shell.Invoke();
                    if (shell.HadErrors) {
                        // Only the first error record is shown, even when the script wrote
                        // several.
                        throw new InvalidOperationException(shell.Streams.Error[0].ToString());
                    }
                }
            }
        } catch (Exception error) {
            MessageBox.Show(error.Message, "回合档案 · 启动失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
