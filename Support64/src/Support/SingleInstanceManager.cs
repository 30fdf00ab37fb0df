using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;

namespace Support
{
    public sealed class SingleInstanceManager : IDisposable
    {
        // Singleton instance of this class.
        static readonly SingleInstanceManager SingletonInstance = new SingleInstanceManager();

        // Name used to uniquely obtain IPC channel and also prefix for well known service name. Must not contain backslashes ("\") or colon(":").
        const string RemotingServerObjectName = "SingleInstanceObject.rem";

        // Delimiter used to distinguish between channel name and GUID in the channel name.
        const string Delimiter = ":";

        // Suffix appended to the GUID to distinguish the channel name.
        const string ChannelNameSuffix = "SingeInstanceIPCChannel";

        // Remote service name.
        const string RemoteServiceName = "SingleInstanceApplicationService";

        // Indicates whether this object has been disposed.
        bool disposed;

        // Singleton mutex.
        Mutex singleInstanceMutex;

        // Remoting channel used for interprocess communication.
        IpcChannel channel;

        // Triggered when the a secondary instance of the application has been activated.
        public event EventHandler ExistingInstanceActivated;

        // Triggered when the existing instance of the application could not be activated.
        public event EventHandler ExistingInstanceNotActivated;

        // Gets the singleton instance of the SingleInstanceManager class.
        public static SingleInstanceManager Instance
        {
            get { return SingletonInstance; }
        }

        private SingleInstanceManager()
        { }

        // Releases all resources used by this object.
        public void Dispose()
        {
            // Clean up resources and suppress finalization of this instance.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Releases all resources used by this object.
        void Dispose(bool disposing)
        {
            if (disposed) return;
            if (disposing)
            {
                // Free managed resources.
                if (singleInstanceMutex != null)
                {
                    singleInstanceMutex.Close();
                    singleInstanceMutex = null;
                }

                if (channel != null)
                {
                    ChannelServices.UnregisterChannel(channel);
                    channel = null;
                }
            }

            // No unmanaged resources to release.
            disposed = true;
        }

        // Determines if a previous instance of the application exists and optionally signals the previous instance to activate itself.
        public bool TryStart(Assembly executingAssembly, bool activateExistingInstance)
        {
            string assemblyGuid = ((GuidAttribute)executingAssembly.GetCustomAttributes(
                typeof(GuidAttribute), false).GetValue(0)).Value.ToString();
            string channelNameWithGuid = String.Concat(assemblyGuid, Delimiter, ChannelNameSuffix);
            string mutexName = String.Format("Global\\{0}", assemblyGuid);

            // A value of false indicates that this is the primary instance of the application. 
            bool createdNew;

            // Allow every user to have full access to the singleton mutex for instancing support
            MutexAccessRule mutexRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                                    MutexRights.FullControl, AccessControlType.Allow);
            MutexSecurity mutexSecurity = new MutexSecurity();
            mutexSecurity.AddAccessRule(mutexRule);

            singleInstanceMutex = new Mutex(true, mutexName, out createdNew, mutexSecurity);

            // If this is the first instance, create the channel and register the service.
            if (activateExistingInstance)
            {
                if (createdNew)
                {
                    try
                    {
                        CreateRemoteService(channelNameWithGuid);
                    }
                    catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                    {
                        // Where named mutexes are not shared between processes (Mono), the channel
                        // that is already taken tells of the first instance.
                        createdNew = false;
                    }
                }

                if (!createdNew)
                {
                    // Contact the first instance of the application and inform it that this instance is attempting to start.
                    SignalFirstInstance(channelNameWithGuid);
                }
            }

            return createdNew;
        }

        void CreateRemoteService(string channelName)
        {
            IDictionary properties = new ListDictionary();
            properties["authorizedGroupName"] = WindowsIdentity.GetCurrent().Name;
            properties["secure"] = "false";
            properties["name"] = channelName;
            properties["portName"] = channelName;

            // Create the IPC server channel providing specific channel name so that other local applications can find it.
            BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
            BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
            serverProvider.TypeFilterLevel = TypeFilterLevel.Low;
            channel = new IpcChannel(properties, clientProvider, serverProvider);
            ChannelServices.RegisterChannel(channel, false);

            // Expose the remote service for calls from other instances (we are using the singleton mode).
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(IPCRemoteService), RemotingServerObjectName, WellKnownObjectMode.Singleton);
        }

        // Creates a client channel and obtains a reference to the remoting service exposed by the server- in this case, the remoting service exposed by the first instance. Calls a function of the remoting service class to cause the first instance to activate itself.
        void SignalFirstInstance(string channelName)
        {
            Log.LogEventToFile("SignalFirstInstance...");
            string objectUrl = "ipc://" + channelName + "/" + RemotingServerObjectName;
            IPCRemoteService ipcRemoteService
                = (IPCRemoteService)Activator.GetObject(typeof(IPCRemoteService), objectUrl);

            if (ipcRemoteService != null)
            {
                Log.LogEventToFile("InvokeFirstInstance...");
                // Invoke a function of the remote service exposed by the first instance, causing the first instance to activate itself.
                try
                {
                    ipcRemoteService.InvokeFirstInstance();
                }
                catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
                {
                    ExistingInstanceNotActivated?.Invoke(this, EventArgs.Empty);
                }
            }
        }


        // Remote service exposed by the server i.e. the first instance. Calls back into SingleInstanceManager.
        class IPCRemoteService : MarshalByRefObject
        {
            public void InvokeFirstInstance()
            {
                Log.LogEventToFile("InvokeFirstInstance was called");
                Task.Factory.StartNew(() => Instance.ActivateFirstInstanceCallback(null));
            }

            public override object InitializeLifetimeService()
            {              
                return null;
            }
        }

        object ActivateFirstInstanceCallback(object arg)
        {
            Log.LogEventToFile("ActivateFirstInstanceCallback was called");
            ActivateFirstInstance();
            return null;
        }

        void ActivateFirstInstance()
        {
            Log.LogEventToFile("ActivateFirstInstance was called");
            ExistingInstanceActivated?.Invoke(this, EventArgs.Empty);
        }
    }
}
