namespace GameplayTimeTracker
{
    /// <summary>
    /// One entry of the playtime file exported by Raptr (a JSON array of these objects). The
    /// property names are the JSON field names.
    /// </summary>
    internal class RaptrGameData
    {
        public string Title { get; set; }
        public int Total_playtime_seconds { get; set; }
        public string Last_played_date { get; set; }
    }
}
