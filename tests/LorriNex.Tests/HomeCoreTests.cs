/*
 * Tests the Home database and the helpers built on it: migrations and one row per table,
 * SavedDataHandler's save, read, overwrite and delete, and DbUtils.TrimDatabase. The constructor
 * migrates the database before each test, so most tests run on rows earlier tests left and keep
 * apart through fresh Guid names, deleting reads or cleared tables rather than an empty database.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LorriNex.Core.Functions;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Core.Functions;
using Microsoft.EntityFrameworkCore;
using Splat;
using Xunit;

namespace LorriNex.Tests
{
    public class HomeCoreTests
    {
        /// <summary>
        /// Serializable types stored through SavedDataHandler; Removed is a type of its own, so its
        /// entries, recorded under its type name, stay apart from Saved ones.
        /// </summary>
        [Serializable]
        public class Saved
        {
            public string Name { get; set; }
        }

        [Serializable]
        public class Removed : Saved
        {
        }

        public HomeCoreTests()
        {
            using var context = new HomeDbContext();
            context.Database.Migrate();
        }

        /// <summary>
        /// Filled rows that differ only in DocIDField and the Outdated flag that TrimDatabase acts
        /// on.
        /// </summary>
        static PendingDocumentEntity Pending(int docId, bool outdated) => new()
        {
            ActionRequiredField = "Sign", ActivityField = "a", DateRequestedField = "d", DocIDField = docId, DocumentNameField = "n",
            PriorityField = "p", RequestedByField = "r", RequestedUserEmailField = "u@x.org", StatusField = "s", UserEmailField = "u@x.org", Outdated = outdated
        };

        static CompletedDocumentEntity Completed(int docId, bool outdated) => new()
        {
            ActivityField = "a", CreatedUserEmailField = "c@x.org", CreatedUserFullNameField = "C", DocIDField = docId, DocumentCreatedDateField = "d",
            DocumentNameField = "n", PriorityField = "p", UserEmailField = "u@x.org", Outdated = outdated
        };

        [Fact]
        public void MigrateAppliesEveryMigrationToANewDatabaseAndEachTableTakesARow()
        {
            using var context = new HomeDbContext();
            // Deleting first makes Migrate build the schema from nothing, so all 4 migrations
            // count as applied and the model must match them.
            context.Database.EnsureDeleted();
            context.Database.Migrate();
            Assert.Equal(4, context.Database.GetAppliedMigrations().Count());
            Assert.False(context.Database.HasPendingModelChanges());

            context.SavedData.Add(new SavedDataEntity { ObjectType = "t", UniqueName = "u", RelativeFilePath = "f", Expiry = DateTime.UtcNow });
            context.UserPendingDocs.Add(Pending(1, false));
            context.UserCompletedDocs.Add(Completed(2, false));
            context.Notifications.Add(new CachedNotificationEntity { NotificationId = "n1", Content = "c", TypeField = "t", DocId = 1, Date = DateTime.UtcNow });
            context.SaveChanges();

            using var reread = new HomeDbContext();
            Assert.Equal(1, reread.SavedData.Count());
            // The stored text "Sign" comes back through ActionRequired as DocumentActions.Sign.
            Assert.Equal(Core.Enums.DocumentActions.Sign, reread.UserPendingDocs.Single().ActionRequired);
            Assert.Equal(1, reread.UserCompletedDocs.Count());
            Assert.Equal("n1", reread.Notifications.Single().NotificationId);
        }

        [Fact]
        public async Task SavedDataReadsBackWithItsPathAndANamedEntryIsOverwrittenInPlace()
        {
            var name = Guid.NewGuid().ToString("N");
            // SaveData returns the entry's relative file path, which GetFilePath and the database
            // row must both show.
            var path = await SavedDataHandler.SaveData(new Saved { Name = name });
            Assert.Contains(await SavedDataHandler.GetData<Saved>(), saved => saved.Name == name);
            Assert.Contains(path, await SavedDataHandler.GetFilePath<Saved>());
            using (var context = new HomeDbContext()) // read back as after a restart
                Assert.Contains(context.SavedData.ToList(), entity => entity.RelativeFilePath == path);

            var named = await SavedDataHandler.SaveData(new Saved { Name = "first" }, name);
            // Saving again under the same unique name returns the same path and replaces the
            // content, so only "second" is read back and only one path is listed.
            Assert.Equal(named, await SavedDataHandler.SaveData(new Saved { Name = "second" }, name));
            Assert.Equal("second", (await SavedDataHandler.GetData<Saved>(uniqueName: name)).Single().Name);
            Assert.Equal(new[] { named }, await SavedDataHandler.GetFilePath<Saved>(name));

            var insecure = Guid.NewGuid().ToString("N");
            // A fresh Guid keeps the insecure entry apart from the named one above.
            Assert.NotNull(await SavedDataHandler.SaveData(new Saved { Name = "plain" }, insecure, insecure: true));
            Assert.Equal("plain", (await SavedDataHandler.GetData<Saved>(uniqueName: insecure, insecure: true)).Single().Name);
        }

        [Fact]
        public async Task GetDataWithDeleteReadsEveryEntryAndRemovesItsRowAndFile()
        {
            var named = Guid.NewGuid().ToString("N");
            await SavedDataHandler.SaveData(new Removed { Name = "a" });
            await SavedDataHandler.SaveData(new Removed { Name = "b" });
            await SavedDataHandler.SaveData(new Removed { Name = "c" }, named);

            // Passing the unique name deletes and returns only that entry, leaving a and b for the
            // unnamed call.
            Assert.Equal("c", (await SavedDataHandler.GetData<Removed>(true, named)).Single().Name);
            // Read order is not asserted, so names are sorted before comparing.
            Assert.Equal(new[] { "a", "b" }, (await SavedDataHandler.GetData<Removed>(true)).Select(removed => removed.Name).OrderBy(name => name));
            // After both deleting reads no Removed entry remains, in memory or in the reread
            // table.
            Assert.Empty(await SavedDataHandler.GetData<Removed>());
            using var reread = new HomeDbContext(); // read back as after a restart
            Assert.DoesNotContain(reread.SavedData.ToList(), entity => entity.ObjectType == nameof(Removed));
        }

        [Fact]
        public async Task TrimDatabaseRemovesOutdatedRowsOnly()
        {
            // Splat's Register calls the factory on each resolve, so each use gets its own
            // HomeDbContext.
            Bootstrapper.Init(resolver => resolver.Register(() => new HomeDbContext()));
            using (var context = new HomeDbContext())
            {
                // Emptying both tables first lets Single below see only the rows added here: 10
                // and 20 outdated, 11 and 21 current.
                context.UserPendingDocs.RemoveRange(context.UserPendingDocs);
                context.UserCompletedDocs.RemoveRange(context.UserCompletedDocs);
                context.UserPendingDocs.AddRange(Pending(10, true), Pending(11, false));
                context.UserCompletedDocs.AddRange(Completed(20, true), Completed(21, false));
                context.SaveChanges();
            }

            await DbUtils.TrimDatabase();

            using var reread = new HomeDbContext();
            Assert.Equal(11, reread.UserPendingDocs.Single().DocIDField);
            Assert.Equal(21, reread.UserCompletedDocs.Single().DocIDField);
        }
    }
}
