using Microsoft.EntityFrameworkCore;

namespace DatabaseService
{
    /// <summary>
    /// The kiosk's database: the SQLite file Kiosk.db in the working directory, with one table,
    /// Settings.
    /// </summary>
    public class EfDbContext : DbContext
    {
        public EfDbContext()
        {
            // The schema comes from the model, with no migrations: a new machine gets the file
            // and its table on first use.
            Database.EnsureCreated();
        }

        public DbSet<Setting> Settings { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite("Data Source=Kiosk.db");
        }
    }
}
