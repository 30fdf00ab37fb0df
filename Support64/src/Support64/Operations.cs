using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;
using RemotingInterface;

namespace Support64
{
    /// <summary>
    /// Process and registry operations as this process sees them: process modules through
    /// System.Diagnostics, the registry in its 64-bit view. Errors come back as text through
    /// errorMessage, which is null after a successful call.
    /// </summary>
    public class Operations : MarshalByRefObject, IProcessOperations, IRegistryOperations
    {
        // The one instance lives as long as the helper process.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        #region IProcessOperations Members

        public string GetProcessMainModuleFileName(int processId, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (Process process = Process.GetProcessById(processId))
                {
                    return process.MainModule.FileName;
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Module names without their folders, e.g. d3d9.dll.
        /// </summary>
        public string[] GetProcessModuleFileNames(int processId, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (Process process = Process.GetProcessById(processId))
                {
                    return process.Modules.Cast<ProcessModule>().Select(m => m.ModuleName).ToArray();
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        #endregion

        #region IRegistryOperations Members

        /// <summary>
        /// Names of the key's subkeys, or null when the key does not exist.
        /// </summary>
        public string[] GetRegistrySubkeys(bool localMachine, string keyName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (RegistryKey baseKey = OpenBaseKey(localMachine))
                using (RegistryKey key = baseKey.OpenSubKey(keyName))
                {
                    return key?.GetSubKeyNames();
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The named value of the key, or null when the key or the value does not exist.
        /// </summary>
        public object GetRegistryKeyValue(bool localMachine, string keyName, string subkeyName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (RegistryKey baseKey = OpenBaseKey(localMachine))
                using (RegistryKey key = baseKey.OpenSubKey(keyName))
                {
                    return key?.GetValue(subkeyName);
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Writes the named value, creating the key when it does not exist.
        /// </summary>
        public bool SetRegistryKeyValue(bool localMachine, string keyName, string subkeyName, object valueData, RegistryValueKind valueKind, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (RegistryKey baseKey = OpenBaseKey(localMachine))
                using (RegistryKey key = baseKey.CreateSubKey(keyName))
                {
                    key.SetValue(subkeyName, valueData, valueKind);
                    return true;
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes the named value; false when the key or the value does not exist.
        /// </summary>
        public bool DeleteRegistryKeyValue(bool localMachine, string keyName, string subkeyName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                using (RegistryKey baseKey = OpenBaseKey(localMachine))
                using (RegistryKey key = baseKey.OpenSubKey(keyName, true))
                {
                    if (key == null)
                    {
                        errorMessage = "Registry key not found: " + keyName;
                        return false;
                    }

                    key.DeleteValue(subkeyName);
                    return true;
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        #endregion

        private static RegistryKey OpenBaseKey(bool localMachine)
        {
            return RegistryKey.OpenBaseKey(localMachine ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, RegistryView.Registry64);
        }
    }
}
