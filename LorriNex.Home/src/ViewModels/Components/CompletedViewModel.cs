/*
 * Backs the completed-documents list: it holds the documents, the select-all state, the loading
 * flag and translated labels, and raises PropertyChanged for every property a change affects. Init
 * reads the default source first and falls back to the online source only when that returns an
 * empty list. TriggerUpdate always refetches online. SearchUserDocuments refetches from the
 * default source and keeps only matching entries. Selection is stored on each entity, so inverting
 * it rewrites every document and reassigns the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LorriNex.Core.Functions;
using LorriNex.Home.Core.Data.Entities;
using LorriNex.Home.Functions.Documents;
using LorriNex.Translations;

namespace LorriNex.Home.ViewModels.Components
{
    public class CompletedViewModel : BaseTranslatedViewModel, IDocumentListViewModel, INotifyPropertyChanged
    {
        private List<CompletedDocumentEntity> _completedDocuments;
        private bool _selectAll = false;

        public string SelectAllTranslated => "Btn_SelectAll".Translated("Select All");
        public string SelectNoneTranslated => "Btn_SelectNone".Translated("Select None");
        public string RefreshTranslated => "btn_refresh".Translated("Refresh");
        public string NoDocsAvailable => "Msg_NoDocsAvailable".Translated("No Documents Available");
        public string LoadingMessageTranslated => "Msg_LoadingDocuments".Translated("Loading Documents.\nPlease Wait...");

        public string Lbl_DocId => "Lbl_DocID".Translated("Doc ID");
        public string Lbl_CreatedBy => "Lbl_CreatedBy".Translated("Created By");
        public string Lbl_DateCreated => "Lbl_DateCreated".Translated("Date Created");
        public string Lbl_DocumentName => "Lbl_DocumentName".Translated("Document Name");
        public string Lbl_Priority => "Lbl_Priority".Translated("Priority");
        public string Lbl_Actions => "Lbl_Actions".Translated("Actions");
        
        private bool _loaded = false;

        /// <summary>
        /// The document buttons are enabled only when at least one document is present.
        /// </summary>
        public bool AllowDocButtons => _completedDocuments != null && _completedDocuments.Count > 0;
        
        /// <summary>
        /// SelectAllBox and SelectAllChecked derive from this flag, so all three are raised
        /// together.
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
        public bool Loaded
        {
            // Reads true only for a finished load with nothing to show. For example, a finished
            // load with three documents gives false.
            get => _loaded && !(UserCompletedDocs is {Count: > 0});
            set
            {
                _loaded = value;
                // The populated flag and list are raised too, because both Loaded and
                // UserCompletedDocsPopulated read _loaded.
                OnPropertyChanged(nameof(UserCompletedDocsPopulated));
                OnPropertyChanged(nameof(Loaded));
                OnPropertyChanged(nameof(UserCompletedDocs));
            }
        }

        public bool SelectAllChecked => _selectAll;
        public bool SelectAllBox => !_selectAll;
        public List<CompletedDocumentEntity> UserCompletedDocs
        {
            get => _completedDocuments;
            set
            {
                // Assigning a new list changes the count that both UserCompletedDocsPopulated and
                // AllowDocButtons depend on, so they are raised as well.
                _completedDocuments = value;
                OnPropertyChanged(nameof(UserCompletedDocs));
                OnPropertyChanged(nameof(UserCompletedDocsPopulated));
                OnPropertyChanged(nameof(AllowDocButtons));
            }
        }
        
        /// <summary>
        /// True only while a load is unfinished and the list is null or empty; once _loaded is set,
        /// it stays false.
        /// </summary>
        public bool UserCompletedDocsPopulated => (UserCompletedDocs == null || UserCompletedDocs.Count <= 0) && !_loaded;
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A fresh list is built and assigned so the setter fires with a new reference; the
        /// entities themselves are the same objects.
        /// </summary>
        public void InvertDocumentSelection()
        {
            List<CompletedDocumentEntity> docs = new List<CompletedDocumentEntity>();
            if (UserCompletedDocs == null)
                return;
            // The flag flips first, and every document is then set to the new value, so a mixed
            // selection becomes uniform.
            SelectAll = !SelectAll;
            foreach (var doc in UserCompletedDocs)
            {
                doc.Selected = SelectAll;
                docs.Add(doc);
            }
            UserCompletedDocs = docs;
        }
        
        /// <summary>
        /// Each search refetches from the default source. The doc ID match is a plain substring
        /// test, and email, full name and document name are compared lower-cased. An empty term
        /// keeps every document.
        /// </summary>
        public async void SearchUserDocuments(string searchTerm)
        {
            var data = await DocumentFunctions.GetCompletedUserDocs();

            UserCompletedDocs = data.Where(entity =>
                                                  entity.DocIDField.ToString().Contains(searchTerm)
                                                  || entity.CreatedUserEmailField.ToLower().Contains(searchTerm.ToLower())
                                                  || entity.CreatedUserFullNameField.ToLower().Contains(searchTerm.ToLower())
                                                  || entity.DocumentNameField.ToLower().Contains(searchTerm.ToLower())).ToList();
        }

        public async Task Init()
        {
            Loaded = false;
            UserCompletedDocs = await DocumentFunctions.GetCompletedUserDocs();
            // A null list makes the lifted comparison false, so only an empty list, not a null
            // one, triggers the online fetch.
            if (UserCompletedDocs?.Count <= 0)
                UserCompletedDocs = await DocumentFunctions.GetCompletedUserDocs(online: true);
            Loaded = true;
        }

        public async Task TriggerUpdate()
        {
            Loaded = false;
            // The old list instance is emptied in place, and an empty list is then assigned so the
            // view shows no rows while the online fetch runs.
            UserCompletedDocs?.Clear();
            UserCompletedDocs = new List<CompletedDocumentEntity>();
            UserCompletedDocs = await DocumentFunctions.GetCompletedUserDocs(online: true);
            Loaded = true;
        }
    }
}
