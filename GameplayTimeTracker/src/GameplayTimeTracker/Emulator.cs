/*
 * Holds one emulator's settings and its list of platforms, each owning file name patterns, and
 * moves that tree between memory and the database. LoadPlatforms reads the rows whose EmulatorId
 * equals Id, so Id must be set first. Save writes the emulator row, then replaces all of its
 * platform rows and inserts pattern rows, copying each newly generated database Id back onto the
 * in-memory object. DetectFileNamePattern asks the platforms in list order, and CopyFieldsTo
 * builds a deep copy of names and patterns that leaves Ids behind.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using EFModels.Models;

namespace GameplayTimeTracker
{
    public class Emulator : Support.Notifier
    {
        //Defs
        private readonly BindingList<EmulatorPlatform> platforms;
        private string productName;
        //Constructors
        public Emulator()
        {
            platforms = new BindingList<EmulatorPlatform>();
        }
        //Properties
        public BindingList<EmulatorPlatform> Platforms { get { return platforms; } }
        public long Id { get; set; }
        /// <summary>
        /// Assigns and raises PropertyChanged only when the new string differs, so setting the same
        /// name twice notifies once.
        /// </summary>
        public string ProductName { get { return productName; } set { if (value != productName) { productName = value; NotifyPropertyChanged(Support.SupportClasses.GetPropertyName((Emulator c) => c.ProductName)); } } }
        public string ExecutableFileName { get; set; }
        //Methods
        public bool LoadPlatforms()
        {
            // Returns whatever ExecuteDatabaseQueries reports for the lambda; platforms are
            // appended to the current list.
            return MainEntities.ExecuteDatabaseQueries((context =>
                {
                    IQueryable<EmulatorPlatforms> emulatorsPlatforms = context.EmulatorPlatforms.Where(ep => ep.EmulatorId == Id);
                    foreach (EmulatorPlatform emulatorPlatform in
                        emulatorsPlatforms.Select(
                            ep => new EmulatorPlatform {Id = ep.Id, PlatformName = ep.PlatformName}))
                    {
                        // Each platform's patterns are loaded before it is added; on the first
                        // failure the method returns false, and platforms added earlier stay in
                        // the list.
                        if (!emulatorPlatform.LoadFileNamePatterns())
                            return false;
                        platforms.Add(emulatorPlatform);
                    }
                    return true;
                }
            ));
        }
        public bool Save()
        {
            return MainEntities.ExecuteDatabaseQueries((context =>
                {
                    // An Id of 0 or one with no matching row falls through to inserting a new row.
                    EFModels.Models.Emulators emulatorData = context.Emulators.FirstOrDefault(em => em.Id == Id);
                    if (emulatorData == null)
                    {
                        emulatorData = new EFModels.Models.Emulators();
                        context.Emulators.Add(emulatorData);
                    }
                    emulatorData.ProductName = ProductName;
                    emulatorData.ExecutableFileName = ExecutableFileName;
                    // Saving before reading emulatorData.Id makes sure a newly inserted row
                    // already has its generated key.
                    context.SaveChanges();
                    Id = emulatorData.Id;
                    // Delete-then-insert: every platform row is recreated, so each platform gets a
                    // new Id on every Save.
                    context.EmulatorPlatforms.RemoveRange(context.EmulatorPlatforms.Where(ep => ep.EmulatorId == Id));
                    context.SaveChanges();
                    foreach (EmulatorPlatform platform in Platforms)
                    {
                        var platformData = new EmulatorPlatforms();
                        platformData.EmulatorId = Id;
                        platformData.PlatformName = platform.PlatformName;
                        context.EmulatorPlatforms.Add(platformData);
                        // Saved per platform so platformData.Id exists before the pattern rows
                        // below refer to it.
                        context.SaveChanges();
                        platform.Id = platformData.Id;
                        foreach (EmulatorPlatformFileNamePattern fileNamePattern in platform.FileNamePatterns)
                        {
                            var fileNamePatternData = new EmulatorPlatformFileNamePatterns();
                            fileNamePatternData.EmulatorPlatformId = platform.Id;
                            fileNamePatternData.FileNamePattern = fileNamePattern.Pattern;
                            context.EmulatorPlatformFileNamePatterns.Add(fileNamePatternData);
                            // Saved per pattern so each in-memory pattern receives its new row Id.
                            context.SaveChanges();
                            fileNamePattern.Id = fileNamePatternData.Id;
                        }
                    }
                    return true;
                }
            ));
        }
        public void AddPlatform(EmulatorPlatform platform)
        {
            platforms.Add(platform);
        }
        public void RemovePlatform(EmulatorPlatform platform)
        {
            platforms.Remove(platform);
        }
        public void ClearPlatforms()
        {
            platforms.Clear();
        }
        /// <summary>
        /// The first platform in list order with any matching pattern wins; platformName stays null
        /// when the result is false.
        /// </summary>
        public bool DetectFileNamePattern(string fileName, out string platformName)
        {
            platformName = null;
            foreach (EmulatorPlatform platform in platforms)
            {
                if (platform.DetectFileNamePattern(fileName))
                {
                    platformName = platform.PlatformName;
                    return true;
                }
            }
            return false;
        }
        public override string ToString()
        {
            return ProductName;
        }
        /// <summary>
        /// Id is not copied; the target's platforms are replaced by fresh copies, so later edits to
        /// either emulator don't reach the other's platform objects.
        /// </summary>
        public void CopyFieldsTo(Emulator emulator)
        {
            emulator.ProductName = ProductName;
            emulator.ExecutableFileName = ExecutableFileName;
            emulator.platforms.Clear();
            foreach (EmulatorPlatform platform in platforms)
            {
                var newPlatform = new EmulatorPlatform();
                platform.CopyFieldsTo(newPlatform);
                emulator.platforms.Add(newPlatform);
            }
        }
    }
}
