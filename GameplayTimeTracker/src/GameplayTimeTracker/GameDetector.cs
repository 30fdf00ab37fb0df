using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DirectXInterface;
using Microsoft.Win32;
using Support;
using Support.DisplayDeviceWinApi;
using Support.WindowsWinApi;
using SupportWinRT;
using Support64;

namespace GameplayTimeTracker
{
    /// <summary>
    /// Provides methods and properties for detecting application startup and termination.
    /// </summary>
    public partial class GameDetector : IGameDetector, IMultipleProcessArchitectureWrapper, IRegistryOperations, IProcessOperations, IDisposable, IInputDevicesWrapper
    {
        // Windows operating system directory
        static readonly string WindowsDirectoryPath = Environment.GetEnvironmentVariable("WINDIR").ToLower();

        // Multiple process architecture support wrapper
        private readonly IMultipleProcessArchitectureWrapper support64Wrapper;

        // User input detector
        private readonly UserInputDetector userInputDetector;

        // Universal Windows platform package manager.
        private readonly object uwpPackageManager;

        private readonly string[] ignoredExecutableFileNames = new string[0];

        // True if object was disposed
        private bool disposed = false;

        // DirectX object to detect full screen mode
        private IDirectXInterface directXInterface;

        // Win32 application tracking
        private uint detectedApplicationProcessId;

        // UWP application tracking
        private UwpApplication detectedUwpApplication;
        private UwpPackage detectedUwpPackage;

        // Emulated application tracking
        private string detectedEmulatedFileName;

        // Cumulative total gpu processing time
        private ulong prevTotalGpuTimeUsed;

        // Cumulative gpu processing time used by process
        private ulong prevProcessGpuTimeUsed;

        /// <summary>
        /// Initializes a new instance of the GameDetector class.
        /// </summary>
        public GameDetector()
        {
            // The helper process is started before anything else, because registry, module and
            // environment queries are all routed through it.
            Support64Wrapper wrapper = new Support64Wrapper();
            wrapper.Start(Path.Combine(System.Windows.Forms.Application.StartupPath, "Support64.exe"));
            this.support64Wrapper = wrapper;

            this.userInputDetector = new UserInputDetector();

            // The WinRT wrapper is not loaded in the designer.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Assembly winRTAssembly = Assembly.LoadFrom(Path.Combine(System.Windows.Forms.Application.StartupPath, "WinRTWrapper.dll"));
                Type packageManagerType = winRTAssembly.GetType("SupportWinRT.UwpPackageManager", true);

                // Every required method is verified up front, so a mismatched WinRTWrapper.dll
                // fails at construction rather than at first use.
                foreach (string methodName in SupportWinRT.Constants.MethodNames)
                {
                    MethodInfo method = packageManagerType.GetMethod(methodName);
                    if (method == null)
                    {
                        throw new MissingMethodException("Method " + methodName + " not found in WinRTWrapper.dll");
                    }
                }

                // uwpPackageManager is set only here. FindPackage and EnumeratePackages need it,
                // so they must only be reached when UWP applications are supported.
                if (Helper.UwpApplicationsSupported)
                {
                    Log.LogEventToFile("UWP packages are supported");

                    this.uwpPackageManager = Activator.CreateInstance(packageManagerType);
                    var packages = (from p in EnumeratePackages() select p.FullName + " [" + p.Path + "]").ToList();
                    VerboseLog.LogEventToFile("UWP packages list:\r\n" + string.Join("\r\n", packages));
                }
            }
        }

        private bool ApplicationIsRunning
        {
            get
            {
                // Emulated sessions also set detectedApplicationProcessId, so they count as
                // running here.
                return (this.detectedUwpApplication != null || this.detectedApplicationProcessId != 0);
            }
        }

        /// <summary>
        /// Starts or continues application tracking depending on current operation mode.
        /// </summary>
        public void DoWork()
        {
            DetectRunningApplication();
        }

        /// <summary>
        /// Ends current application session.
        /// </summary>
        /// <param name="quietMode">True indicates quiet detection mode.</param>
        public void EndCurrentApplicationSession(bool quietMode)
        {
            // Tracking fields are cleared first, so the detector state is reset even if later
            // steps throw.
            this.detectedApplicationProcessId = 0;

            this.detectedUwpApplication = null;
            this.detectedUwpPackage = null;

            this.detectedEmulatedFileName = null;

            Application myApp = ApplicationCore.Instance.Entities.Applications.GetRunningApplication();
            if (myApp != null)
            {
                UwpApplication myUwpApp = myApp as UwpApplication;
                if (myUwpApp != null)
                {
                    // Stop package termination monitoring.
                    myUwpApp.StopWaitingForPackageTermination();
                }

                WinApiApplication myWinApiApp = myApp as WinApiApplication;
                if (myWinApiApp != null)
                {
                    // Stop process termination monitoring.
                    myWinApiApp.ProcessTerminationMonitor.StopWaitingForProcessTermination();
                }

                // Controller detection is stopped only under the same settings that started it.
                if (ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats ||
                    ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity)
                {
                    this.userInputDetector.StopGameControllerUsageDetection();
                }

                Log.LogEventToFile("Exited application");
                myApp.StopMonitoring();

                // Quiet mode suppresses all UI and speech, but the saved-data backup below still
                // runs.
                if (!quietMode)
                {
                    if (ApplicationCore.Instance.MainFormInstance != null)
                    {
                        ApplicationCore.Instance.MainFormInstance.RefreshApplicationOnForm(myApp);
                    }

                    NotifyFullscreenApplicationExit(myApp);
                    ApplicationCore.Instance.IndicateApplicationStop();
                    ApplicationCore.Instance.SpeakText("Game stopped");
                }

                if (myWinApiApp != null)
                {
                    myWinApiApp.BackupSavedData();
                }
            }
        }

        /// <summary>
        /// Retrieves UWP package for the specified package family name.
        /// </summary>
        /// <param name="packageFamilyName">Package family name of package.</param>
        public UwpPackage FindPackage(string packageFamilyName)
        {
            return (UwpPackage)this.uwpPackageManager.GetType().GetMethod("FindPackage").Invoke(this.uwpPackageManager, new object[] { packageFamilyName });
        }

        /// <summary>
        /// Filters device message.
        /// </summary>
        /// <param name="m">Message.</param>
        public bool PreFilterDeviceChangeMessage(ref Message m)
        {
            return this.userInputDetector.PreFilterDeviceChangeMessage(ref m);
        }

        #region IDirectXInterface Members

        /// <summary>
        /// Retrieve video adapter name or null.
        /// </summary>
        public string GetPrimaryVideoAdapterName()
        {
            // Null is returned before Initialize has run.
            if (this.directXInterface != null)
            {
                return this.directXInterface.GetPrimaryVideoAdapterName();
            }

            return null;
        }

        #endregion

        #region IRegistryOperations Members

        /// <summary>
        /// Retrieves the names of the registry key's subkeys.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="localMachine">True indicates local machine registry, otherwise current user registry.</param>
        /// <param name="keyName">Registry key name.</param>
        /// <returns>Array of names or null.</returns>
        public string[] GetRegistrySubkeys(bool processIs64Bit, bool localMachine, string keyName)
        {
            return this.support64Wrapper.GetRegistrySubkeys(processIs64Bit, localMachine, keyName);
        }

        /// <summary>
        /// Retrieves the value associated with the specified registry key's subkey.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="localMachine">True indicates local machine registry, otherwise current user registry.</param>
        /// <param name="keyName">Name or path of key.</param>
        /// <param name="subkeyName">Name of subkey.</param>
        /// <returns>Value.</returns>
        public object GetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName)
        {
            return this.support64Wrapper.GetRegistryKeyValue(processIs64Bit, localMachine, keyName, subkeyName);
        }

        /// <summary>
        /// Sets the parameter value associated with registry key.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="localMachine">True indicates local machine registry, otherwise current user registry.</param>
        /// <param name="keyName">Name of key, including any sub keys.</param>
        /// <param name="subkeyName">Name of subkey.</param>
        /// <param name="subkeyValueData">Value of subkey.</param>
        /// <param name="subkeyValueKind">The registry data type to use when storing data.</param>
        public bool SetRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName, object subkeyValueData, RegistryValueKind subkeyValueKind)
        {
            return this.support64Wrapper.SetRegistryKeyValue(processIs64Bit, localMachine, keyName, subkeyName, subkeyValueData, subkeyValueKind);
        }

        /// <summary>
        /// Deletes specified registry key value.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="localMachine">True indicates local machine registry, otherwise current user registry.</param>
        /// <param name="keyName">Name of key, including any sub keys.</param>
        /// <param name="subkeyName">Name of subkey.</param>
        public bool DeleteRegistryKeyValue(bool processIs64Bit, bool localMachine, string keyName, string subkeyName)
        {
            return this.support64Wrapper.DeleteRegistryKeyValue(processIs64Bit, localMachine, keyName, subkeyName);
        }

        #endregion

        #region IProcessOperations Members

        /// <summary>
        /// Retrieves main module file name of the specified process.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that process is 64 bit process.</param>
        /// <param name="errorMessage">[Output] Error message, or null if there was no error.</param>
        /// <returns>File name or null.</returns>
        public string GetProcessMainModuleFileName(int processId, bool processIs64Bit, out string errorMessage)
        {
            return this.support64Wrapper.GetProcessMainModuleFileName(processId, processIs64Bit, out errorMessage);
        }

        /// <summary>
        /// Retrieves array of module file names of the specified process.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that process is 64 bit process.</param>
        /// <param name="errorMessage">[Output] Error message, or null if there was no error.</param>
        /// <returns>Array of file names or null.</returns>
        public string[] GetProcessModuleFileNames(int processId, bool processIs64Bit, out string errorMessage)
        {
            return this.support64Wrapper.GetProcessModuleFileNames(processId, processIs64Bit, out errorMessage);
        }
        #endregion

        #region IExpandEnvironmentVariables Members

        /// <summary>
        /// Replaces environment -variable name in the specified string.
        /// </summary>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="name">String containing the name of the environment variable to replace.</param>
        /// <returns>String with the name of the environment variable replaced by the variable's value.</returns>
        public string ExpandEnvironmentVariables(bool processIs64Bit, string name)
        {
            return this.support64Wrapper.ExpandEnvironmentVariables(processIs64Bit, name);
        }

        #endregion

        #region IInputDevicesWrapper Members

        /// <summary>
        /// Retrieves array of detected input devices.
        /// </summary>
        public IEnumerable<string> GetInputDevices()
        {
            return this.userInputDetector.GetInputDevices();
        }

        /// <summary>
        /// Sets user inactivity timeout.
        /// </summary>
        /// <param name="timeout">Timeout.</param>
        public void SetUserInactivityTimeout(TimeSpan timeout)
        {
            this.userInputDetector.SetUserInactivityTimeout(timeout);
        }

        /// <summary>
        /// Retrieves user inactivity duration.
        /// </summary>
        public TimeSpan GetUserInactivityDuration()
        {
            return this.userInputDetector.GetUserInactivityDuration();
        }

        /// <summary>
        /// Retrieves user input statistics.
        /// </summary>
        public UserInputStatistics GetUserInputStatistics()
        {
            return this.userInputDetector.GetUserInputStatistics();
        }

        /// <summary>
        /// Resets user input detector for a new session.
        /// </summary>
        public void ResetUserInputDetector()
        {
            this.userInputDetector.ResetUserInputDetector();
        }

        #endregion

        #region Initializing for detection

        /// <summary>
        /// Initializes the game detector.
        /// </summary>
        public void Initialize(Form renderForm)
        {
            // The DirectX objects are initialized with the form's handle, so the handle must
            // already exist.
            if (!renderForm.IsHandleCreated)
            {
                throw new Exception("renderForm.Handle was not created");
            }

            // The configured wrapper is overwritten from the OS version on every call, so any
            // stored choice has no effect here.
            if (SupportOS.RunningWindowsVistaOrLaterVersion)
            {
                ApplicationCore.Instance.Entities.ConfigurationSettings.DirectInputWrapper = DirectInputWrapper.SharpDX;
            }
            else
            {
                ApplicationCore.Instance.Entities.ConfigurationSettings.DirectInputWrapper = DirectInputWrapper.ManagedDirectX;
            }

            bool success = false;

            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DirectInputWrapper == DirectInputWrapper.ManagedDirectX)
            {
                Log.LogEventToFile("Using Managed DirectX");

                try
                {
                    this.directXInterface = new DirectX_MDX.DirectXClass();
                    this.directXInterface.LogUpdatedWithException += new EventHandler<LogExceptionEventArgs>(DirectXInterface_LogUpdatedWithException);
                    this.directXInterface.LogUpdated += new EventHandler<LogMessageEventArgs>(DirectXInterface_LogUpdated);
                    success = this.directXInterface.Initialize(renderForm.Handle, renderForm.ClientSize.Width, renderForm.ClientSize.Height);
                }
                catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                {
                    Log.LogExceptionToFile(ex);
                }

                if (!success)
                {
                    Log.LogEventToFile("Unable to initialize Managed DirectX!");
                    SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to initialize Managed DirectX!"));
                }
            }

            // SharpDX is tried only when no Managed DirectX object was created.
            if (this.directXInterface == null)
            {
                Log.LogEventToFile("Using SharpDX");

                try
                {
                    this.directXInterface = new DirectX_SharpDX.DirectXClass();
                    this.directXInterface.LogUpdatedWithException += new EventHandler<LogExceptionEventArgs>(DirectXInterface_LogUpdatedWithException);
                    this.directXInterface.LogUpdated += new EventHandler<LogMessageEventArgs>(DirectXInterface_LogUpdated);
                    success = this.directXInterface.Initialize(renderForm.Handle, renderForm.ClientSize.Width, renderForm.ClientSize.Height);
                }
                catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                {
                    Log.LogExceptionToFile(ex);
                }

                if (!success)
                {
                    Log.LogEventToFile("Unable to initialize SharpDX!");
                    SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to initialize SharpDX!"));
                }
            }

            // An object that exists but reports itself as not initialized is discarded in favour
            // of the stub.
            if (this.directXInterface != null && !this.directXInterface.IsInitialized())
            {
                this.directXInterface = null;
            }

            if (this.directXInterface == null)
            {
                Log.LogEventToFile("Unable to initialize DirectX!");
                SupportMessages.ShowErrorMessage(null, ApplicationCore.Instance.Localization.LocalizeString("Error: unable to initialize DirectX!"));

                Log.LogEventToFile("Using DirectX stub");
                // From here on directXInterface is never null, so the check that follows always
                // passes.
                this.directXInterface = new DirectXStubClass();
            }

            if (this.directXInterface != null)
            {
                Log.LogEventToFile("DirectX subsystem initialized");
                SetUserInactivityTimeout(ApplicationCore.Instance.Entities.ConfigurationSettings.UserInactivityTimeout);
            }

            // Input detection is initialized even when only the stub is available.
            this.userInputDetector.Initialize(renderForm);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases managed resources.
        /// </summary>
        /// <param name="disposing">Set to true to release both managed and unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls are ignored.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.support64Wrapper != null)
                {
                    this.support64Wrapper.Dispose();
                }

                if (this.directXInterface != null)
                {
                    ((IDisposable)this.directXInterface).Dispose();
                }

                if (this.userInputDetector != null)
                {
                    this.userInputDetector.Dispose();
                }
            }
            
            this.disposed = true;
        }

        #endregion

        #region Windowing

        private static string GetWindowCaption(IntPtr windowHandle)
        {
            // The extra character leaves room for the terminating null that GetWindowText writes.
            StringBuilder sb = new StringBuilder(NativeMethods.GetWindowTextLength(windowHandle) + 1);
            NativeMethods.GetWindowText(windowHandle, sb, sb.Capacity);
            return sb.ToString();
        }

        #endregion

        #region Detection

        /// <summary>
        /// An application-defined callback function used with the EnumWindows or EnumDesktopWindows function. 
        /// It receives top-level window handles that were created by the thread. The WNDENUMPROC type defines a 
        /// pointer to the callback function. EnumWindowsProc is a placeholder for the application-defined function name.
        /// </summary>
        /// <param name="handle">[IN] Handle to a child window of parent application frame host window.</param>
        /// <param name="pointer">[IN] Points to an application-defined value passed by the application in the call to EnumChildWindows.</param>
        /// <returns>To continue enumeration, the callback function must return TRUE; to stop enumeration, it must return FALSE.</returns>
        private static bool EnumWindows(IntPtr handle, IntPtr pointer)
        {
            // pointer is the GCHandle allocated in IsUwpApplication. Results are passed back by
            // mutating that EnumWindowsArgs instance, because the callback is static.
            GCHandle gch = GCHandle.FromIntPtr(pointer);

            EnumWindowsArgs args = gch.Target as EnumWindowsArgs;
            if (args == null)
            {
                throw new InvalidCastException("GCHandle Target could not be cast as EnumWindowsArgs");
            }

            uint processId = 0;

            uint threadId = NativeMethods.GetWindowThreadProcessId(handle, out processId);
            VerboseLog.LogEventToFile("Child window thread ID: " + threadId);

            VerboseLog.LogEventToFile("Child window process ID: " + processId);

            if (processId == 0)
            {
                VerboseLog.LogEventToFile("Unable to get child window process!");
                return true;
            }

            // Child windows owned by the frame host process itself are skipped. Only a window
            // belonging to another process identifies the real application process.
            if (processId == args.ParentProcessId)
            {
                return true;
            }

            StringBuilder sb = new StringBuilder(256);

            string windowClass;

            if (NativeMethods.GetClassName(handle, sb, sb.Capacity) > 0)
            {
                windowClass = sb.ToString();
                VerboseLog.LogEventToFile("Child window class: " + windowClass);
            }
            else
            {
                return true;
            }

            // A CoreWindow child means a windowed UWP application. Returning false stops the
            // enumeration at the first match, so ChildProcessId holds exactly one process.
            if (string.Compare(windowClass, "Windows.UI.Core.CoreWindow") == 0)
            {
                VerboseLog.LogEventToFile("Child window is a UWP application window");

                args.ChildProcessId = processId;
                args.ChildWindowHandle = handle;
                args.ChildWindowIsFullscreen = false;

                return false;
            }

            // This child class is treated as the fullscreen form of a UWP application window.
            if (string.Compare(windowClass, "Windows.UI.Core.CoreComponentInputSource") == 0)
            {
                VerboseLog.LogEventToFile("Child window is a UWP application fullscreen window");

                args.ChildProcessId = processId;
                args.ChildWindowHandle = handle;
                args.ChildWindowIsFullscreen = true;

                return false;
            }

            return true;
        }

        /// <summary>
        /// Detects currently running application.
        /// </summary>
        private void DetectRunningApplication()
        {
            IntPtr applicationWindowHandle = NativeMethods.GetForegroundWindow();
            if (applicationWindowHandle == IntPtr.Zero)
            {
                VerboseLog.LogEventToFile("Unable to get foreground window handle");
                return;
            }

            DetectRunningApplication(applicationWindowHandle);
        }

        /// <summary>
        /// Detects currently running application.
        /// </summary>
        /// <param name="applicationWindowHandle">Application window handle.</param>
        private void DetectRunningApplication(IntPtr applicationWindowHandle)
        {
            VerboseLog.LogEventToFile("Detection started");

            // Get window thread and process id:

            uint processId = 0;

            uint threadId = NativeMethods.GetWindowThreadProcessId(applicationWindowHandle, out processId);

            if (processId == 0)
            {
                int lastWin32Error = Marshal.GetLastWin32Error();
                if (lastWin32Error == 1400)
                {
                    // Invalid window handle
                    VerboseLog.LogEventToFile("GameDetector.DetectRunningApplication.GetWindowThreadProcessId error: invalid window handle");
                }
                else
                {
                    Log.LogEventToFile("GameDetector.DetectRunningApplication.GetWindowThreadProcessId error: " + lastWin32Error);
                }
                return;
            }

            VerboseLog.LogEventToFile("Window thread ID: " + threadId);

            VerboseLog.LogEventToFile("Window process ID: " + processId);

            // Detect running application and get process architecture:

            bool processIs64Bit = false;

            // If we are in a 64 bit OS, we can query the process directly to see if it's a WOW64 process (if it's not, then it's 64 bit).
            if (Environment.Is64BitOperatingSystem)
            {
                // Open process with minimum access rights.
                IntPtr processHandle = IntPtr.Zero;
                try
                {
                    processHandle = Support.WinApi.NativeMethods.OpenProcess(Support.WinApi.NativeMethods.ProcessAccessFlags.QueryLimitedInformation, false, processId);
                    if (processHandle == IntPtr.Zero)
                    {
                        int apiResult = Marshal.GetLastWin32Error();
                        if (apiResult == 5)
                        {
                            // Access denied
                            VerboseLog.LogEventToFile("GameDetector.DetectRunningApplication.OpenProcess error: access denied");
                        }
                        else
                        {
                            Log.LogEventToFile("GameDetector.DetectRunningApplication.OpenProcess error: " + apiResult);
                        }
                    }
                    else
                    {
                        // The IsWow64Process function determines whether the specified process is running under WOW64.
                        // An application can use the function to determine whether its process is running under WOW64.
                        if (!Support.WinApi.NativeMethods.IsWow64Process(processHandle, out bool isWow64))
                        {
                            int apiResult = Marshal.GetLastWin32Error();
                            Log.LogEventToFile("GameDetector.DetectRunningApplication.IsWow64Process error: " + apiResult);
                        }
                        else
                        {
                            // A process not running under WOW64 on a 64-bit OS is a native 64-bit
                            // process.
                            processIs64Bit = !isWow64;        
                            if (processIs64Bit)
                            {
                                VerboseLog.LogEventToFile("64 bit process");
                            }
                        }
                    }
                }
                finally
                {
                    if (processHandle != IntPtr.Zero)
                    {
                        // Done with process handle.
                        Support.WinApi.NativeMethods.CloseHandle(processHandle);
                    }
                }
            }

            // Get process architecture.
            ProcessArchitecture processArchitecture = processIs64Bit ? ProcessArchitecture.Is64Bit : ProcessArchitecture.Is32Bit;

            // Get the main module file name and path:

            string errorMessage;
            string mainModuleFileName = support64Wrapper.GetProcessMainModuleFileName((int)processId, processIs64Bit, out errorMessage);
            // Any error ends this tick without touching the current session. The same happens for
            // the null check below.
            if (errorMessage != null)
            {
                VerboseLog.LogEventToFile("GameDetector.DetectRunningApplication.GetProcessMainModuleFileName error: " + errorMessage);
                return;
            }

            if (mainModuleFileName == null)
            {
                VerboseLog.LogEventToFile("Unable to get main module file name!");
                return;
            }

            VerboseLog.SetExecutableFileName(mainModuleFileName);
            VerboseLog.LogEventToFile("Main module: " + mainModuleFileName);

            // Get executable file name:

            string executableFileName = Path.GetFileName(mainModuleFileName).ToLower();

            // Check for a standard Universal Windows Platform (UWP) application:

            if (IsUwpApplication(applicationWindowHandle, executableFileName, processId, out uint realProcessId, out bool realWindowIsFullscreen, out UwpPackage runningPackage))
            {
                VerboseLog.LogEventToFile("Universal Windows Platform (UWP) application");
                DetectRunningUwpApplication(realProcessId, processIs64Bit, realWindowIsFullscreen, runningPackage);
                return;
            }

            // A non-UWP window in front means a running UWP session has lost the foreground.
            if (this.detectedUwpApplication != null)
            {
                SwitchFromRunningApplication();
            }

            // Check for an emulated application:

            if (ApplicationCore.Instance.Entities.Emulators.DetectEmulator(processId, executableFileName, out string emulatorName, out string emulatorPlatformName, out string emulatedFileName))
            {
                VerboseLog.LogEventToFile("Emulated application");
                DetectRunningEmulatedApplication(applicationWindowHandle, processId, processIs64Bit, processArchitecture, mainModuleFileName, emulatorName, emulatorPlatformName, emulatedFileName);
                return;
            }

            // A non-emulated window in front means a running emulated session has lost the
            // foreground.
            if (this.detectedEmulatedFileName != null)
            {
                SwitchFromRunningApplication();
            }

            // Handle a standard Win32 API application:

            DetectRunningWinApiApplication(applicationWindowHandle, processId, processIs64Bit, processArchitecture, mainModuleFileName, executableFileName);
        }

        /// <summary>
        /// Detects currently running traditional Win32 API application.
        /// </summary>
        /// <param name="applicationWindowHandle">Application window handle.</param>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that process is 64 bit process.</param>
        /// <param name="processArchitecture">Process architecture (32 or 64 bit).</param>
        /// <param name="mainModuleFileName">Main module file name.</param>
        /// <param name="executableFileName">Executable file name (without path).</param>
        private void DetectRunningWinApiApplication(IntPtr applicationWindowHandle, uint processId, bool processIs64Bit, ProcessArchitecture processArchitecture, string mainModuleFileName, string executableFileName)
        {
            // Every foreground Win32 program is offered to the recently used list before any
            // rejection, so rejected programs can still be picked by the user.
            AddRecentlyUsedWinApiApplication(mainModuleFileName);

            if (this.detectedApplicationProcessId != 0)
            {
                VerboseLog.LogEventToFile("Detected application is running");

                // Leaving the detected process only suspends or backgrounds its session. The
                // session itself is ended later, when a different application is confirmed at the
                // switch below.
                if (processId != this.detectedApplicationProcessId)
                {
                    VerboseLog.LogEventToFile("Foreground application is different from detected application");
                    SwitchFromRunningApplication();
                }
            }

            bool windowIsFullscreen = false;
            bool usesDirectX = false;
            bool usesOpenGL = false;
            string windowCaption = null;

            // For applications already in the database, this is the only fullscreen test. For new
            // applications, CheckApplicationNegative overwrites the result.
            ApplicationWindowIsFullscreen(applicationWindowHandle, out windowIsFullscreen, out Rectangle bounds);

            // Only applications not yet in the database go through the blocked list, the forced
            // list and the heuristics. Known applications are resumed or started directly.
            if (ApplicationCore.Instance.Entities.Applications.GetApplicationByExecutableFileName(mainModuleFileName) == null)
            {
                if (ApplicationCore.Instance.Entities.BlockedApplications.IsWinApiApplicationSelected(mainModuleFileName))
                {
                    // With the id cleared, a later return to the previous process counts as a
                    // switch, and the next accepted detection ends the running session.
                    this.detectedApplicationProcessId = 0;
                    this.detectedEmulatedFileName = null;
                    VerboseLog.LogEventToFile("Application is blocked by user: " + mainModuleFileName);
                    return;
                }
                else if (executableFileName == "java.exe" || executableFileName == "javaw.exe")
                {
                    // For Java, the jar path replaces the runtime path as the identity. This
                    // happens only when the jar is on the forced list, and the forced check that
                    // follows then passes.
                    if (DetectJavaApplication(processId, executableFileName, out string javaMainModuleFileName))
                    {
                        mainModuleFileName = javaMainModuleFileName;
                    }
                }

                if (ApplicationCore.Instance.Entities.ForcedApplications.IsWinApiApplicationSelected(mainModuleFileName))
                {
                    Log.LogEventToFile("Application is forced by user: " + mainModuleFileName);
                }
                else
                {
                    // The path is lowercased for the ignore-list lookup. Its out values reset
                    // windowIsFullscreen, usesDirectX and usesOpenGL for this new application.
                    if (!CheckApplicationNegative(applicationWindowHandle, processId, processIs64Bit, mainModuleFileName.ToLower(), out windowIsFullscreen, out usesDirectX, out usesOpenGL))
                    {
                        return;
                    }

                    if (!CheckApplicationPositive(applicationWindowHandle, processId))
                    {
                        return;
                    }
                }

                // It's possible that we've already determined (above) that the application is graphical, in which case we don't need to re-determine that;
                // However, we will need to determine if it's using Direct3D or OpenGL.
                ApplicationUsesRenderLibraries(processId, processIs64Bit, out usesDirectX, out usesOpenGL);

                windowCaption = GetWindowCaption(applicationWindowHandle);
            }

            // A different process id starts a new session. The same id is the running session
            // coming back to, or staying in, the foreground.
            if (processId != this.detectedApplicationProcessId)
            {
                // Switching applications.
                EndCurrentApplicationSession(false);

                this.detectedApplicationProcessId = processId;
                this.detectedEmulatedFileName = null;

                // This application is not yet in the database:
                WinApiApplication myWinApiApp = ApplicationCore.Instance.Entities.Applications.GetApplicationByExecutableFileName(mainModuleFileName);
                if (myWinApiApp == null)
                {
                    // Create new application:
                    myWinApiApp = new WinApiApplication();

                    // Stored lowercase, so later lookups by path find this entry whatever the case
                    // of the reported path.
                    myWinApiApp.ExecutableFileName = mainModuleFileName.ToLower();
                    myWinApiApp.Architecture = processArchitecture;

                    myWinApiApp.CommandLineArguments = SupportProcesses.GetProcessCommandLineArguments(processId);

                    // OpenGL is preferred if both flags were set. In practice only one can be set,
                    // because the module scan stops at its first match.
                    if (usesOpenGL)
                    {
                        myWinApiApp.Platform = GraphicsPlatform.OpenGL;
                    }
                    else
                    {
                        if (usesDirectX)
                        {
                            myWinApiApp.Platform = GraphicsPlatform.DirectX;
                        }
                        else
                        {
                            myWinApiApp.Platform = GraphicsPlatform.Unknown;
                        }
                    }

                    myWinApiApp.Statistics.FirstRunDateTime = DateTime.Now;

                    myWinApiApp.GenerateDescription(windowCaption);
                    myWinApiApp.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
                    ApplicationCore.Instance.Entities.Applications.AddApplication(myWinApiApp);

                    myWinApiApp.SaveProperties();
                    myWinApiApp.SaveIcons();
                }

                // Start full-time session of detected application.
                SwitchToApplication(processId, mainModuleFileName, windowIsFullscreen, myWinApiApp);
                return;
            }

            // With background monitoring off, the session was suspended when the window left the
            // foreground, so it is resumed here on every tick.
            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
            {
                // Resume full-time session of detected application.
                ApplicationCore.Instance.Entities.Applications.ResumeMonitoringRunningApplication();
                this.userInputDetector.ResumeGameControllerUsageDetection();
            }

            // Maintain time session of detected application.
            ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
            // Fullscreen sessions are not signalled as running, matching SwitchToApplication,
            // which skips the start signal for fullscreen windows.
            if (!windowIsFullscreen)
            {
                ApplicationCore.Instance.IndicateApplicationExecution(true);
            }
        }

        private void DetectRunningEmulatedApplication(IntPtr applicationWindowHandle, uint processId, bool processIs64Bit, ProcessArchitecture processArchitecture, string mainModuleFileName, 
            string emulatorName, string emulatorPlatformName, string emulatedFileName)
        {
            // Emulated sessions are keyed by the emulated file name, not by process id. Loading
            // another title in the same emulator process therefore starts a new session.
            if (emulatedFileName != null)
            {
                bool windowIsFullscreen = false;
                ApplicationWindowIsFullscreen(applicationWindowHandle, out windowIsFullscreen, out Rectangle bounds);

                if (emulatedFileName != this.detectedEmulatedFileName)
                {
                    // Switching applications.
                    EndCurrentApplicationSession(false);

                    this.detectedApplicationProcessId = processId;
                    this.detectedEmulatedFileName = emulatedFileName;

                    bool usesDirectX = false;
                    bool usesOpenGL = false;
                    ApplicationUsesRenderLibraries(processId, processIs64Bit, out usesDirectX, out usesOpenGL);

                    // The emulated file name serves as the database key in place of a real
                    // executable path.
                    WinApiApplication myWinApiApp = ApplicationCore.Instance.Entities.Applications.GetApplicationByExecutableFileName(emulatedFileName);
                    if (myWinApiApp == null)
                    {
                        // Create new application:
                        myWinApiApp = new EmulatedApplication();

                        myWinApiApp.ExecutableFileName = emulatedFileName.ToLower();
                        myWinApiApp.Architecture = processArchitecture;

                        if (usesOpenGL)
                        {
                            myWinApiApp.Platform = GraphicsPlatform.OpenGL;
                        }
                        else
                        {
                            if (usesDirectX)
                            {
                                myWinApiApp.Platform = GraphicsPlatform.DirectX;
                            }
                            else
                            {
                                myWinApiApp.Platform = GraphicsPlatform.Unknown;
                            }
                        }

                        myWinApiApp.Statistics.FirstRunDateTime = DateTime.Now;

                        myWinApiApp.Properties.ProductName = Path.GetFileNameWithoutExtension(emulatedFileName);
                        myWinApiApp.Properties.ProductDescription = emulatorName;
                        myWinApiApp.Properties.CompanyName = emulatorPlatformName;

                        myWinApiApp.MoveToGroup(ApplicationCore.Instance.Entities.Groups.UnknownGroup);
                        ApplicationCore.Instance.Entities.Applications.AddApplication(myWinApiApp);
                        myWinApiApp.SaveProperties();
                    }

                    // Start full-time session of detected application.
                    SwitchToApplication(processId, emulatedFileName, windowIsFullscreen, myWinApiApp);
                    return;
                }

                if (!ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
                {
                    // Resume full-time session of detected application.
                    ApplicationCore.Instance.Entities.Applications.ResumeMonitoringRunningApplication();
                    this.userInputDetector.ResumeGameControllerUsageDetection();
                }

                // Maintain time session of detected application.
                ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
                if (!windowIsFullscreen)
                {
                    ApplicationCore.Instance.IndicateApplicationExecution(true);
                }
            }
            else
            {
                // Switching from emulated application to non-emulated.
                EndCurrentApplicationSession(false);

                this.detectedApplicationProcessId = 0;
                this.detectedEmulatedFileName = null;
            }
        }

        /// <summary>
        /// Detects running UWP application.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True if process is 64 bit.</param>
        /// <param name="windowIsFullscreen">True if window is fullscreen.</param>
        /// <param name="runningPackage">Package object, or null.</param>
        private void DetectRunningUwpApplication(uint processId, bool processIs64Bit, bool windowIsFullscreen, UwpPackage runningPackage)
        {
            VerboseLog.LogEventToFile("DetectRunningUwpApplication started: process id = " + processId);

            // This is a reference comparison with the package object found on the previous tick.
            // The same running package means the session is already active, so it is only
            // resumed and maintained.
            if (runningPackage != null && runningPackage == this.detectedUwpPackage)
            {
                MaintainDetectedUwpApplication();
                return;
            }

            string packageExecutableFileName;
            string packageFamilyName;
            string packageName;
            string packageVersion;
            string packagePath;
            ProcessArchitecture processArchitecture;

            // A known package comes from the frame-host fallback path, where processId is 0. An
            // unknown package comes from a real child process whose identity must be read from
            // that process.
            if (runningPackage != null)
            {
                // Previously detected running package found;
                // Get package family and version.

                if (!QueryKnownUwpPackage(runningPackage, out processArchitecture, out packageExecutableFileName, out packagePath, out packageFamilyName, out packageName, out packageVersion))
                {
                    return;
                }
            }
            else
            {
                // No previously detected running package found;
                // Get package details, family and version.

                if (!QueryUnknownUwpPackage(processId, processIs64Bit, out processArchitecture, out packageExecutableFileName, out packagePath, out packageFamilyName, out packageName, out packageVersion))
                {
                    return;
                }
            }

            // Track all UWP applications for purpose of UWP package activity tracking.
            AddRecentlyUsedUwpApplication(packageFamilyName);

            // Does this package belong to an application that is already saved in application database?
            UwpApplication uwpApplication = ApplicationCore.Instance.Entities.Applications.GetUwpApplicationByPackageName(packageName);
            // Applications not yet in the database must be fullscreen or forced, and must not be
            // blocked, before they are added. Applications already in the database skip these
            // checks.
            if (uwpApplication == null)
            {
                // Application is not in the application database.
                // Check if it is a candidate for an new entry in the database.

                if (!windowIsFullscreen)
                {
                    if (ApplicationCore.Instance.Entities.ForcedApplications.IsUwpApplicationSelected(packageFamilyName))
                    {
                        Log.LogEventToFile("Application is forced by user: " + packageFamilyName);
                    }
                    else
                    {
                        VerboseLog.LogEventToFile("Rejected: Not a fullscreen application");

                        // A rejected foreground UWP window does not end a session that is already
                        // running. That session keeps reporting elapsed time, and is shown as
                        // running in the background when background monitoring is enabled.
                        if (this.ApplicationIsRunning)
                        {
                            // Maintain running, but non-detected foreground application.
                            ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
                            if (ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
                            {
                                ApplicationCore.Instance.IndicateApplicationExecution(false);
                            }
                        }

                        return;
                    }
                }

                if (ApplicationCore.Instance.Entities.BlockedApplications.IsUwpApplicationSelected(packageFamilyName))
                {
                    Log.LogEventToFile("Application is blocked by user: " + packageFamilyName);

                    if (this.ApplicationIsRunning)
                    {
                        // Maintain running, but non-detected foreground application.
                        ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
                        if (ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
                        {
                            ApplicationCore.Instance.IndicateApplicationExecution(false);
                        }
                    }

                    return;
                }

                // Add new application to database.
                if (!AddNewUwpApplication(processArchitecture, packageExecutableFileName, packagePath, packageFamilyName, packageName, packageVersion, out uwpApplication))
                {
                    return;
                }
            }
            else
            {
                // Application is already in the database;
                // correct executable path and product version.
                UpdateExistingUwpApplication(uwpApplication, packageExecutableFileName, packageVersion);

                // The same application as the running session means it has returned to the
                // foreground. The session is resumed instead of restarted.
                if (uwpApplication == this.detectedUwpApplication)
                {
                    MaintainDetectedUwpApplication();
                    return;
                }
            }

            // Start full-time session of detected application.
            SwitchToUwpApplication(uwpApplication, runningPackage, processId);
        }

        /// <summary>
        /// Maintains existing detected UWP application that is in the foreground again.
        /// </summary>
        private void MaintainDetectedUwpApplication()
        {
            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
            {
                // Resume full-time session of detected application.
                ApplicationCore.Instance.Entities.Applications.ResumeMonitoringRunningApplication();
                this.userInputDetector.ResumeGameControllerUsageDetection();
            }

            ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
            ApplicationCore.Instance.IndicateApplicationExecution(true);
        }

        /// <summary>
        /// End time session of current detected application.
        /// Called when foreground application disappears from foreground window.
        /// </summary>
        private void SwitchFromRunningApplication()
        {
            // Zeroed baselines make the first sample for the next foreground process use the whole
            // cumulative counters. That sample's power is the process's lifetime share of GPU
            // time, not a recent share.
            this.prevTotalGpuTimeUsed = 0;
            this.prevProcessGpuTimeUsed = 0;

            if (!ApplicationCore.Instance.Entities.ConfigurationSettings.MonitorDetectedApplicationsRunningInTheBackground)
            {
                VerboseLog.LogEventToFile("Suspend current session of detected application");
                // Suspend full-time session of detected application.
                ApplicationCore.Instance.Entities.Applications.SuspendMonitoringRunningApplication();
                ApplicationCore.Instance.IndicateApplicationStop();

                this.userInputDetector.SuspendGameControllerUsageDetection();
            }
            else
            {
                // Leave full-time session of detected application running;
                VerboseLog.LogEventToFile("Detected application is still running in the background");

                // Suspend time session of detected application.
                ApplicationCore.Instance.SpeakElapsedTimeOfRunningApplication();
                ApplicationCore.Instance.IndicateApplicationExecution(false);
            }
        }

        /// <summary>
        /// End time session of current detected application, and preserve detected object.
        /// Called while current detected application is still running.
        /// </summary>
        /// <param name="application">Application object that is already saved in application database.</param>
        private void SwitchToUwpApplication(UwpApplication application, UwpPackage runningPackage, uint processId)
        {
            // Any previous Win32, emulated or UWP session is ended before the new one is recorded.
            if (this.detectedApplicationProcessId != 0 || this.detectedUwpApplication != null)
            {
                // Switching applications.
                EndCurrentApplicationSession(false);
            }

            Log.LogEventToFile("Game detected: " + application.ExecutableFileName);

            // Preserve detected object.
            this.detectedUwpApplication = application;
            this.detectedUwpPackage = runningPackage;

            // processId is 0 when the application was found only through the package list, so
            // there is no process to wait on in that case.
            if (processId != 0)
            {
                // Start waiting for process termination.
                application.ProcessTerminationMonitor.StartWaitingForProcessTermination(processId);
            }

            // Package termination is watched as well, so a session found without a process can
            // still end.
            if (runningPackage != null)
            {
                // Start waiting for package termination.
                application.StartWaitingForPackageTermination(runningPackage.FullName);
            }

            // Start full-time session of detected application.
            application.StartMonitoring();
            // Unlike SwitchToApplication, UWP sessions always signal a start, whether fullscreen
            // or not.
            ApplicationCore.Instance.IndicateApplicationStart(application);

            this.userInputDetector.ResetControllerStatistics();
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats || ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity)
            {
                this.userInputDetector.StartGameControllerUsageDetection();
            }

            ApplicationCore.Instance.SpeakText("Game detected");
        }

        /// <summary>
        /// Queries file name, package family and version for unknown UWP package.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that application is 64 bit process.</param>
        /// <param name="processArchitecture">[Output] Process architecture.</param>
        /// <param name="packageExecutableFileName">[Output] File name.</param>
        /// <param name="packagePath">[Output] Package path.</param>
        /// <param name="packageFamilyName">[Output] Package family name.</param>
        /// <param name="packageName">[Output] Package name.</param>
        /// <param name="packageVersion">[Output] Package version.</param>
        /// <returns>True if successful.</returns>
        private bool QueryUnknownUwpPackage(uint processId, bool processIs64Bit, out ProcessArchitecture processArchitecture, out string packageExecutableFileName, out string packagePath,
            out string packageFamilyName, out string packageName, out string packageVersion)
        {
            // All out parameters are assigned before the first return, as C# requires. This is why
            // failure paths return nulls rather than leaving the values unset.
            processArchitecture = processIs64Bit ? ProcessArchitecture.Is64Bit : ProcessArchitecture.Is32Bit;

            packageFamilyName = null;
            packageName = null;
            packageVersion = null;
            packagePath = null;

            string errorMessage;
            packageExecutableFileName = this.support64Wrapper.GetProcessMainModuleFileName((int)processId, processIs64Bit, out errorMessage);
            if (errorMessage != null)
            {
                VerboseLog.LogEventToFile("GetProcessMainModuleFileName error: " + errorMessage);
                return false;
            }

            // The package path is the directory of the executable. Example: `c:\apps\pkg\game.exe`
            // gives `c:\apps\pkg`.
            packagePath = Path.GetDirectoryName(packageExecutableFileName);

            VerboseLog.SetUwpFileName(packageExecutableFileName);
            VerboseLog.LogEventToFile("UWP package executable file name: " + packageExecutableFileName);

            // Obtain process handle.
            IntPtr processHandle = IntPtr.Zero;
            try
            {
                // Open process handle with minimal access rights.
                processHandle = Support.WinApi.NativeMethods.OpenProcess(Support.WinApi.NativeMethods.ProcessAccessFlags.QueryLimitedInformation, false, processId);
                if (processHandle != IntPtr.Zero)
                {
                    // Get package family name for current process.
                    if (!Helper.GetPackageFamilyName(processHandle, out packageFamilyName))
                    {
                        VerboseLog.LogEventToFile("Unable to get package family name!");
                        return false;
                    }

                    // Get package name and version for current process.
                    if (!Helper.GetPackageId(processHandle, out packageName, out packageVersion))
                    {
                        VerboseLog.LogEventToFile("Unable to get package id!");
                        return false;
                    }
                }
                else
                {
                    VerboseLog.LogEventToFile("Unable to open process!");
                    return false;
                }
            }
            finally
            {
                if (processHandle != IntPtr.Zero)
                {
                    Support.WinApi.NativeMethods.CloseHandle(processHandle);
                }
            }

            return true;
        }

        /// <summary>
        /// Updates existing UWP application.
        /// </summary>
        /// <param name="application">Application to update.</param>
        /// <param name="packageExecutableFileName">Executable file name of with UWP package.</param>
        /// <param name="packageVersion">Version of detected UWP package.</param>
        private void UpdateExistingUwpApplication(UwpApplication application, string packageExecutableFileName, string packageVersion)
        {
            // The executable path is refreshed on every detection, because a package update can
            // move it.
            application.ExecutableFileName = packageExecutableFileName;

            if (packageVersion != application.Properties.ProductVersion)
            {
                // Update product version.
                if (application.Properties.ProductIconFileName.Contains(application.Properties.ProductVersion))
                {
                    // Update application icon file name.
                    application.Properties.ProductIconFileName = application.Properties.ProductIconFileName.Replace(application.Properties.ProductVersion, packageVersion);
                }

                application.Properties.ProductVersion = packageVersion;
            }
        }

        /// <summary>
        /// Determines if application is a Universal Windows Platform (UWP) application.
        /// UWP applications are logged-in under ApplicationFrameHost.exe process,
        /// which spawns actual UWP application process as a child window.
        /// </summary>
        /// <param name="applicationWindowHandle">Application window handle.</param>
        /// <param name="executableFileName">Executable file name.</param>
        /// <param name="processId">Process id.</param>
        /// <param name="realProcessId">Process id of child application under ApplicationFrameHost process.</param>
        /// <param name="realWindowIsFullscreen">True if UWP window is fullscreen, or False if it's windowed.</param>
        /// <param name="runningPackage">Package object, or null.</param>
        /// <returns>True if the application host is running a UWP application.</returns>
        private bool IsUwpApplication(IntPtr applicationWindowHandle, string executableFileName, uint processId, out uint realProcessId, out bool realWindowIsFullscreen, out UwpPackage runningPackage)
        {
            realProcessId = 0;
            realWindowIsFullscreen = false;
            runningPackage = null;

            // Comparison is case-insensitive, because the caller passes a lowercased file name.
            if (string.Compare(executableFileName, "ApplicationFrameHost.exe", true) != 0)
            {
                return false;
            }

            // The package queries below need the package manager, which exists only where UWP
            // applications are supported.
            if (!Helper.UwpApplicationsSupported)
            {
                return false;
            }

            // Application window frame already showed or is still booting up:

            StringBuilder sb = new StringBuilder(256);
            string windowClass;

            // If the class name cannot be read, the class check is skipped and the window is still
            // handled as a frame host.
            if (NativeMethods.GetClassName(applicationWindowHandle, sb, sb.Capacity) > 0)
            {
                windowClass = sb.ToString();

                VerboseLog.LogEventToFile("Window class: " + windowClass);

                if (string.Compare(windowClass, "ApplicationFrameWindow") != 0)
                {
                    return false;
                }
            }

            VerboseLog.LogEventToFile("Application is a UWP application frame host");

            // UWP applications are created by ApplicationFrameHost process, we need to find CoreWindow child window, because its process id is real:
            // Enumerate ApplicationFrameHost process CoreWindow child windows.
            EnumWindowsArgs args = new EnumWindowsArgs();
            args.ParentProcessId = processId;
            // The handle keeps args reachable while native code calls back with its IntPtr. It is
            // freed in finally even if the enumeration throws.
            GCHandle gch = GCHandle.Alloc(args);
            try
            {
                // The delegate must stay alive for the duration of the native enumeration. That
                // holds here because EnumChildWindows returns only after all callbacks have run.
                NativeMethods.EnumWindowsProc childProc = EnumWindows;
                NativeMethods.EnumChildWindows(applicationWindowHandle, childProc, GCHandle.ToIntPtr(gch));
            }
            finally
            {
                if (gch.IsAllocated)
                {
                    gch.Free();
                }
            }

            // A child window from another process is the most direct evidence of which application
            // is running. Its process id and fullscreen flag are used as they are, without
            // checking packages.
            if (args.ChildProcessId != 0)
            {
                realProcessId = args.ChildProcessId;
                realWindowIsFullscreen = args.ChildWindowIsFullscreen;
                return true;
            }

            // Get ApplicationFrameHost process window.

            if (ApplicationWindowIsFullscreen(applicationWindowHandle, out realWindowIsFullscreen, out Rectangle bounds))
            {
                VerboseLog.LogEventToFile("UWP application frame host is fullscreen");

                // Check if package is running.
                PACKAGE_EXECUTION_STATE packageState = PACKAGE_EXECUTION_STATE.PES_UNKNOWN;
                int apiResult;

                // The package detected last time is checked first. If it is still running, the
                // full package enumeration is skipped and the same package object is returned,
                // which lets DetectRunningUwpApplication return early.
                if (this.detectedUwpPackage != null)
                {
                    apiResult = (ApplicationCore.Instance.PackageDebugSettings as IPackageDebugSettings).GetPackageExecutionState(this.detectedUwpPackage.FullName, out packageState);
                    if (apiResult != 0)
                    {
                        Log.LogEventToFile("GetPackageExecutionState error: " + apiResult);
                    }
                    else
                    {
                        if (packageState == PACKAGE_EXECUTION_STATE.PES_RUNNING)
                        {
                            runningPackage = this.detectedUwpPackage;
                            VerboseLog.LogEventToFile("Package is still running: " + this.detectedUwpPackage.FullName);
                            return true;
                        }
                    }

                    // The remembered package is dropped when it is no longer running, or when its
                    // state could not be read.
                    this.detectedUwpPackage = null;
                }

                // Packages whose state query fails are logged and not counted.
                int countOfRunningPackages = 0;
                UwpPackage foundPackageObject = null;

                foreach (var p in EnumeratePackages())
                {
                    apiResult = (ApplicationCore.Instance.PackageDebugSettings as IPackageDebugSettings).GetPackageExecutionState(p.FullName, out packageState);
                    if (apiResult != 0)
                    {
                        Log.LogEventToFile("GetPackageExecutionState error: " + apiResult);
                    }
                    else
                    {
                        if (packageState == PACKAGE_EXECUTION_STATE.PES_RUNNING)
                        {
                            foundPackageObject = p;
                            countOfRunningPackages++;

                            VerboseLog.LogEventToFile("Package is running: " + p.FullName);
                            VerboseLog.LogEventToFile("Package path: " + p.Path);
                        }
                    }
                }

                // Exactly one running package is required. With none, or with several, the frame
                // host cannot be tied to one package, so the window is not treated as UWP.
                if (countOfRunningPackages == 1)
                {
                    runningPackage = foundPackageObject;
                    return true;
                }
                else if (countOfRunningPackages == 0)
                {
                    VerboseLog.LogEventToFile("No package is running!");
                    return false;
                }
                else if (countOfRunningPackages > 1)
                {
                    VerboseLog.LogEventToFile("Too many packages running!");
                    return false;
                }
                else
                {
                    return false;
                }
            }

            VerboseLog.LogEventToFile("UWP application frame host is not fullscreen");
            return false;
        }

        /// <summary>
        /// Performs preliminary tests to rule out applications that most probably are not games.
        /// </summary>
        /// <param name="applicationWindowHandle">Foreground application window handle.</param>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that process is 64 bit process.</param>
        /// <param name="mainModuleFileName">Main module file name.</param>
        /// <param name="windowIsFullscreen">[Output] Window is fullscreen.</param>
        /// <param name="usesDirectX">[Output] Process uses DirectX.</param>
        /// <param name="usesOpenGL">[Output] Process uses OpenGL.</param>
        /// <returns>True if process has passed the test.</returns>
        private bool CheckApplicationNegative(IntPtr applicationWindowHandle, uint processId, bool processIs64Bit, string mainModuleFileName, 
            out bool windowIsFullscreen, out bool usesDirectX, out bool usesOpenGL)
        {
            windowIsFullscreen = false;
            usesDirectX = false;
            usesOpenGL = false;

            // Check fullscreen window:
            if (!ApplicationWindowIsFullscreen(applicationWindowHandle, out windowIsFullscreen, out Rectangle bounds))
            {
                VerboseLog.LogEventToFile(string.Format("Rejected: Not fullscreen window ({0}, {1} - {2}, {3})", bounds.Left, bounds.Top, bounds.Right, bounds.Bottom));
                return false;
            }

            // Check for desktop window.
            if (applicationWindowHandle == NativeMethods.GetDesktopWindow())
            {
                VerboseLog.LogEventToFile("Rejected: Desktop window");
                return false;
            }
  
            // Check for screen saver application.
            if (Path.GetExtension(mainModuleFileName) == ".scr")
            {
                VerboseLog.LogEventToFile("Rejected: Screensaver");
                return false;
            }

            // Check for Windows operating system installation directory.
            if (mainModuleFileName.StartsWith(WindowsDirectoryPath, StringComparison.OrdinalIgnoreCase))
            {
                VerboseLog.LogEventToFile("Rejected: Operating system directory");
                return false;
            }

            // Check for known executable file name.
            if (ignoredExecutableFileNames.Contains(mainModuleFileName))
            {
                VerboseLog.LogEventToFile("Rejected: Unwanted executable");
                return false;
            }

            // Check if DirectX or OpenGL use is required for application detection.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.RequireRenderLibraryReference && 
                !ApplicationUsesRenderLibraries(processId, processIs64Bit, out usesDirectX, out usesOpenGL))
            {
                VerboseLog.LogEventToFile("Rejected: Not using DirectX or OpenGL");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs secondary tests to rule out applications that most probably are games.
        /// </summary>
        /// <param name="applicationWindowHandle">Application window handle.</param>
        /// <param name="processId">Process id.</param>
        /// <returns>True if process has passed the test.</returns>
        private bool CheckApplicationPositive(IntPtr applicationWindowHandle, uint processId)
        {
            // Check if exclusive fullscreen mode is used.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DetectExclusiveFullscreenMode && ApplicationUsesExclusiveFullscreenMode())
            {
                VerboseLog.LogEventToFile("Accepted: Using exclusive fullscreen mode");
                return true;
            }

            // Both GPU tests share one query. If neither setting is on, or the query fails, the
            // process is not accepted by this method.
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DetectVideoMemoryUsage ||
                ApplicationCore.Instance.Entities.ConfigurationSettings.DetectGpuPowerUsage)
            {
                // Check if hardware video adapter memory is being used by the process.
                ulong totalAllocatedMemory = 0;
                ulong processAllocatedMemory = 0;
                ulong totalGpuTimeUsed = 0;
                ulong processGpuTimeUsed = 0;
                if (DisplayDeviceHelper.GetAllocatedVideoMemoryForProcess(processId, ref totalAllocatedMemory, ref processAllocatedMemory, ref totalGpuTimeUsed, ref processGpuTimeUsed))
                {
                    ulong gpuTimeUsed = 0;
                    // GPU load is measured as the change since the previous sample, not as the raw
                    // cumulative counters. Example: the previous total was 1,000,000 ticks and it
                    // is now 1,400,000, so gpuTimeUsed is 400,000. If the counter did not grow (it
                    // stayed the same or went down), the delta stays 0 and gpuPower below stays 0.
                    if (totalGpuTimeUsed > this.prevTotalGpuTimeUsed)
                    {
                        // Compute time spent for GPU processing.
                        gpuTimeUsed = totalGpuTimeUsed - this.prevTotalGpuTimeUsed;
                    }

                    // Example: the process counter went from 200,000 to 500,000 ticks, so
                    // processGpuPower is 300,000. With the 400,000-tick total above, gpuPower
                    // becomes 300,000 * 100 / 400,000 = 75.
                    ulong processGpuPower = 0;
                    if (processGpuTimeUsed > this.prevProcessGpuTimeUsed)
                    {
                        // Compute GPU time used by process for processing.
                        processGpuPower = processGpuTimeUsed - this.prevProcessGpuTimeUsed;
                    }

                    // The baselines move forward only when the query succeeded. A failed query
                    // keeps the old baselines, so the next successful sample spans both intervals.
                    this.prevTotalGpuTimeUsed = totalGpuTimeUsed;
                    this.prevProcessGpuTimeUsed = processGpuTimeUsed;

                    ulong memoryUsage = 0;
                    // Percentage of video memory allocated to the process, in integer division.
                    // Example: 2 GB of 8 GB gives 200 / 8 = 25. A zero total, or a process figure
                    // above the total, leaves it at 0 and avoids a division by zero.
                    if (totalAllocatedMemory > 0 && processAllocatedMemory <= totalAllocatedMemory)
                    {
                        // Compute usage, as a percentage.
                        memoryUsage = processAllocatedMemory * 100 / totalAllocatedMemory;
                    }

                    ulong gpuPower = 0;
                    if (gpuTimeUsed > 0)
                    {
                        // Integer percentage of the GPU time that this process used in the
                        // interval. If the process delta is larger than the total delta, the value
                        // is capped at 100.
                        if (processGpuPower <= gpuTimeUsed)
                        {
                            // Compute power, as a percentage.
                            gpuPower = processGpuPower * 100 / gpuTimeUsed;
                        }
                        else
                        {
                            gpuPower = 100;
                        }
                    }
                
                    VerboseLog.LogEventToFile("Total GPU memory allocation, Mb: " + (totalAllocatedMemory / 1024 / 1024));
                    VerboseLog.LogEventToFile("Process GPU memory allocation, Mb: " + (processAllocatedMemory / 1024 / 1024));
                    VerboseLog.LogEventToFile("Process GPU memory usage, %: " + memoryUsage);

                    VerboseLog.LogEventToFile("Total GPU time used, ticks: " + totalGpuTimeUsed);
                    VerboseLog.LogEventToFile("Process GPU time used, ticks: " + processGpuTimeUsed);
                    VerboseLog.LogEventToFile("Process GPU power usage, %: " + gpuPower);

                    // Memory is tested before power, so a process that passes both is logged as
                    // accepted for GPU memory. Each test counts only when its own setting is
                    // enabled and the percentage reaches its configured threshold.
                    if (ApplicationCore.Instance.Entities.ConfigurationSettings.DetectVideoMemoryUsage && memoryUsage >= 0 && memoryUsage <= 100 && 
                        (int)memoryUsage >= ApplicationCore.Instance.Entities.ConfigurationSettings.UsedVideoMemoryPercentage)
                    {
                        VerboseLog.LogEventToFile("Accepted: Using GPU memory");
                        return true;
                    }
                    else if (ApplicationCore.Instance.Entities.ConfigurationSettings.DetectGpuPowerUsage && gpuPower >= 0 && gpuPower <= 100 && 
                        (int)gpuPower >= ApplicationCore.Instance.Entities.ConfigurationSettings.UsedGpuPowerPercentage)
                    {
                        VerboseLog.LogEventToFile("Accepted: Using GPU power");
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Detects whether running application has an exclusive access to device.
        /// </summary>
        /// <returns>True if exclusive.</returns>
        private bool ApplicationUsesExclusiveFullscreenMode()
        {
            // After Initialize this is never null, because the stub is installed as a last resort.
            // The answer then depends on the stub's TestCooperativeLevel. While Initialize still
            // shows its error messages (the refresh timer keeps ticking under a message box), the
            // object may be one that failed to initialize; it is not asked then.
            if (this.directXInterface == null || !this.directXInterface.IsInitialized())
            {
                return false;
            }

            // A cooperative-level test that fails is taken to mean another application holds the
            // device exclusively. A successful test means no exclusive user.
            if (this.directXInterface.TestCooperativeLevel())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Detects whether running application uses DirectX or OpenGL libraries.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="processIs64Bit">True indicates that process is 64 bit process.</param>
        /// <param name="usesDirectX">[Output] Process uses DirectX.</param>
        /// <param name="usesOpenGL">[Output] Process uses OpenGL.</param>
        /// <returns>True if application uses DirectX or OpenGL.</returns>
        private bool ApplicationUsesRenderLibraries(uint processId, bool processIs64Bit, out bool usesDirectX, out bool usesOpenGL)
        {
            usesDirectX = false;
            usesOpenGL = false;

            string errorMessage;
            // Module listing goes through the Support64 wrapper, so a 64-bit process can be
            // inspected from this process.
            string[] fileNames = this.support64Wrapper.GetProcessModuleFileNames((int)processId, processIs64Bit, out errorMessage);
            if (errorMessage != null)
            {
                VerboseLog.LogEventToFile("GetProcessModuleFileNames error: " + errorMessage);
                return false;
            }

            if (fileNames == null)
            {
                return false;
            }

            // The loop stops at the first graphics library found, so at most one of usesDirectX
            // and usesOpenGL is set. Which one depends on module order.
            foreach (string file in fileNames)
            {
                if (file.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                {
                    if (file.StartsWith("ddraw", StringComparison.OrdinalIgnoreCase) ||
                        file.StartsWith("d3d", StringComparison.OrdinalIgnoreCase) ||
                        file.StartsWith("d2d", StringComparison.OrdinalIgnoreCase))
                    {
                        usesDirectX = true;
                        break;
                    }
                    else if (file.Equals("dxgi.dll", StringComparison.OrdinalIgnoreCase) ||
                        file.Equals("dwrite.dll", StringComparison.OrdinalIgnoreCase))
                    {
                        usesDirectX = true;
                        break;
                    }
                    else if (file.StartsWith("vulkan", StringComparison.OrdinalIgnoreCase))
                    {
                        // A Vulkan loader is counted under usesOpenGL, because there is no
                        // separate Vulkan flag.
                        usesOpenGL = true;
                        break;
                    }
                    else if (file.Equals("opengl32.dll", StringComparison.OrdinalIgnoreCase) ||
                        file.Equals("glu32.dll", StringComparison.OrdinalIgnoreCase) ||
                        file.Equals("glut32.dll", StringComparison.OrdinalIgnoreCase) ||
                        file.Equals("freeglut.dll", StringComparison.OrdinalIgnoreCase))
                    {
                        usesOpenGL = true;
                        break;
                    }
                }
            }

            // False also covers the cases where module listing failed or returned null. Callers
            // cannot tell those apart from "no graphics library".
            return (usesDirectX || usesOpenGL);
        }

        /// <summary>
        /// Detects whether application window is fullscreen.
        /// </summary>
        /// <param name="applicationWindowHandle">Application window handle.</param>
        /// <param name="windowIsFullscreen">[Output] True if window is fullscreen.</param>
        /// <param name="windowBounds">[Output] Boundaries of window.</param>
        /// <returns>True if test was completed successfully.</returns>
        private bool ApplicationWindowIsFullscreen(IntPtr applicationWindowHandle, out bool windowIsFullscreen, out Rectangle windowBounds)
        {
            NativeMethods.WINDOWINFO pwi = new NativeMethods.WINDOWINFO(true);
            NativeMethods.GetWindowInfo(applicationWindowHandle, ref pwi);

            // Check windows style:
            bool windowsStyleIsWindowed = (pwi.dwStyle & 0x10000000) != 0;

            // Check if window covers entire screen:
            windowBounds = new Rectangle(pwi.rcWindow.Left, pwi.rcWindow.Top, pwi.rcWindow.Width, pwi.rcWindow.Height);
            // The window rectangle must cover the whole primary screen. A window at
            // (-8,-8)-(1928,1088) passes on a 1920x1080 screen, because only coverage is tested. A
            // window on a secondary monitor never passes.
            windowIsFullscreen = (pwi.rcWindow.Left <= Screen.PrimaryScreen.Bounds.Left &&
                pwi.rcWindow.Top <= Screen.PrimaryScreen.Bounds.Top && 
                pwi.rcWindow.Right >= Screen.PrimaryScreen.Bounds.Right &&
                pwi.rcWindow.Bottom >= Screen.PrimaryScreen.Bounds.Bottom);

            // The return value is true only when both the style test and the coverage test hold.
            // windowIsFullscreen reports coverage alone, so it can be true while the method
            // returns false.
            if (windowsStyleIsWindowed && windowIsFullscreen)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Detects Java application by checking Java runtime command, while excluding popular Java applications.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="executableFileName">Executable file name of Java runtime environment (can be "java.exe" or "javaw.exe").</param>
        /// <param name="mainModuleFileName">[Output] Java application main module file name.</param>
        /// <returns>True if Java application was detected.</returns>
        private bool DetectJavaApplication(uint processId, string executableFileName, out string mainModuleFileName)
        {
            mainModuleFileName = null;

            Log.LogEventToFile("Java application is detected");
 
            // Get full process command line:
            string commandLineArguments = null;
            try
            {
                // The query is filtered by the numeric process id, so at most one row is expected.
                // If several rows were returned, the last one would win.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + processId ))
                {
                    foreach (ManagementObject process in searcher.Get())
                    {
                        commandLineArguments = process["CommandLine"].ToString().ToLower();
                    }
                }
            }
            catch
            {
            }

            if (commandLineArguments == null)
            {
                return false;
            }

            // Extract JAR archive file path:
            try
            {
                // Find end of "JAR file" option:
                string t = ".jar\"";
                // index points at the closing quote of the first quoted ".jar" argument. Example:
                // with the lowercased line `"c:\jre\bin\javaw.exe" -jar "c:\games\app.jar"`, the
                // prefix taken next ends with `c:\games\app.jar`, just before that quote.
                int index = commandLineArguments.IndexOf(t) + t.Length - 1;

                // Extract command from command string:
                string jarFilePath = commandLineArguments.Substring(0, index);

                // Find beginning of "JAR file" parameter.
                t = "\"";
                // The last quote in the prefix opens the jar path, so index2 is its first
                // character. The Substring then yields `c:\games\app.jar`.
                int index2 = jarFilePath.LastIndexOf(t) + t.Length;

                // Extract JAR archive file name from command string:
                jarFilePath = commandLineArguments.Substring(index2, index - index2);

                // A jar path is accepted only if the user has listed it as a forced application.
                // The path is lowercase because the whole command line was lowered.
                if (ApplicationCore.Instance.Entities.ForcedApplications.IsWinApiApplicationSelected(jarFilePath))
                {
                    mainModuleFileName = jarFilePath;
                    return true;
                }

                // Find end of "JAR file" option:
                t = ".jar";
                // This second pass handles an unquoted jar argument, as in `javaw -jar
                // c:\games\app.jar`. Here the path ends right after ".jar" and starts after the
                // last space before it.
                index = commandLineArguments.IndexOf(t) + t.Length;

                // Extract command from command string:
                jarFilePath = commandLineArguments.Substring(0, index);

                // Find beginning of "JAR file" parameter.
                t = " ";
                // The unquoted form cannot contain spaces, because the space before the path is
                // taken as its start.
                index2 = jarFilePath.LastIndexOf(t) + t.Length;

                // Extract JAR archive file name from command string:
                jarFilePath = commandLineArguments.Substring(index2, index - index2);

                if (ApplicationCore.Instance.Entities.ForcedApplications.IsWinApiApplicationSelected(jarFilePath))
                {
                    mainModuleFileName = jarFilePath;
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Starts full-time session of detected application.
        /// </summary>
        /// <param name="processId">Process id.</param>
        /// <param name="mainModuleFileName">Main module file name and path.</param>
        /// <param name="windowIsFullscreen">True if application window fullscreen.</param>
        /// <param name="application">Detected application object.</param>
        private void SwitchToApplication(uint processId, string mainModuleFileName, bool windowIsFullscreen, WinApiApplication application)
        {
            Log.LogEventToFile("Game detected: " + mainModuleFileName);

            // Start waiting for process termination.
            application.ProcessTerminationMonitor.StartWaitingForProcessTermination(processId);

            // Start full-time session of detected application.
            application.StartMonitoring();
            if (!windowIsFullscreen)
            {
                ApplicationCore.Instance.IndicateApplicationStart(application);
            }

            this.userInputDetector.ResetControllerStatistics();
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.CollectControllerUsageStats || ApplicationCore.Instance.Entities.ConfigurationSettings.DetectUserActivity)
            {
                this.userInputDetector.StartGameControllerUsageDetection();
            }

            ApplicationCore.Instance.SpeakText("Game detected");
        }

        /// <summary>
        /// Adds recently used Win32 API application to recently used applications list.
        /// </summary>
        /// <param name="mainModuleFileNameAndPath">Main module file name and path.</param>
        private void AddRecentlyUsedWinApiApplication(string mainModuleFileNameAndPath)
        {
            // The tracker's own executable, screensavers, Windows directory programs, ignored
            // names and applications that are already known, forced or blocked are kept out of the
            // list.
            if (string.Compare(mainModuleFileNameAndPath, System.Windows.Forms.Application.ExecutablePath, true) == 0)
            {
                return;
            }

            if (string.Compare(Path.GetExtension(mainModuleFileNameAndPath), ".scr", true) == 0)
            {
                return;
            }

            if (mainModuleFileNameAndPath.StartsWith(WindowsDirectoryPath, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (this.ignoredExecutableFileNames.Contains(mainModuleFileNameAndPath.ToLower()))
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.Applications.GetApplicationByExecutableFileName(mainModuleFileNameAndPath) != null)
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.ForcedApplications.IsWinApiApplicationSelected(mainModuleFileNameAndPath))
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.BlockedApplications.IsWinApiApplicationSelected(mainModuleFileNameAndPath))
            {
                return;
            }

            ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.AddWinApiApplication(mainModuleFileNameAndPath);
            // The list is capped at 20 entries. Adding the 21st removes Items[0], which is taken
            // as the oldest, so the count returns to 20.
            if (ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.Items.Count > 20)
            {
                string oldestApp = ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.Items[0];
                ApplicationCore.Instance.Entities.RecentlyUsedWinApiApplications.RemoveWinApiApplication(oldestApp);
            }
        }

        /// <summary>
        /// Adds all UWP applications to recently used applications list.
        /// </summary>
        /// <param name="packageFamilyName">UWP package family name.</param>
        private void AddRecentlyUsedUwpApplication(string packageFamilyName)
        {
            // Null or empty family names, as when the package query failed, are not recorded.
            if (string.IsNullOrEmpty(packageFamilyName))
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.Applications.GetUwpApplicationByPackageName(packageFamilyName) != null)
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.ForcedApplications.IsUwpApplicationSelected(packageFamilyName))
            {
                return;
            }

            if (ApplicationCore.Instance.Entities.BlockedApplications.IsUwpApplicationSelected(packageFamilyName))
            {
                return;
            }

            ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.AddUwpApplication(packageFamilyName);
            // The same cap of 20 applies to UWP entries.
            if (ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.Items.Count > 20)
            {
                string oldestApp = ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.Items[0];
                ApplicationCore.Instance.Entities.RecentlyUsedUwpApplications.RemoveWinApiApplication(oldestApp);
            }
        }

        /// <summary>
        /// Notifies that session was terminated.
        /// </summary>
        /// <param name="myApp">Detected application.</param>
        private void NotifyFullscreenApplicationExit(Application myApp)
        {
            if (ApplicationCore.Instance.Entities.ConfigurationSettings.DisplayBalloonTooltips)
            {
                // The notification uses the last runtime record of the session that has just
                // ended.
                string message = myApp.Properties.CompanyName + "\r\n\n" +
                    ApplicationCore.Instance.Localization.LocalizeString("Full time of session") + ":\r\n" + new CustomTimeSpan(myApp.Statistics.Runtime.Last.Full).ToString() + "\r\n\n" +
                    ApplicationCore.Instance.Localization.LocalizeString("Interactive time of session") + ":\r\n" + new CustomTimeSpan(myApp.Statistics.Runtime.Last.Interactive).ToString();

                ApplicationCore.Instance.ShowNotificationWindow(myApp.Properties.ProductName, message);
            }
        }

        private IEnumerable<UwpPackage> EnumeratePackages()
        {
            return (IEnumerable<UwpPackage>)this.uwpPackageManager.GetType().GetMethod("EnumeratePackages").Invoke(this.uwpPackageManager, new object[0]);
        }

        #endregion

        #region DirectX events

        void DirectXInterface_LogUpdated(object sender, LogMessageEventArgs e)
        {
            Log.LogEventToFile(e.MessageText);
        }

        void DirectXInterface_LogUpdatedWithException(object sender, LogExceptionEventArgs e)
        {
            Log.LogExceptionToFile(e.ExceptionObject);
        }

        #endregion
    }
}
