/*
 * Represents one emulator platform and the file name patterns that identify its files.
 * LoadFileNamePatterns appends the rows whose EmulatorPlatformId equals Id to the existing list,
 * so Id must be set beforehand. DetectFileNamePattern reports whether any pattern matches a file
 * name, and CopyFieldsTo deep-copies the name and patterns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Support;

namespace GameplayTimeTracker
{
    public class EmulatorPlatform : Notifier
    {
        //Defs
        private readonly BindingList<EmulatorPlatformFileNamePattern> fileNamePatterns;
        private string platformName;
        //Constructors
        public EmulatorPlatform()
        {
            fileNamePatterns = new BindingList<EmulatorPlatformFileNamePattern>();
        }
        //Properties
        public BindingList<EmulatorPlatformFileNamePattern> FileNamePatterns { get { return fileNamePatterns; } }
        public long Id { get; set; }
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes.
        /// </summary>
        public string PlatformName { get { return platformName; } set { if (value != platformName) { platformName = value; NotifyPropertyChanged(SupportClasses.GetPropertyName((EmulatorPlatform c) => c.PlatformName)); } } }
        //Methods
        public bool LoadFileNamePatterns()
        {
            // Returns whatever ExecuteDatabaseQueries reports for the lambda; each row becomes a
            // new pattern object carrying the row's Id and text.
            return MainEntities.ExecuteDatabaseQueries((context =>
                {
                    IQueryable<EFModels.Models.EmulatorPlatformFileNamePatterns> emulatorPlatformsFileNamePatterns =
                        context.EmulatorPlatformFileNamePatterns.Where(epf => epf.EmulatorPlatformId == Id);
                    foreach (EmulatorPlatformFileNamePattern emulatorPlatformFileNamePattern in
                        emulatorPlatformsFileNamePatterns.Select(epf => new EmulatorPlatformFileNamePattern
                            {
                                Id = epf.Id,
                                Pattern = epf.FileNamePattern
                            }))
                        fileNamePatterns.Add(emulatorPlatformFileNamePattern);
                    return true;
                }
            ));
        }
        public void AddFileNamePattern(EmulatorPlatformFileNamePattern fileNamePattern)
        {
            fileNamePatterns.Add(fileNamePattern);
        }
        public void RemoveFileNamePattern(EmulatorPlatformFileNamePattern fileNamePattern)
        {
            fileNamePatterns.Remove(fileNamePattern);
        }
        public void ClearFileNamePatterns()
        {
            fileNamePatterns.Clear();
        }
        public bool DetectFileNamePattern(string fileName)
        {
            // Stops at the first pattern that matches; an empty pattern list gives false.
            foreach (EmulatorPlatformFileNamePattern emulatorPlatformFileNamePattern in fileNamePatterns)
            {
                if (StringPatterns.MatchStringWithPattern(fileName, emulatorPlatformFileNamePattern.Pattern))
                    return true;
            }
            return false;
        }
        public override string ToString()
        {
            return PlatformName;
        }
        /// <summary>
        /// Id is not copied, and the target's pattern list is cleared and refilled with new objects
        /// rather than shared ones.
        /// </summary>
        public void CopyFieldsTo(EmulatorPlatform platform)
        {
            platform.PlatformName = PlatformName;
            platform.fileNamePatterns.Clear();
            foreach (EmulatorPlatformFileNamePattern emulatorPlatformFileNamePattern in fileNamePatterns)
            {
                var newEmulatorPlatformFileNamePattern = new EmulatorPlatformFileNamePattern();
                emulatorPlatformFileNamePattern.CopyFieldsTo(newEmulatorPlatformFileNamePattern);
                platform.fileNamePatterns.Add(newEmulatorPlatformFileNamePattern);
            }
        }
    }
}
