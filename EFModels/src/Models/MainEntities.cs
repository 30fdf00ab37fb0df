/*
 * Entity Framework context exposing one DbSet per table, with its connection string taken from the
 * configuration entry named MainEntities.
 */
namespace EFModels.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class MainEntities : DbContext
    {
        public MainEntities()
            : base("name=MainEntities")
        {
            // With lazy loading off, navigation properties are loaded only through Include or
            // explicit loading.
            this.Configuration.LazyLoadingEnabled = false;
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from a designer mapping; this throws if Entity Framework ever tries
            // to build the model by Code First conventions instead.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<Applications> Applications { get; set; }
        public virtual DbSet<EmulatorPlatformFileNamePatterns> EmulatorPlatformFileNamePatterns { get; set; }
        public virtual DbSet<EmulatorPlatforms> EmulatorPlatforms { get; set; }
        public virtual DbSet<Emulators> Emulators { get; set; }
        public virtual DbSet<Groups> Groups { get; set; }
        public virtual DbSet<Info> Info { get; set; }
        public virtual DbSet<Settings> Settings { get; set; }
        public virtual DbSet<Statistics> Statistics { get; set; }
        public virtual DbSet<BlockedApplications> BlockedApplications { get; set; }
        public virtual DbSet<ForcedApplications> ForcedApplications { get; set; }
    }
}
