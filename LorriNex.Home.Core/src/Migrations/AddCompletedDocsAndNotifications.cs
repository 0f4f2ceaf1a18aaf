/*
 * Schema step that adds an expiry date to saved data and creates the completed-document and
 * notification tables. It works with the snapshot in its Designer partial class. Up creates the
 * tables, and Down removes them again.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace LorriNex.Home.Core.Migrations
{
    public partial class AddCompletedDocsAndNotifications : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing saved data gets the earliest date, so every old entry counts as expired.
            migrationBuilder.AddColumn<DateTime>(
                name: "Expiry",
                table: "SavedData",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Every text column is NOT NULL, matching the required strings that HomeDbContext
            // configures.
            migrationBuilder.CreateTable(
                name: "completedDocs",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ActivityField = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedUserEmailField = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedUserFullNameField = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedUserIDField = table.Column<int>(type: "INTEGER", nullable: false),
                    DocIDField = table.Column<int>(type: "INTEGER", nullable: false),
                    DocumentCreatedDateField = table.Column<string>(type: "TEXT", nullable: false),
                    DocumentNameField = table.Column<string>(type: "TEXT", nullable: false),
                    Outdated = table.Column<bool>(type: "INTEGER", nullable: false),
                    PriorityField = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_completedDocs", x => x.Id);
                });

            // DocId is a long here, while CompletedDocumentEntity.DocIDField is an int.
            migrationBuilder.CreateTable(
                name: "notifications",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    NotificationId = table.Column<string>(type: "TEXT", nullable: false),
                    Content = table.Column<string>(type: "TEXT", nullable: false),
                    TypeField = table.Column<string>(type: "TEXT", nullable: false),
                    DocId = table.Column<long>(type: "INTEGER", nullable: false),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_notifications", x => x.Id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping loses every cached completed document and notification.
            migrationBuilder.DropTable(
                name: "completedDocs");

            migrationBuilder.DropTable(
                name: "notifications");

            // The column is removed last, after both tables, which is the reverse of the order in
            // Up.
            migrationBuilder.DropColumn(
                name: "Expiry",
                table: "SavedData");
        }
    }
}
