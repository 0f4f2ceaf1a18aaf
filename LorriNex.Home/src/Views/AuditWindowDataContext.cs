/*
 * Holds the audit window's bound values, and each setter raises PropertyChanged only when the new
 * value differs. For Activities that means replacing the list, since adding items to it raises
 * nothing.
 */
using System.Collections.Generic;
using LorriNex.Core.APIModels;
using ReactiveUI;

namespace LorriNex.Home.Views
{
    public class AuditWindowDataContext : ReactiveObject
    {
        private List<ActivityField> _activities;
        private string _displayName;

        public List<ActivityField> Activities
        {
            get => _activities;
            set => this.RaiseAndSetIfChanged(ref _activities, value);
        }
        
        public string DisplayName
        {
            get => _displayName;
            set => this.RaiseAndSetIfChanged(ref _displayName, value);
        }
    }
}
