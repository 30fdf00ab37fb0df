extern alias Tracker;

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Xunit;
using DisplayDeviceHelper = Tracker::Support.DisplayDeviceWinApi.DisplayDeviceHelper;
using OpenedFilesDetector = Tracker::Support.OpenedFilesDetector;
using ProcessTerminationMonitor = Tracker::Support.ProcessTerminationMonitor;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// The tracker's Windows calls as they are answered here (stubs/native, with the desktop file
    /// that GTT_DESKTOP_FILE names).
    /// </summary>
    public class WindowsApiTests
    {
        private static readonly uint OwnProcessId = (uint)Process.GetCurrentProcess().Id;

        /// <summary>
        /// Runs the action with a desktop file whose foreground window belongs to this process.
        /// </summary>
        private static void WithDesktop(string lines, Action action)
        {
            string fileName = Path.GetTempFileName();
            string previous = Environment.GetEnvironmentVariable("GTT_DESKTOP_FILE");
            try
            {
                File.WriteAllText(fileName, "pid = " + OwnProcessId + "\n" + lines);
                Environment.SetEnvironmentVariable("GTT_DESKTOP_FILE", fileName);
                action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GTT_DESKTOP_FILE", previous);
                File.Delete(fileName);
            }
        }

        [Fact]
        public void VideoMemoryAndGpuTimeOfTheGameProcess()
        {
            WithDesktop("gpu_memory = 8000 2000\ngpu_time = 500 300\n", () =>
            {
                ulong totalMemory = 0, processMemory = 0, totalTime = 0, processTime = 0;
                Assert.True(DisplayDeviceHelper.GetAllocatedVideoMemoryForProcess(OwnProcessId, ref totalMemory, ref processMemory, ref totalTime, ref processTime));
                Assert.Equal(new ulong[] { 8000, 2000, 500, 300 }, new[] { totalMemory, processMemory, totalTime, processTime });

                // Another process (init) has the adapter's totals and none of its own.
                Assert.True(DisplayDeviceHelper.GetAllocatedVideoMemoryForProcess(1, ref totalMemory, ref processMemory, ref totalTime, ref processTime));
                Assert.Equal(new ulong[] { 8000, 0, 500, 0 }, new[] { totalMemory, processMemory, totalTime, processTime });
            });
        }

        [Fact]
        public void VideoMemoryOfAProcessThatIsGoneLeavesTheFiguresAsTheyWere()
        {
            ulong totalMemory = 7, processMemory = 7, totalTime = 7, processTime = 7;
            Assert.False(DisplayDeviceHelper.GetAllocatedVideoMemoryForProcess(0x3FFFFFFF, ref totalMemory, ref processMemory, ref totalTime, ref processTime));
            Assert.Equal(new ulong[] { 7, 7, 7, 7 }, new[] { totalMemory, processMemory, totalTime, processTime });
        }

        [Fact]
        public void OpenFilesOfAProcess()
        {
            using (var openFiles = OpenedFilesDetector.GetOpenFilesEnumerator(OwnProcessId))
            {
                // No handle table here: no file is seen open.
                Assert.False(openFiles.MoveNext());
            }

            using (var openFiles = OpenedFilesDetector.GetOpenFilesEnumerator(0x3FFFFFFF))
            {
                Assert.Throws<Win32Exception>(() => openFiles.MoveNext());
            }
        }

        [Fact]
        public void WaitingForAProcessToEndIsRefusedWithoutAHandle()
        {
            string message = null;
            using (var monitor = new ProcessTerminationMonitor())
            {
                monitor.LogUpdated += (sender, e) => message = e.MessageText;
                monitor.StartWaitingForProcessTermination(OwnProcessId);
            }

            Assert.Equal("StartWaitingForProcessTermination error: OpenProcess failed! Error code = 5", message);
        }
    }
}
