using System.IO;
using System.Linq;
using LorriNex.Core.Models;
using LorriNex.Home.Core.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace LorriNex.Home.Core.Data
{
    /// <summary>
    /// Home's local cache, a SQLite file in the data folder; Migrate() brings it up to date.
    /// </summary>
    public class HomeDbContext : DbContext
    {
        public DbSet<SavedDataEntity> SavedData { get; set; }

        public DbSet<PendingDocumentEntity> UserPendingDocs { get; set; }

        public DbSet<CompletedDocumentEntity> UserCompletedDocs { get; set; }

        public DbSet<CachedNotificationEntity> Notifications { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            Directory.CreateDirectory(CommonVars.DataDir);
            optionsBuilder.UseSqlite($"Data Source={CommonVars.DataDir}home.db");
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<SavedDataEntity>().ToTable("SavedData");
            modelBuilder.Entity<PendingDocumentEntity>().ToTable("pendingDocs");
            modelBuilder.Entity<CompletedDocumentEntity>().ToTable("completedDocs");
            modelBuilder.Entity<CachedNotificationEntity>().ToTable("notifications");

            // Every text column of the model is required, as the migrations' models have it.
            foreach (var property in modelBuilder.Model.GetEntityTypes().SelectMany(type => type.GetProperties())
                         .Where(property => property.ClrType == typeof(string)))
                property.IsNullable = false;
        }
    }
}
