using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GameplayTimeTracker;
using Microsoft.Win32;
using Support;

namespace Support64
{
    /// <summary>
    /// Answers process, registry and environment queries in the architecture of the process they
    /// concern: for a 64-bit process through the helper process Support64.exe (a remoting server
    /// of RemotingInterface's contract), for a 32-bit process in this process with the 32-bit
    /// registry view.
    /// </summary>
    public class Support64Wrapper : IMultipleProcessArchitectureWrapper
    {
        // Name of the client channel that reaches the helper.
        const string ClientChannelName = "Support64 client";

        // How long Start waits for the helper to report that it serves.
        static readonly TimeSpan HelperStartTimeout = TimeSpan.FromSeconds(30);

        private Process helperProcess;

        private RemotingInterface.IProcessOperations remoteProcessOperations;

        private RemotingInterface.IRegistryOperations remoteRegistryOperations;

        private bool disposed = false;

        /// <summary>
        /// Starts the helper process and connects to it. The helper ends itself when this process
        /// exits.
        /// </summary>
        /// <param name="fileName">Path of Support64.exe.</param>
        public void Start(string fileName)
        {
            if (ChannelServices.GetChannel(ClientChannelName) == null)
            {
                System.Collections.IDictionary properties = new System.Collections.Hashtable();
                properties["name"] = ClientChannelName;
                ChannelServices.RegisterChannel(new IpcClientChannel(properties, null), false);
            }

            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(fileName, Process.GetCurrentProcess().Id.ToString());
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardOutput = true;
                this.helperProcess = Process.Start(startInfo);

                // The helper writes one line once its channel is registered. It ends without one
                // when another helper serves the port already, which then answers instead.
                Task<string> readyLine = this.helperProcess.StandardOutput.ReadLineAsync();
                if (!readyLine.Wait(HelperStartTimeout))
                {
                    Log.LogEventToFile("Support64 helper did not report ready in time");
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogEventToFile("Unable to start Support64 helper: " + fileName);
                Log.LogExceptionToFile(ex);
            }

            object remoteObject = Activator.GetObject(typeof(RemotingInterface.IProcessOperations), RemotingInterface.Constants.RemotingServerUrl);
            this.remoteProcessOperations = (RemotingInterface.IProcessOperations)remoteObject;
            this.remoteRegistryOperations = (RemotingInterface.IRegistryOperations)remoteObject;
        }

        // A query answered with its error text, as both the helper and this process answer it.
        private delegate T Operation<T>(out string errorMessage);

        #region IProcessOperations Members

        public string GetProcessMainModuleFileName(int processId, bool processIs64Bit, out string errorMessage)
        {
            return Answer(processIs64Bit,
                (out string error) => this.remoteProcessOperations.GetProcessMainModuleFileName(processId, out error),
                (out string error) =>
                {
                    error = null;
                    using (Process process = Process.GetProcessById(processId))
                    {
                        return process.MainModule.FileName;
                    }
                },
                out errorMessage);
        }

        /// <summary>
        /// Module names without their folders, e.g. d3d9.dll.
        /// </summary>
        public string[] GetProcessModuleFileNames(int processId, bool processIs64Bit, out string errorMessage)
        {
            return Answer(processIs64Bit,
                (out string error) => this.remoteProcessOperations.GetProcessModuleFileNames(processId, out error),
                (out string error) =>
                {
                    error = null;
                    using (Process process = Process.GetProcessById(processId))
                    {
                        return process.Modules.Cast<ProcessModule>().Select(m => m.ModuleName).ToArray();
                    }
                },
                out errorMessage);
        }

        #endregion

        #region IRegistryOperations Members

        /// <summary>
        /// Names of the key's subkeys, or null when the key does not exist or cannot be read.
        /// </summary>
        public string[] GetRegistrySubkeys(bool processIs64Bit, bool localMachine, string keyName)
        {
            string errorMessage;
            string[] result = Answer(processIs64Bit,
                (out string error) => this.remoteRegistryOperations.GetRegistrySubkeys(localMachine, keyName, out error),
                (out string error) =>
                {
                    error = null;
                    using (RegistryKey baseKey = OpenBaseKey32(localMachine))
                    using (RegistryKey key = baseKey.OpenSubKey(keyName))
                    {
                        return key?.GetSubKeyNames();
                    }
                },
                out errorMessage);

            LogError("GetRegistrySubkeys", keyName, errorMessage);
            return result;
        }

        /// <summary>
        /// The named value of the key, or null when the key or the value does not exist or cannot
        /// be read.
        /// </summary>
        public object GetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName)
        {
            string errorMessage;
            object result = Answer(processIs64Bit,
                (out string error) => this.remoteRegistryOperations.GetRegistryKeyValue(localMachine, keyName, subkeyName, out error),
                (out string error) =>
                {
                    error = null;
                    using (RegistryKey baseKey = OpenBaseKey32(localMachine))
                    using (RegistryKey key = baseKey.OpenSubKey(keyName))
                    {
                        return key?.GetValue(subkeyName);
                    }
                },
                out errorMessage);

            LogError("GetRegistryKeyValue", keyName, errorMessage);
            return result;
        }

        /// <summary>
        /// Writes the named value, creating the key when it does not exist.
        /// </summary>
        public bool SetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName, object subkeyValueData, RegistryValueKind subkeyValueKind)
        {
            string errorMessage;
            bool result = Answer(processIs64Bit,
                (out string error) => this.remoteRegistryOperations.SetRegistryKeyValue(localMachine, keyName, subkeyName, subkeyValueData, subkeyValueKind, out error),
                (out string error) =>
                {
                    error = null;
                    using (RegistryKey baseKey = OpenBaseKey32(localMachine))
                    using (RegistryKey key = baseKey.CreateSubKey(keyName))
                    {
                        key.SetValue(subkeyName, subkeyValueData, subkeyValueKind);
                        return true;
                    }
                },
                out errorMessage);

            LogError("SetRegistryKeyValue", keyName, errorMessage);
            return result;
        }

        /// <summary>
        /// Deletes the named value; false when the key or the value does not exist.
        /// </summary>
        public bool DeleteRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName)
        {
            string errorMessage;
            bool result = Answer(processIs64Bit,
                (out string error) => this.remoteRegistryOperations.DeleteRegistryKeyValue(localMachine, keyName, subkeyName, out error),
                (out string error) =>
                {
                    using (RegistryKey baseKey = OpenBaseKey32(localMachine))
                    using (RegistryKey key = baseKey.OpenSubKey(keyName, true))
                    {
                        if (key == null)
                        {
                            error = "Registry key not found: " + keyName;
                            return false;
                        }

                        error = null;
                        key.DeleteValue(subkeyName);
                        return true;
                    }
                },
                out errorMessage);

            LogError("DeleteRegistryKeyValue", keyName, errorMessage);
            return result;
        }

        #endregion

        /// <summary>
        /// Replaces environment variable names in the string with their values as a process of the
        /// given architecture sees them: the program files folders differ between the 32-bit and
        /// the 64-bit side of a 64-bit system.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="name">String containing the names of environment variables.</param>
        public string ExpandEnvironmentVariables(bool processIs64Bit, string name)
        {
            if (Environment.Is64BitOperatingSystem)
            {
                if (processIs64Bit && !Environment.Is64BitProcess)
                {
                    name = ReplaceVariable(name, "ProgramFiles", "ProgramW6432");
                    name = ReplaceVariable(name, "CommonProgramFiles", "CommonProgramW6432");
                }
                else if (!processIs64Bit && Environment.Is64BitProcess)
                {
                    name = ReplaceVariable(name, "ProgramFiles", "ProgramFiles(x86)");
                    name = ReplaceVariable(name, "CommonProgramFiles", "CommonProgramFiles(x86)");
                }
            }

            return Environment.ExpandEnvironmentVariables(name);
        }

        private static string ReplaceVariable(string text, string variableName, string replacementName)
        {
            return Regex.Replace(text, "%" + Regex.Escape(variableName) + "%", "%" + replacementName + "%", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The helper answers for a 64-bit process, this process for a 32-bit one; an exception
        /// becomes the error text.
        /// </summary>
        private static T Answer<T>(bool processIs64Bit, Operation<T> remote, Operation<T> local, out string errorMessage)
        {
            try
            {
                return (GetArchitecture(processIs64Bit) == ProcessArchitecture.Win64 ? remote : local)(out errorMessage);
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return default(T);
            }
        }

        private static ProcessArchitecture GetArchitecture(bool processIs64Bit)
        {
            return processIs64Bit ? ProcessArchitecture.Win64 : ProcessArchitecture.Win32;
        }

        private static RegistryKey OpenBaseKey32(bool localMachine)
        {
            return RegistryKey.OpenBaseKey(localMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Registry32);
        }

        private static void LogError(string operation, string keyName, string errorMessage)
        {
            if (errorMessage != null)
            {
                Log.LogEventToFile(operation + " error (" + keyName + "): " + errorMessage);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Stops the helper process.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing && this.helperProcess != null)
            {
                try
                {
                    if (!this.helperProcess.HasExited)
                    {
                        this.helperProcess.Kill();
                        this.helperProcess.WaitForExit();
                    }
                }
                catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                {
                    Log.LogExceptionToFile(ex);
                }

                this.helperProcess.Dispose();
                this.helperProcess = null;
            }

            this.disposed = true;
        }

        #endregion
    }
}
