using System.Runtime.CompilerServices;

// The tests drive Migrator and MainEntities directly.
[assembly: InternalsVisibleTo("GameplayTimeTracker.Tests")]
