/*
 * Backs the pending-documents list: it holds the documents, the select-all state and translated
 * labels, plus the loading and signing flags that choose what the view shows. Init reads the
 * default source and falls back to the online source only when that list is empty. TriggerUpdate
 * always refetches online. SearchUserDocuments refetches and filters. While SigningBusy is set,
 * the populated flag stays true and the loading text switches to the signing message, whatever the
 * list holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorriNex.Core.Functions;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions;
using LorriNex.Home.Functions.Documents;
using LorriNex.Home.Models;
using LorriNex.Home.Views.Components;
using LorriNex.Translations;

namespace LorriNex.Home.ViewModels.Components
{
    public class PendingViewModel : BaseTranslatedViewModel, IDocumentListViewModel, INotifyPropertyChanged
    {
        private List<PendingDocumentEntity> _pendingDocuments;
        private bool _selectAll = false;
        private bool _loaded = false;
        /// <summary>
        /// Raised alongside the loading properties, because UserPendingDocsPopulated and
        /// LoadingMessageTranslated both read it.
        /// </summary>
        private bool _signingBusy = false;
        public List<PendingDocumentEntity> UserPendingDocs
        {
            get => _pendingDocuments;
            set
            {
                _pendingDocuments = value;
                OnPropertyChanged(nameof(UserPendingDocs));
                OnPropertyChanged(nameof(UserPendingDocsPopulated));
                OnPropertyChanged(nameof(AllowDocButtons));
            }
        }

        public bool Loaded
        {
            // True only when loading has finished and there are no documents to show; a finished
            // load with five documents reads false.
            get => _loaded && !(UserPendingDocs is {Count: > 0});
            set
            {
                _loaded = value;
                OnPropertyChanged(nameof(UserPendingDocsPopulated));
                OnPropertyChanged(nameof(Loaded));
                OnPropertyChanged(nameof(UserPendingDocs));
            }
        }

        public bool SigningBusy
        {
            get => _signingBusy;
            set
            {
                // Every property that reads SigningBusy, directly or through the populated flag,
                // is raised here so the overlay and its message update together.
                _signingBusy = value;
                OnPropertyChanged(nameof(UserPendingDocsPopulated));
                OnPropertyChanged(nameof(Loaded));
                OnPropertyChanged(nameof(LoadingMessageTranslated));
                OnPropertyChanged(nameof(SigningBusy));
                OnPropertyChanged(nameof(UserPendingDocs));
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as SigningBusy || (empty &amp;&amp;
        /// !_loaded). For example, signing with five loaded documents still gives true.
        /// </summary>
        public bool UserPendingDocsPopulated => SigningBusy || (UserPendingDocs == null || UserPendingDocs.Count <= 0) && !_loaded;
        /// <summary>
        /// The buttons are enabled only when at least one pending document is present.
        /// </summary>
        public bool AllowDocButtons => _pendingDocuments != null && _pendingDocuments.Count > 0;

        public string SelectAllTranslated => "Btn_SelectAll".Translated("Select All");
        public string SelectNoneTranslated => "Btn_SelectNone".Translated("Select None");
        public string SignSelectedTranslated => "SignSelect".Translated("Sign Selected");
        public string SignAllTranslated => "Msg_SignAll".Translated("Sign All");
        public string RejectSelectedTranslated => "Msg_RejectSelected".Translated("Reject Selected");
        public string RejectAllTranslated => "Msg_RejectAll".Translated("Reject All");
        public string RefreshTranslated => "btn_refresh".Translated("Refresh");
        public string NoDocsAvailable => "Msg_NoDocsAvailable".Translated("No Documents Available");
        public string Lbl_DocId => "Lbl_DocID".Translated("Doc ID");
        public string Lbl_RequestedBy => "Lbl_RequestedBy".Translated("Requested By");
        public string Lbl_DateRequested => "Lbl_DateRequested".Translated("Date Requested");
        public string Lbl_DocumentName => "Lbl_DocumentName".Translated("Document Name");
        public string Lbl_Priority => "Lbl_Priority".Translated("Priority");
        public string Lbl_Actions => "Lbl_Actions".Translated("Actions");

        /// <summary>
        /// SelectAllBox and SelectAllChecked are derived from this flag and are raised with it.
        /// </summary>
        public bool SelectAll
        {
            get => _selectAll;
            set
            {
                _selectAll = value;
                OnPropertyChanged(nameof(SelectAll));
                OnPropertyChanged(nameof(SelectAllBox));
                OnPropertyChanged(nameof(SelectAllChecked));
            }
        }
        public bool SelectAllChecked => _selectAll;
        public bool SelectAllBox => !_selectAll;
        /// <summary>
        /// The same loading overlay shows signing text while SigningBusy is set and loading text
        /// otherwise.
        /// </summary>
        public string LoadingMessageTranslated => !SigningBusy ? "Msg_LoadingDocuments".Translated("Loading Documents.\nPlease Wait...") : "Msg_SigningDocuments".Translated("Signing Documents.\nPlease Wait...");

        /// <summary>
        /// Each search refetches from the default source. The doc ID is matched as a substring, and
        /// requester and document name are compared lower-cased. An empty term keeps all documents.
        /// </summary>
        public async void SearchUserDocuments(string searchTerm)
        {
            var data = await DocumentFunctions.GetPendingUserDocs();

            UserPendingDocs = data.Where(entity => entity.DocIDField.ToString().Contains(searchTerm)
                                                   || entity.RequestedByField.ToLower().Contains(searchTerm.ToLower())
                                                   || entity.DocumentNameField.ToLower().Contains(searchTerm.ToLower())).ToList();
        }

        /// <summary>
        /// The select-all flag is toggled, then copied onto every document. The list is reassigned
        /// as a new instance so bindings refresh even though the entities are the same objects.
        /// </summary>
        public void InvertDocumentSelection()
        {
            List<PendingDocumentEntity> docs = new List<PendingDocumentEntity>();
            if (UserPendingDocs == null)
                return;
            SelectAll = !SelectAll;
            foreach (var doc in UserPendingDocs)
            {
                doc.Selected = SelectAll;
                docs.Add(doc);
            }
            UserPendingDocs = docs;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public async Task Init()
        {
            Loaded = false;
            UserPendingDocs = await DocumentFunctions.GetPendingUserDocs();
            // A null list compares false here, so the online fallback runs only for an empty list.
            if (UserPendingDocs?.Count <= 0)
                UserPendingDocs = await DocumentFunctions.GetPendingUserDocs(online: true);
            Loaded = true;
        }

        public async Task TriggerUpdate()
        {
            Loaded = false;
            // The current list is cleared in place, then replaced by an empty one, so the view
            // empties before the online results arrive.
            UserPendingDocs?.Clear();
            UserPendingDocs = new List<PendingDocumentEntity>();
            UserPendingDocs = await DocumentFunctions.GetPendingUserDocs(online: true);
            // Loaded is set only after the online fetch completes, which ends the loading state
            // shown by UserPendingDocsPopulated.
            Loaded = true;
        }
    }
}
