/*
 * A platform supported by an emulator, sitting between Emulators and their file-name patterns in a
 * one-to-many chain.
 */
namespace EFModels.Models
{
    using System.Collections.Generic;
    
    public partial class EmulatorPlatforms
    {
        /// <summary>
        /// Starts the pattern collection empty, so adding to it never hits null.
        /// </summary>
        public EmulatorPlatforms()
        {
            this.EmulatorPlatformFileNamePatterns = new HashSet<EmulatorPlatformFileNamePatterns>();
        }
    
        public long Id { get; set; }
        public long EmulatorId { get; set; }
        public string PlatformName { get; set; }
    
        public virtual ICollection<EmulatorPlatformFileNamePatterns> EmulatorPlatformFileNamePatterns { get; set; }
        public virtual Emulators Emulators { get; set; }
    }
}
