using Microsoft.Win32;

namespace RemotingInterface
{
    /// <summary>
    /// These declarations define operations that are specific to 32-bit processes.
    /// </summary>
    public interface IProcessOperations
    {
        /// <summary>
        /// Results come back as return values and error text through the out parameter, because
        /// calls cross a process boundary.
        /// </summary>
        string GetProcessMainModuleFileName(int processId, out string errorMessage);

        string[] GetProcessModuleFileNames(int processId, out string errorMessage);
    }

    /// <summary>
    /// These declarations define operations that are specific to 32-bit processes.
    /// </summary>
    public interface IRegistryOperations
    {
        string[] GetRegistrySubkeys(bool localMachine, string keyName, out string errorMessage);

        object GetRegistryKeyValue(bool localMachine, string keyName, string subkeyName, out string errorMessage);

        /// <summary>
        /// Arguments passed over the remoting channel, including valueData, must be serializable.
        /// </summary>
        bool SetRegistryKeyValue(bool localMachine, string keyName, string subkeyName, object valueData, RegistryValueKind valueKind, out string errorMessage);

        bool DeleteRegistryKeyValue(bool localMachine, string keyName, string subkeyName, out string errorMessage);
    }
}
