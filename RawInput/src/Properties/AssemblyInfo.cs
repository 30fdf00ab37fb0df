using System.Runtime.CompilerServices;

// The controller classes are internal; the tests drive them directly.
[assembly: InternalsVisibleTo("GameplayTimeTracker.Tests")]
