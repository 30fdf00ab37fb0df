using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DirectXInterface;
using Xunit;

namespace GameplayTimeTracker.Tests
{
    public class DirectXTests
    {
        // Where no Direct3D device can be created, each wrapper logs why and reports itself not
        // initialized, which is what sends GameDetector to its DirectXStubClass.
        [Fact]
        public void WrappersReportNotInitializedWhenNoDeviceCanBeCreated()
        {
            using (var form = new Form())
            {
                foreach (IDirectXInterface wrapper in new IDirectXInterface[] { new DirectX_MDX.DirectXClass(), new DirectX_SharpDX.DirectXClass() })
                {
                    using (wrapper)
                    {
                        var exceptions = new List<Exception>();
                        wrapper.LogUpdatedWithException += (s, e) => exceptions.Add(e.ExceptionObject);

                        Assert.False(wrapper.Initialize(form.Handle, form.ClientSize.Width, form.ClientSize.Height));
                        Assert.False(wrapper.IsInitialized());
                        Assert.Single(exceptions);
                    }
                }
            }
        }
    }
}
