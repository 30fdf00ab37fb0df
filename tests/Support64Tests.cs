using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using RemotingInterface;
using Xunit;

namespace GameplayTimeTracker.Tests
{
    public class Support64Tests
    {
        [Fact]
        public void HelperProcessAnswersModuleNamesOfALiveProcess()
        {
            var startInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Support64.exe"), Process.GetCurrentProcess().Id.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process helper = Process.Start(startInfo))
            using (Process sleeper = Process.Start("sleep", "30"))
            {
                try
                {
                    Assert.Equal("ready", helper.StandardOutput.ReadLine());
                    if (ChannelServices.GetChannel("Support64Tests client") == null)
                    {
                        ChannelServices.RegisterChannel(new IpcClientChannel(new System.Collections.Hashtable { { "name", "Support64Tests client" } }, null), false);
                    }

                    var operations = (IProcessOperations)Activator.GetObject(typeof(IProcessOperations), Constants.RemotingServerUrl);
                    string errorMessage;
                    string[] modules = operations.GetProcessModuleFileNames(sleeper.Id, out errorMessage);

                    Assert.Null(errorMessage);
                    Assert.Contains("sleep", modules);
                    Assert.All(modules, m => Assert.DoesNotContain("/", m));
                    Assert.Equal("sleep", Path.GetFileName(operations.GetProcessMainModuleFileName(sleeper.Id, out errorMessage)));

                    // A process that is gone: no names, and the reason as text.
                    sleeper.Kill();
                    sleeper.WaitForExit();
                    Assert.Null(operations.GetProcessModuleFileNames(sleeper.Id, out errorMessage));
                    Assert.NotNull(errorMessage);
                }
                finally
                {
                    if (!sleeper.HasExited)
                    {
                        sleeper.Kill();
                    }

                    helper.Kill();
                    helper.WaitForExit();
                }
            }
        }
    }
}
