/*
 * Keeps the list of configured emulators and works out which emulator a process is and which file
 * it has open. Load appends one Emulator per database row, loads each one's platforms and
 * patterns, and stops with false at the first failure. DetectEmulator first finds the emulator
 * whose executable name matches ignoring case, then walks the process's opened files and checks
 * each file name against that emulator's platform patterns. RemoveEmulator deletes the database
 * row before it takes the emulator out of the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Support;

namespace GameplayTimeTracker
{
    public class Emulators
    {
        //Defs
        private readonly BindingList<Emulator> items;
        //Constructors
        public Emulators()
        {
            items = new BindingList<Emulator>();
        }
        //Properties
        public BindingList<Emulator> Items { get { return items; } }
        //Methods
        public bool Load()
        {
            return MainEntities.ExecuteDatabaseQueries((context =>
                {
                    // Each row becomes a new Emulator with its Id set, which LoadPlatforms needs
                    // to find that emulator's platforms.
                    foreach (
                        Emulator emulator in
                            context.Emulators.Select(em => new Emulator {Id = em.Id, ProductName = em.ProductName, ExecutableFileName = em.ExecutableFileName}))
                    {
                        if (!emulator.LoadPlatforms())
                            return false;
                        items.Add(emulator);
                    }
                    return true;
                }
            ));
        }
        public void AddEmulator(Emulator emulator)
        {
            items.Add(emulator);
        }
        public void RemoveEmulator(Emulator emulator)
        {
            // The list entry is removed only when the database call reports true; a missing row
            // still saves and still counts as removed.
            if (MainEntities.ExecuteDatabaseQueries((context =>
                {
                    EFModels.Models.Emulators model = context.Emulators.FirstOrDefault(em => em.Id == emulator.Id);
                    if (model != null)
                        context.Emulators.Remove(model);
                    context.SaveChanges();
                    return true;
                }
            )))
                items.Remove(emulator);
        }
        public void ClearEmulators()
        {
            items.Clear();
        }
        /// <summary>
        /// Returns true as soon as the executable name matches, even when no opened file matches a
        /// pattern; in that case all three out values stay null.
        /// </summary>
        public bool DetectEmulator(uint processId, string executableFileName, out string emulatorName, out string emulatorPlatformName, out string emulatedFileName)
        {
            emulatorName = null;
            emulatorPlatformName = null;
            emulatedFileName = null;
            Emulator emulator = GetEmulatorByExecutableFileName(executableFileName);
            if (emulator == null)
                return false;
            try
            {
                // The using block disposes the enumerator even when the loop breaks early or
                // throws.
                using (IEnumerator<System.IO.FileSystemInfo> openedFiles = OpenedFilesDetector.GetOpenFilesEnumerator(processId))
                {
                    while (openedFiles.MoveNext())
                    {
                        VerboseLog.LogEventToFile("Opened file: " + openedFiles.Current.FullName);
                        string platformName;
                        // Matching uses the bare file name, while the reported emulated file is
                        // the full path.
                        if (emulator.DetectFileNamePattern(openedFiles.Current.Name, out platformName))
                        {
                            //Emulator detected! Now get emulator and game information
                            VerboseLog.LogEventToFile("Detected emulator: " + emulator.ProductName);
                            VerboseLog.LogEventToFile("Detected platform: " + platformName);
                            VerboseLog.LogEventToFile("Emulated file: " + openedFiles.Current.FullName);
                            emulatorName = emulator.ProductName;
                            emulatorPlatformName = platformName;
                            emulatedFileName = openedFiles.Current.FullName;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and the method still returns true with
                // the out values as they stood.
                Log.LogExceptionToFile(e);
            }
            return true;
        }
        private Emulator GetEmulatorByExecutableFileName(string executableFileName)
        {
            foreach (Emulator emulator in items)
            {
                // Ordinal and case-insensitive, so "Emu.exe" matches "EMU.EXE"; two null names
                // also count as equal, and the first matching emulator is returned.
                if (StringComparer.OrdinalIgnoreCase.Equals(emulator.ExecutableFileName, executableFileName))
                    return emulator;
            }
            return null;
        }
    }
}
