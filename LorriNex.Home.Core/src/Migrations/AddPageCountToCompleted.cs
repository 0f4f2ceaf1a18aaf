/*
 * Adds a non-null integer PageCountField column to completedDocs, filling existing rows with 0,
 * and Down drops it again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace LorriNex.Home.Core.Migrations
{
    public partial class AddPageCountToCompleted : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default is needed because existing rows must get a value for a non-null column.
            migrationBuilder.AddColumn<int>(
                name: "PageCountField",
                table: "completedDocs",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "PageCountField",
                table: "completedDocs");
        }
    }
}
