using System.Threading.Tasks;

namespace LorriNex.Home.ViewModels
{
    /// <summary>
    /// A document list tab's view model: Init fills it from the cache (or the server when the
    /// cache is empty), TriggerUpdate refreshes it from the server.
    /// </summary>
    public interface IDocumentListViewModel
    {
        Task Init();

        Task TriggerUpdate();
    }
}
