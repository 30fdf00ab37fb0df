/*
 * Top of the emulator chain: an emulator with its product name, executable name and platforms.
 */
namespace EFModels.Models
{
    using System.Collections.Generic;
    
    public partial class Emulators
    {
        /// <summary>
        /// Starts as an empty set, so a new emulator can take platforms at once.
        /// </summary>
        public Emulators()
        {
            this.EmulatorPlatforms = new HashSet<EmulatorPlatforms>();
        }
    
        public long Id { get; set; }
        public string ProductName { get; set; }
        public string ExecutableFileName { get; set; }
    
        public virtual ICollection<EmulatorPlatforms> EmulatorPlatforms { get; set; }
    }
}
