extern alias Tracker;

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Microsoft.Win32;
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
                    // The port is one per machine: where another helper serves it already, this
                    // one ends without "ready" and that one answers.
                    helper.StandardOutput.ReadLine();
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

                    if (!helper.HasExited)
                    {
                        helper.Kill();
                    }

                    helper.WaitForExit();
                }
            }
        }

        [Fact]
        public void WrapperRoundTripsARegistryValueThroughTheHelper()
        {
            const string TestKeyName = @"Software\GameplayTimeTracker.Tests";
            string keyName = TestKeyName + @"\Support64";
            try
            {
                using (var wrapper = new Tracker::Support64.Support64Wrapper())
                {
                    wrapper.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Support64.exe"));

                    Assert.True(wrapper.SetRegistryKeyValue(true, false, keyName, "RunCount", 42, RegistryValueKind.DWord));
                    Assert.Equal(42, wrapper.GetRegistryKeyValue(true, false, keyName, "RunCount"));
                    Assert.True(wrapper.DeleteRegistryKeyValue(true, false, keyName, "RunCount"));
                    Assert.Null(wrapper.GetRegistryKeyValue(true, false, keyName, "RunCount"));
                    Assert.False(wrapper.DeleteRegistryKeyValue(true, false, keyName, "RunCount"));
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(TestKeyName, false);
            }
        }
    }
}
