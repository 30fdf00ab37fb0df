/*
 * Holds one application's executable, id and tile image file, in the same shape for both manifest
 * versions.
 */
namespace Serializers
{
    public class AppxApplication
    {
        public string Executable { get; set; }
        public string Id { get; set; }
        public string ImageFileName { get; set; }
    }
}
