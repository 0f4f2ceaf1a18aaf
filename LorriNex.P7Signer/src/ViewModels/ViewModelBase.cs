/*
 * Shared base class for view models, which take ReactiveUI's property-change notification from
 * ReactiveObject.
 */
using ReactiveUI;

namespace LorriNex.P7Signer.ViewModels
{
    public class ViewModelBase : ReactiveObject
    {
        public ViewModelBase()
        {

        }
    }
}
