/*
 * A string key and string value pair, read through MainEntities.Info.
 */
namespace EFModels.Models
{
    public partial class Info
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
