using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Gameplay Time Tracker")]
[assembly: AssemblyProduct("Gameplay Time Tracker")]
[assembly: AssemblyVersion("1.0.0")]
[assembly: AssemblyFileVersion("1.0.0")]
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("GameplayTimeTracker.Tests")]
// Names the single-instance mutex and remoting channel (SingleInstanceManager).
[assembly: Guid("3f9d2a51-7c4e-4b8a-9e61-2d5b8c0f1a47")]
