using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using SupportWinRT;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Registry operations in the 32 or 64 bit registry view.
    /// (RemotingInterface.IRegistryOperations is the remote contract of the helper process.)
    /// </summary>
    public interface IRegistryOperations
    {
        string[] GetRegistrySubkeys(bool processIs64Bit, bool localMachine, string keyName);

        object GetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName);

        bool SetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName, object subkeyValueData, RegistryValueKind subkeyValueKind);

        bool DeleteRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName);
    }

    /// <summary>
    /// Process operations for 32 or 64 bit processes.
    /// (RemotingInterface.IProcessOperations is the remote contract of the helper process.)
    /// </summary>
    public interface IProcessOperations
    {
        string GetProcessMainModuleFileName(int processId, bool processIs64Bit, out string errorMessage);

        string[] GetProcessModuleFileNames(int processId, bool processIs64Bit, out string errorMessage);
    }

    /// <summary>
    /// Operations that depend on the process architecture (32 or 64 bit), answered in-process or by the helper process.
    /// </summary>
    public interface IMultipleProcessArchitectureWrapper : IRegistryOperations, IProcessOperations, IDisposable
    {
        string ExpandEnvironmentVariables(bool processIs64Bit, string name);
    }

    /// <summary>
    /// Input devices and user activity.
    /// </summary>
    public interface IInputDevicesWrapper
    {
        IEnumerable<string> GetInputDevices();

        void SetUserInactivityTimeout(TimeSpan timeout);

        TimeSpan GetUserInactivityDuration();

        UserInputStatistics GetUserInputStatistics();

        void ResetUserInputDetector();
    }

    /// <summary>
    /// Game detector as seen by the rest of the program.
    /// </summary>
    public interface IGameDetector : IRegistryOperations, IInputDevicesWrapper
    {
        void DoWork();

        void EndCurrentApplicationSession(bool quietMode);

        UwpPackage FindPackage(string packageFamilyName);

        bool PreFilterDeviceChangeMessage(ref Message m);

        string ExpandEnvironmentVariables(bool processIs64Bit, string name);

        string GetPrimaryVideoAdapterName();
    }
}
