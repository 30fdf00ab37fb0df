/*
 * Settable description of a raw input device: its type, path and name.
 */
namespace RawInput
{
    public class RawInputDeviceInfo
    {
        public RawInputDeviceType Type { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
    }
}
