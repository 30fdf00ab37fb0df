/*
 * Pairs a column parameter with a display name; ToString returns the name, so list controls show
 * it.
 */
namespace GameplayTimeTracker
{
    internal class GridColumnItem
    {
        public ListViewColumnParameter Parameter { get; set; }
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
