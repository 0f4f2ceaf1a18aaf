/*
 * Empty common base that makes each view model a ReactiveUI ReactiveObject.
 */
using ReactiveUI;

namespace LorriNex.XMLSigner.ViewModels
{
    public class ViewModelBase : ReactiveObject
    {
    }
}
