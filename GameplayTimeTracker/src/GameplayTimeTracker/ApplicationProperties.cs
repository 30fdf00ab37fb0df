/*
 * Plain data holder for an application's descriptive details (company, product name, description,
 * version, icon file), a finished flag and a free comment; text properties start null and Finished
 * starts false.
 */
namespace GameplayTimeTracker
{
    public class ApplicationProperties
    {
        public ApplicationProperties()
        {
            CompanyName = null;
            ProductName = null;
            ProductDescription = null;
            ProductIconFileName = null;
            Finished = false;
            Comment = null;
        }

        public string CompanyName { get; set; }
        public string ProductName { get; set; }
        public string ProductDescription { get; set; }
        public string ProductVersion { get; set; }
        public string ProductIconFileName { get; set; }
        public bool Finished { get; set; }
        public string Comment { get; set; }
    }
}
