using System.Linq;
using System.Threading.Tasks;
using LorriNex.Core.Functions;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;

namespace LorriNex.Home.Core.Functions
{
    public class DbUtils
    {
        /// <summary>
        /// Trim the database will remove completed and un-completed document information
        /// that is marked as outdated
        /// </summary>
        public static async Task TrimDatabase()
        {
            HomeDbContext context = Bootstrapper.Resolve<HomeDbContext>();

            // ToList runs the query now, loading every outdated row; with none, RemoveRange gets
            // an empty list and deletes nothing.
            var outdatedPendingDocuments = context.UserPendingDocs.Where(entity => entity.Outdated).ToList();
            context.UserPendingDocs.RemoveRange(outdatedPendingDocuments);

            var outdatedCompletedDocuments = context.UserCompletedDocs.Where(entity => entity.Outdated).ToList();
            context.UserCompletedDocs.RemoveRange(outdatedCompletedDocuments);

            // Both removals are only tracked until this call, so pending and completed deletions
            // are written in one save; if it throws, neither set is deleted.
            await context.SaveChangesAsync(); // save
        } 
    }
}
