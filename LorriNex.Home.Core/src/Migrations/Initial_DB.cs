/*
 * Builds the first SQLite schema for HomeDbContext: Up creates the pendingDocs and SavedData
 * tables, each keyed by an autoincrementing 64-bit Id, and Down drops both. BuildTargetModel
 * records the entity model as it stood when this migration was made, and EF Core compares it with
 * the current model to work out what the next migration must change. Every text column is
 * nullable, while int and bool columns are not null, with bools stored as SQLite INTEGER 0 or 1.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LorriNex.Home.Core.Data;

namespace LorriNex.Home.Core.Migrations
{
    /// <summary>
    /// Binds the migration to HomeDbContext so the tools apply it only to that context; the id
    /// string orders it against later migrations and is the value recorded in the migrations
    /// history table once it has run.
    /// </summary>
    [DbContext(typeof(HomeDbContext))]
    [Migration("20200327101705_Initial_DB")]
    public class Initial_DB : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The Sqlite:Autoincrement annotation makes the Id column AUTOINCREMENT, so SQLite
            // does not hand out the id of a deleted row again.
            migrationBuilder.CreateTable(
                name: "pendingDocs",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Outdated = table.Column<bool>(type: "INTEGER", nullable: false),
                    ActionRequiredField = table.Column<string>(type: "TEXT", nullable: true),
                    ActivityField = table.Column<string>(type: "TEXT", nullable: true),
                    DateRequestedField = table.Column<string>(type: "TEXT", nullable: true),
                    DocIDField = table.Column<int>(type: "INTEGER", nullable: false),
                    DocumentNameField = table.Column<string>(type: "TEXT", nullable: true),
                    HasFieldsField = table.Column<bool>(type: "INTEGER", nullable: false),
                    PageCountField = table.Column<int>(type: "INTEGER", nullable: false),
                    PriorityField = table.Column<string>(type: "TEXT", nullable: true),
                    PriorityRatingField = table.Column<int>(type: "INTEGER", nullable: false),
                    RequestedByField = table.Column<string>(type: "TEXT", nullable: true),
                    RequestedUserEmailField = table.Column<string>(type: "TEXT", nullable: true),
                    StatusField = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key gets the explicit name PK_pendingDocs, which a later migration must
                    // use to drop or rename it.
                    table.PrimaryKey("PK_pendingDocs", x => x.Id);
                });

            // No unique index is put on UniqueName, so the database itself accepts several
            // SavedData rows with the same name.
            migrationBuilder.CreateTable(
                name: "SavedData",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ObjectType = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    RelativeFilePath = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SavedData", x => x.Id);
                });
        }

        /// <summary>
        /// Neither table references the other, so the two drops can run in either order.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "pendingDocs");

            migrationBuilder.DropTable(
                name: "SavedData");
        }

        /// <summary>
        /// Entities are named by full type-name strings rather than by typeof, so this snapshot
        /// still compiles if the entity classes later move or change.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder
                .HasAnnotation("ProductVersion", "3.1.3");

            // Properties follow Id alphabetically here, unlike the column order in Up; the order
            // in the snapshot has no effect on the database.
            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.PendingDocumentEntity", b =>
                {
                    // ValueGeneratedOnAdd makes EF leave Id out of inserts and read back the value
                    // SQLite assigns.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // None of the string properties is marked required, matching the nullable TEXT
                    // columns that Up creates.
                    b.Property<string>("ActionRequiredField")
                        .HasColumnType("TEXT");

                    b.Property<string>("ActivityField")
                        .HasColumnType("TEXT");

                    b.Property<string>("DateRequestedField")
                        .HasColumnType("TEXT");

                    b.Property<int>("DocIDField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DocumentNameField")
                        .HasColumnType("TEXT");

                    b.Property<bool>("HasFieldsField")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Outdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PageCountField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PriorityField")
                        .HasColumnType("TEXT");

                    b.Property<int>("PriorityRatingField")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RequestedByField")
                        .HasColumnType("TEXT");

                    b.Property<string>("RequestedUserEmailField")
                        .HasColumnType("TEXT");

                    b.Property<string>("StatusField")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Maps to the table name pendingDocs instead of a name taken from the class.
                    b.ToTable("pendingDocs");
                });

            modelBuilder.Entity("LorriNex.Home.Core.Data.Entities.SavedDataEntity", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("ObjectType")
                        .HasColumnType("TEXT");

                    b.Property<string>("RelativeFilePath")
                        .HasColumnType("TEXT");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Maps to the table name SavedData, the same name Up and Down use.
                    b.ToTable("SavedData");
                });
#pragma warning restore 612, 618
        }
    }
}
