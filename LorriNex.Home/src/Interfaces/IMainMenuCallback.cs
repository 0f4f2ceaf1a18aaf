using System.Collections.Generic;
using System.Threading.Tasks;
using LorriNex.Core.APIModels;
using LorriNex.Home.Models;

namespace LorriNex.Home.Interfaces
{
    /// <summary>
    /// What the view models and tabs ask of the main window.
    /// </summary>
    public interface IMainMenuCallback
    {
        void LoadComplete();

        void Close();

        void AuditLoaded(int docId, List<ActivityField> auditData);

        Task<MessageBoxResult> ShowGenericDialog(string text, string title, MessageBoxButtons buttons);
    }
}
