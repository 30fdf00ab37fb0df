extern alias Migrate;
using System;
using System.IO;
using System.Linq;
using EFModels.Models;
using Xunit;
using MainEntities = Migrate::MigrateXmlToSqlite.MainEntities;

namespace GameplayTimeTracker.Tests
{
    /// <summary>
    /// The EF model (EDMX + App.config) over a copy of the database template, through the
    /// programs' own context class.
    /// </summary>
    public class DatabaseTests : IDisposable
    {
        readonly string databaseFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");

        public DatabaseTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", MainEntities.DatabaseTemplateFileName), databaseFileName);
        }

        public void Dispose()
        {
            File.Delete(databaseFileName);
        }

        [Fact]
        public void ApplicationOfGroupAndDayStatisticsAreSavedAndReadBack()
        {
            var day = new DateTime(2020, 1, 5);
            using (var entities = new MainEntities(databaseFileName))
            {
                var group = new Groups { Name = "Shooters" };
                group.Applications.Add(new Applications { ApplicationType = "WinApi", ProductName = "Doom", StatRunCount = 3 });
                entities.Groups.Add(group);
                entities.Statistics.Add(new Statistics { Date = day, RunCount = 2, FullRuntime = TimeSpan.FromHours(1).Ticks });
                entities.SaveChanges();
            }

            using (var entities = new MainEntities(databaseFileName))
            {
                var application = entities.Applications.Include(nameof(Applications.Groups)).Single(a => a.ProductName == "Doom");
                Assert.Equal("Shooters", application.Groups.Name);
                Assert.Equal(3, application.StatRunCount);
                // The tracker finds a day's row by its date (StatisticsForDay.Save).
                Assert.Equal(2, entities.Statistics.First(s => s.Date == day).RunCount);
            }
        }

        [Fact]
        public void DeletingEmulatorDeletesItsPlatformsAndPatterns()
        {
            using (var entities = new MainEntities(databaseFileName))
            {
                var platform = new EmulatorPlatforms { PlatformName = "SNES" };
                platform.EmulatorPlatformFileNamePatterns.Add(new EmulatorPlatformFileNamePatterns { FileNamePattern = "*.sfc" });
                var emulator = new Emulators { ProductName = "Snes9x", ExecutableFileName = "snes9x.exe" };
                emulator.EmulatorPlatforms.Add(platform);
                entities.Emulators.Add(emulator);
                entities.SaveChanges();

                // The migrator empties the emulator tables this way.
                entities.Database.ExecuteSqlCommand("delete from [Emulators];");

                Assert.Equal(0, entities.EmulatorPlatforms.Count());
                Assert.Equal(0, entities.EmulatorPlatformFileNamePatterns.Count());
            }
        }
    }
}
