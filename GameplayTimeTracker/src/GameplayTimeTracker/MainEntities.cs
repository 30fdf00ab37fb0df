/*
 * Extends the generated entity context to open a SQLite database file with fixed connection
 * settings, and offers a helper that runs a query delegate against a short-lived context. The
 * parameterless constructor points at the current user profile's database, so a profile must be
 * current before any context is created that way.
 */
using EFModels.Models;
using Support;
using System;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Model;
using System.Data.SQLite;
using System.IO;

namespace GameplayTimeTracker
{
    public class MainEntities : EFModels.Models.MainEntities
    {
        public const string DatabaseFileName = "GameplayTimeTracker.sqlite";
        public const string DatabaseTemplateFileName = "GameplayTimeTrackerTemplate.sqlite";

        public MainEntities()
            : this(Path.Combine(ApplicationCore.Instance.UserProfiles.CurrentProfile.Path, DatabaseFileName))
        { }

        /// <summary>
        /// FailIfMissing makes opening fail when the file does not exist instead of creating an
        /// empty database; with pooling off, each context opens its own connection.
        /// </summary>
        public MainEntities(string databaseFileName)
        {
            Database.Connection.ConnectionString = string.Format(
                string.Join(";",
                "Data Source={0}",
                "Version=3",
                "Foreign Keys=True",
                "FailIfMissing=True",
                "Synchronous=Full",
                "Pooling=False",
                "Max Pool Size=1"),
                databaseFileName);

            // Related entities are not loaded on access, so queries must include them explicitly.
            Configuration.LazyLoadingEnabled = false;
            Configuration.AutoDetectChangesEnabled = true;
        }

        /// <summary>
        /// Returns the delegate's result, or false after logging and showing the error when
        /// anything but OutOfMemoryException is thrown; the context is disposed either way.
        /// </summary>
        public static bool ExecuteDatabaseQueries(Func<MainEntities, bool> queries)
        {
            try
            {
                using (var dataContext = new MainEntities())
                {
                    return queries.Invoke(dataContext);
                }
            }
            catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
            {
                Log.LogExceptionToFile(ex);
                SupportMessages.ShowErrorMessage(null, "Unable to access database: " + ex.Message);
                return false;
            }
        }
    }
}
