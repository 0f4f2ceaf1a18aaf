/*
 * Records the entity model that EF Core compares against when a new migration is generated, so it
 * must match the model after the last applied migration. It maps four entities to the tables
 * notifications, completedDocs, pendingDocs and SavedData, each keyed by a generated long Id.
 * Every column is typed as INTEGER or TEXT, so DateTime values are stored as TEXT and bool values
 * as INTEGER. Editing this by hand changes what the next generated migration will contain, because
 * differences from the live model become that migration's operations.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using LorriNex.Home.Core.Data;

namespace LorriNex.Home.Core.Migrations
{
    [DbContext(typeof(HomeDbContext))]
    partial class HomeDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Entities are named by full type-name strings, and within each block the columns after Id
        /// are listed alphabetically.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version that wrote the snapshot; it is metadata, not a schema
            // element.
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.0");

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.CachedNotificationEntity", b =>
                {
                    // Id uses ValueGeneratedOnAdd, so inserts leave it to the database to assign.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Content")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Date is a DateTime mapped to a TEXT column, so only its string form is
                    // stored.
                    b.Property<DateTime>("Date")
                        .HasColumnType("TEXT");

                    // DocId here is a long, while both document tables use an int DocIDField.
                    b.Property<long>("DocId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NotificationId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("TypeField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Id is the only key; no unique index is declared on NotificationId, so the
                    // schema does not reject duplicates.
                    b.HasKey("Id");

                    b.ToTable("notifications");
                });

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.CompletedDocumentEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ActivityField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CreatedUserEmailField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("CreatedUserFullNameField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("CreatedUserIDField")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DocIDField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DocumentCreatedDateField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DocumentNameField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Outdated")
                        .HasColumnType("INTEGER");

                    // PageCountField is non-null; rows that existed before AddPageCountToCompleted
                    // were given 0.
                    b.Property<int>("PageCountField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PriorityField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // UserEmailField matches the column added by FixUserEmailField, which fills
                    // existing rows with an empty string.
                    b.Property<string>("UserEmailField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("completedDocs");
                });

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.PendingDocumentEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ActionRequiredField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("ActivityField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("DateRequestedField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("DocIDField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DocumentNameField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("HasFieldsField")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Outdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PageCountField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PriorityField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // PriorityRatingField is an int alongside the text PriorityField; they are
                    // separate columns with nothing linking them in the schema.
                    b.Property<int>("PriorityRatingField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RequestedByField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("RequestedUserEmailField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("StatusField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Separate from RequestedUserEmailField above; both are required text columns.
                    b.Property<string>("UserEmailField")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("pendingDocs");
                });

            // SavedDataEntity maps to SavedData, the only table here named in PascalCase.
            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.SavedDataEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Expiry is a non-nullable DateTime, so every row needs a value.
                    b.Property<DateTime>("Expiry")
                        .HasColumnType("TEXT");

                    b.Property<string>("ObjectType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("RelativeFilePath")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // UniqueName has no unique index or key here; only Id constrains rows.
                    b.Property<string>("UniqueName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("SavedData");
                });
#pragma warning restore 612, 618
        }
    }
}
