/*
 * Opens an Entity Framework context on a chosen SQLite file, reusing the generated model context
 * and replacing its connection string with fixed SQLite options.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace MigrateXmlToSqlite
{
    class MainEntities : EFModels.Models.MainEntities
    {
        public const string DatabaseFileName = "GameplayTimeTracker.sqlite";
        public const string DatabaseTemplateFileName = "GameplayTimeTrackerTemplate.sqlite";

        public MainEntities(string databaseFileName)
        {
            // FailIfMissing makes opening a nonexistent path throw rather than create an empty
            // database, and Foreign Keys enforces relational constraints during writes.
            this.Database.Connection.ConnectionString = string.Format(string.Join(";",
                new string[]
                {
                    "Data Source={0}",
                    "Version=3",
                    "Foreign Keys=True",
                    "FailIfMissing=True",
                    "Synchronous=Full",
                    "Pooling=False",
                    "Max Pool Size=1"
                }), databaseFileName);

            // Related entities load only when requested explicitly.
            this.Configuration.LazyLoadingEnabled = false;
            this.Configuration.AutoDetectChangesEnabled = true;
        }
    }
}
