// Plain stand-in for PowerShell's hosting API, absent under Mono: hands the script on to pwsh.
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.PowerShell {
    public enum ExecutionPolicy { Bypass }
}

namespace System.Management.Automation.Runspaces {
    public enum PSThreadOptions { UseCurrentThread }

    public class InitialSessionState {
        public Microsoft.PowerShell.ExecutionPolicy ExecutionPolicy;
        public static InitialSessionState CreateDefault2() {
            return new InitialSessionState();
        }
    }

    public static class RunspaceFactory {
        public static Runspace CreateRunspace(InitialSessionState state) {
            return new Runspace { State = state };
        }
    }

    public class Runspace : IDisposable {
        internal InitialSessionState State;
        public Threading.ApartmentState ApartmentState;
        public PSThreadOptions ThreadOptions;
        public void Open() { }
        public void Dispose() { }
    }
}

namespace System.Management.Automation {
    public class PSDataStreams {
        public List<string> Error = new List<string>();
    }

    public class PowerShell : IDisposable {
        public Runspaces.Runspace Runspace;
        public PSDataStreams Streams = new PSDataStreams();
        public bool HadErrors { get { return Streams.Error.Count > 0; } }
        private string arguments;

        public static PowerShell Create() {
            return new PowerShell();
        }

        public void AddCommand(string command) {
            arguments = " -File \"" + command + "\"";
        }

        public void AddParameter(string name, object value) {
            arguments += " -" + name + (value is true ? "" : " \"" + value + "\"");
        }

        public void Invoke() {
            ProcessStartInfo info = new ProcessStartInfo("pwsh", "-NoProfile -NonInteractive -ExecutionPolicy " + Runspace.State.ExecutionPolicy + arguments) { UseShellExecute = false, RedirectStandardError = true };
            info.EnvironmentVariables["NO_COLOR"] = "1";
            using (Process process = Process.Start(info)) {
                string line;
                while ((line = process.StandardError.ReadLine()) != null) {
                    Streams.Error.Add(line);
                }
                process.WaitForExit();
            }
        }

        public void Dispose() { }
    }
}
