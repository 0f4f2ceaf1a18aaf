/*
 * Adds a required UserEmailField text column to both pendingDocs and completedDocs, and Down
 * removes it from both tables in the same order.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LorriNex.Home.Core.Migrations
{
    public partial class FixUserEmailField : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows receive an empty string, which satisfies the non-null constraint but
            // carries no actual address.
            migrationBuilder.AddColumn<string>(
                name: "UserEmailField",
                table: "pendingDocs",
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<string>(
                name: "UserEmailField",
                table: "completedDocs",
                nullable: false,
                defaultValue: "");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "UserEmailField",
                table: "pendingDocs");

            migrationBuilder.DropColumn(
                name: "UserEmailField",
                table: "completedDocs");
        }
    }
}
