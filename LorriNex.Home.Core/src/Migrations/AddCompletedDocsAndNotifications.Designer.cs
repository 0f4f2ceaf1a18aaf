using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LorriNex.Home.Core.Data;

namespace LorriNex.Home.Core.Migrations
{
    [DbContext(typeof(HomeDbContext))]
    [Migration("20200428121530_AddCompletedDocsAndNotifications")]
    partial class AddCompletedDocsAndNotifications
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.3");

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.CachedNotificationEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Content")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("Date")
                        .HasColumnType("TEXT");

                    b.Property<long>("DocId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("NotificationId")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("TypeField")
                        .IsRequired()
                        .HasColumnType("TEXT");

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

                    b.Property<string>("PriorityField")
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

                    b.HasKey("Id");

                    b.ToTable("pendingDocs");
                });

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.SavedDataEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Expiry")
                        .HasColumnType("TEXT");

                    b.Property<string>("ObjectType")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("RelativeFilePath")
                        .IsRequired()
                        .HasColumnType("TEXT");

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
