/*
 * Keeps the list of blocked applications in step with the database table of the same name. Load
 * appends every stored name to the inherited ProtectedItems list. Each add or remove first changes
 * the table inside MainEntities.ExecuteDatabaseQueries, then calls the base method to update the
 * in-memory list only when that call returns true. Desktop executable names and UWP package family
 * names go in the same ExecutableFileName column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameplayTimeTracker
{
    public class BlockedApplications : SelectedApplications
    {
        #region Main public methods

        public bool Load()
        {
            // Preload applications from database.
            return MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Names are appended as stored, lowercase when written by the add methods here;
                // nothing clears ProtectedItems first.
                this.ProtectedItems.AddRange(context.BlockedApplications.Select(ba => ba.ExecutableFileName));
                return true;
            });
        }

        public override void AddWinApiApplication(string applicationExeName)
        {
            // Add application to database.
            if (MainEntities.ExecuteDatabaseQueries(context =>
                    {
                        // Lookup ignores case, so adding an existing name in another case finds
                        // the same row and inserts nothing.
                        EFModels.Models.BlockedApplications model = context.BlockedApplications.FirstOrDefault(ba => ba.ExecutableFileName.Equals(applicationExeName, StringComparison.OrdinalIgnoreCase));
                        if (model == null)
                        {
                            model = new EFModels.Models.BlockedApplications();
                            // Stored lowercase, e.g. "Game.EXE" is saved as "game.exe".
                            model.ExecutableFileName = applicationExeName.ToLower();
                            context.BlockedApplications.Add(model);
                            context.SaveChanges();
                        }
                        return true;
                    }))
            {
                // Reached only when the database call returns true; the base add runs even when
                // the row already existed.
                base.AddWinApiApplication(applicationExeName);
            }
        }

        public override void AddUwpApplication(string packageFamilyName)
        {
            // Add application to database.
            if (MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Same lookup and lowercase insert as for desktop applications, keyed on the
                // package family name.
                EFModels.Models.BlockedApplications model = context.BlockedApplications.FirstOrDefault(ba => ba.ExecutableFileName.Equals(packageFamilyName, StringComparison.OrdinalIgnoreCase));
                if (model == null)
                {
                    model = new EFModels.Models.BlockedApplications();
                    model.ExecutableFileName = packageFamilyName.ToLower();
                    context.BlockedApplications.Add(model);
                    context.SaveChanges();
                }
                return true;
            }))
            {
                base.AddUwpApplication(packageFamilyName);
            }
        }

        public override void RemoveWinApiApplication(string applicationExeName)
        {
            // Remove application from database.
            if (MainEntities.ExecuteDatabaseQueries(context =>
            {
                EFModels.Models.BlockedApplications model = context.BlockedApplications.FirstOrDefault(ba => ba.ExecutableFileName.Equals(applicationExeName, StringComparison.OrdinalIgnoreCase));
                // A missing row is not an error: the lambda still returns true and the base
                // removal runs.
                if (model != null)
                {
                    context.BlockedApplications.Remove(model);
                    context.SaveChanges();
                }
                return true;
            }))
            {
                base.RemoveWinApiApplication(applicationExeName);
            }
        }

        public override void RemoveUwpApplication(string packageFamilyName)
        {
            // Remove application from database.
            if (MainEntities.ExecuteDatabaseQueries(context =>
            {
                // Removes the matching row by package family name, ignoring case; the base removal
                // follows on success.
                EFModels.Models.BlockedApplications model = context.BlockedApplications.FirstOrDefault(ba => ba.ExecutableFileName.Equals(packageFamilyName, StringComparison.OrdinalIgnoreCase));
                if (model != null)
                {
                    context.BlockedApplications.Remove(model);
                    context.SaveChanges();
                }
                return true;
            }))
            {
                base.RemoveUwpApplication(packageFamilyName);
            }
        }

        #endregion
    }
}
