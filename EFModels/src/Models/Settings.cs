/*
 * Holds one setting as a string key and string value pair.
 */
namespace EFModels.Models
{
    public partial class Settings
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
