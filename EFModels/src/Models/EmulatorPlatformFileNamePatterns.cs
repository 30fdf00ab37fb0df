/*
 * One file-name pattern tied to an emulator platform through EmulatorPlatformId and the
 * EmulatorPlatforms navigation.
 */
namespace EFModels.Models
{
    public partial class EmulatorPlatformFileNamePatterns
    {
        public long Id { get; set; }
        public long EmulatorPlatformId { get; set; }
        public string FileNamePattern { get; set; }
    
        public virtual EmulatorPlatforms EmulatorPlatforms { get; set; }
    }
}
