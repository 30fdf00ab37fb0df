/*
 * Entity holding a single executable file name, which must therefore be its key.
 */
namespace EFModels.Models
{
    public partial class ForcedApplications
    {
        public string ExecutableFileName { get; set; }
    }
}
