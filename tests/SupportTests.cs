extern alias Tracker;

using System;
using System.Threading;
using Xunit;
using IP = Tracker::Support.IP;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// The Support library's socket clients.
    /// </summary>
    public class SupportTests
    {
        [Fact]
        public void DroppedLocalClientIsReleased()
        {
            WeakReference client = null;
            var thread = new Thread(() => client = new WeakReference(new IP.IPLocalClient("127.0.0.1", 1, "", "")));
            thread.Start();
            thread.Join();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(client.IsAlive);
        }
    }
}
