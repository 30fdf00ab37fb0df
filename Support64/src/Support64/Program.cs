using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using RemotingInterface;

namespace Support64
{
    /// <summary>
    /// The helper process: serves IProcessOperations and IRegistryOperations over an IPC channel
    /// to the tracker, for processes and registry views of the 64-bit side, for as long as the
    /// tracker whose process id is the first argument runs.
    /// </summary>
    static class Program
    {
        // How often the helped process is checked.
        static readonly TimeSpan HelpedProcessCheckInterval = TimeSpan.FromSeconds(1);

        static Process helpedProcess;

        static Timer helpedProcessTimer;

        static int Main(string[] args)
        {
            int helpedProcessId;
            if (args.Length > 0 && int.TryParse(args[0], out helpedProcessId))
            {
                try
                {
                    helpedProcess = Process.GetProcessById(helpedProcessId);
                }
                catch (ArgumentException)
                {
                    // The helped process has already exited.
                    return 1;
                }
            }

            try
            {
                IpcChannel channel = new IpcChannel(Constants.RemotingServerPortName);
                ChannelServices.RegisterChannel(channel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(Operations), Constants.RemotingServerObjectName, WellKnownObjectMode.Singleton);
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                // Another helper serves the port already.
                Console.Error.WriteLine((ex.InnerException ?? ex).Message);
                return 2;
            }

            if (helpedProcess != null)
            {
                helpedProcessTimer = new Timer(Help32BitProcess_OnTimerCallBack, null, HelpedProcessCheckInterval, HelpedProcessCheckInterval);
            }

            // The starter waits for this line before its first call.
            Console.WriteLine("ready");
            Console.Out.Flush();

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Ends the helper once the process it helps has exited.
        /// </summary>
        static void Help32BitProcess_OnTimerCallBack(object state)
        {
            helpedProcess.Refresh();
            if (helpedProcess.HasExited)
            {
                Environment.Exit(0);
            }
        }
    }
}
