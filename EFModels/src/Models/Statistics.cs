/*
 * A dated statistics row with run count, full and interactive runtime, and input counters, none
 * tied to a particular application by any key here.
 */
namespace EFModels.Models
{
    using System;
    
    public partial class Statistics
    {
        public System.DateTime Date { get; set; }
        public long RunCount { get; set; }
        public long FullRuntime { get; set; }
        public long InteractiveRuntime { get; set; }
        public long MouseButtonClickCount { get; set; }
        public long MouseMovementDistance { get; set; }
        public long MouseWheelRotation { get; set; }
        public long KeyboardKeyPressCount { get; set; }
        public long GameControllerButtonPressCount { get; set; }
    }
}
