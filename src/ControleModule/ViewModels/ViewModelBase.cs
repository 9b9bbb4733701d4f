/*
 * Common base for view models, giving them ReactiveUI's change-notification support.
 */
using ReactiveUI;

namespace ControleModule.ViewModels
{
    public class ViewModelBase : ReactiveObject
    {
        public ViewModelBase()
        {
            
        }
    }
}
