/*
 * Entity with only an executable file name, which therefore serves as its key.
 */
namespace EFModels.Models
{
    public partial class BlockedApplications
    {
        public string ExecutableFileName { get; set; }
    }
}
