/*
 * A WinApiApplication whose Run does nothing and returns false.
 */
namespace GameplayTimeTracker
{
    public class EmulatedApplication : WinApiApplication
    {
        public override bool Run()
        {
            return false;
        }
    }
}
