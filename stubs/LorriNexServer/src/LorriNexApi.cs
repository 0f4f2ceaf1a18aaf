// Stand-in for the LorriNex server: the users, documents, audit entries and notifications it keeps, and
// the answers of the API methods of ILorriNexApi (one method here each, same name).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.SignalR;
using Newtonsoft.Json;
using LorriNex.Core.APIModels;

namespace LorriNexServer
{
    public class User
    {
        public int Id;
        public string Email, Password, FirstName, LastName;
        public string FullName => $"{FirstName} {LastName}";
    }

    public class Document
    {
        public int Id, RequestedBy, RequestedOf, PriorityRating;
        public string Name, Extension, Content, Action, Priority, Status, Date;
        public bool HasFields;
        public List<string> Pages = new();
        public List<ActivityField> Audit = new();
    }

    public class LorriNexApi
    {
        private const string Success = "success", InvalidToken = "Invalid token";

        public string Version;
        public List<User> Users = new();
        public List<Document> Documents = new();
        public List<UpdateResponse> Apps = new();

        // The address of the request being answered, for the links in notifications.
        [JsonIgnore] public string BaseUrl;
        private IHubContext<NotificationHub> _hub;
        private readonly Dictionary<string, (User User, DateTime Expiry)> _tokens = new();
        private readonly Dictionary<int, List<ApiNotification>> _notifications = new();
        private int _lastNotification;

        public static LorriNexApi Load(string dataFile, IHubContext<NotificationHub> hub)
        {
            var api = JsonConvert.DeserializeObject<LorriNexApi>(File.ReadAllText(dataFile));
            api._hub = hub;
            foreach (var doc in api.Documents)
                doc.Audit.Add(new ActivityField { DateField = doc.Date, UserField = api.UserById(doc.RequestedBy).FullName,
                    EventField = $"Requested of {api.UserById(doc.RequestedOf).FullName}", LocationField = "0,0" });
            return api;
        }

        private User UserById(int id) => Users.First(user => user.Id == id);

        internal User UserOfToken(string token) =>
            token != null && _tokens.TryGetValue(token, out var issued) && issued.Expiry > DateTime.Now ? issued.User : null;

        private static bool Visible(Document doc, User user) => doc.RequestedBy == user.Id || doc.RequestedOf == user.Id;

        private Document VisibleDocument(int id, User user) => Documents.FirstOrDefault(doc => doc.Id == id && Visible(doc, user));

        internal string DocumentPage(int userId, string email, int docId)
        {
            var user = Users.FirstOrDefault(u => u.Id == userId && u.Email.Equals(email, StringComparison.OrdinalIgnoreCase));
            return user == null ? null : VisibleDocument(docId, user)?.Name;
        }

        public LoginResponse Login(LoginRequest request)
        {
            var user = Users.FirstOrDefault(u => u.Email.Equals(request.UserNameField, StringComparison.OrdinalIgnoreCase)
                                                 && u.Password == request.PasswordField);
            if (user == null)
                return new LoginResponse { ResultField = "failed" };
            var token = new Token { TokenField = Guid.NewGuid().ToString("N"), TokenExpiryField = DateTime.Now.AddHours(8) };
            _tokens[token.TokenField] = (user, token.TokenExpiryField);
            return new LoginResponse { ResultField = Success, TokenField = token };
        }

        public GetUserInfoResponse GetUserInfo(GetUserInfoRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            if (user == null || !user.Email.Equals(request.UserEmailField, StringComparison.OrdinalIgnoreCase))
                return new GetUserInfoResponse { ResultField = InvalidToken };
            return new GetUserInfoResponse { ResultField = Success, UserIDField = user.Id.ToString(), UserEmailField = user.Email,
                UserFirstNameField = user.FirstName, UserLastNameField = user.LastName, UserFullNameField = user.FullName };
        }

        public GetVersionResponse GetVersion(GetVersionRequest request) =>
            UserOfToken(request.TokenField?.TokenField) == null
                ? new GetVersionResponse { ResultField = InvalidToken }
                : new GetVersionResponse { ResultField = Success, VersionNumberField = Version };

        public GetPendingDocumentsResponse GetPendingDocuments(GetPendingDocumentsRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            if (user == null)
                return new GetPendingDocumentsResponse { ResultField = InvalidToken };
            var docs = Documents.Where(doc => doc.Status == "Pending" && doc.RequestedOf == user.Id).Select(doc => new PendingDocumentsListField
            {
                ActionRequiredField = doc.Action, ActivityField = doc.Audit.Last().EventField, DateRequestedField = doc.Date,
                DocIDField = doc.Id, DocumentNameField = doc.Name, HasFieldsField = doc.HasFields, PageCountField = doc.Pages.Count,
                PriorityField = doc.Priority, PriorityRatingField = doc.PriorityRating, RequestedByField = UserById(doc.RequestedBy).FullName,
                RequestedUserEmailField = user.Email, StatusField = doc.Status
            }).ToList();
            return new GetPendingDocumentsResponse { ResultField = docs.Count > 0 ? Success : "no documents", PendingDocumentsListField = docs };
        }

        public GetCompletedInfoValuesResponse GetCompletedInfoValues(GetCompletedInfoValuesRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            if (user == null)
                return new GetCompletedInfoValuesResponse { ResultField = InvalidToken };
            var docs = Documents.Where(doc => doc.Status == "Completed" && Visible(doc, user)).Select(doc => new CompletedInfo
            {
                ActivityField = doc.Audit.Last().EventField, CreatedUserEmailField = UserById(doc.RequestedBy).Email,
                CreatedUserFullNameField = UserById(doc.RequestedBy).FullName, CreatedUserIDField = doc.RequestedBy,
                DocIDField = doc.Id, DocumentCreatedDateField = doc.Date, DocumentNameField = doc.Name, PriorityField = doc.Priority
            }).ToList();
            return new GetCompletedInfoValuesResponse { ResultField = docs.Count > 0 ? Success : "no documents", CompletedInfoFieldsField = docs };
        }

        public WorkflowSignResponse WorkflowSign(WorkflowSignRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            if (user == null)
                return new WorkflowSignResponse { ResultField = InvalidToken };
            if (!user.Email.Equals(request.LoginUserNameField, StringComparison.OrdinalIgnoreCase) || user.Password != request.LoginPasswordField)
                return new WorkflowSignResponse { ResultField = "Invalid credentials" };
            return new WorkflowSignResponse { ResultField = Act(user, int.TryParse(request.DocIDField, out var id) ? id : 0, "Sign", "Completed",
                $"Signed: {request.SignReasonField}", DateTime.UtcNow.AddHours(request.TimeZoneOffsetField), $"{request.LatitudeField},{request.LongitudeField}") };
        }

        public ApproveDocumentResponse ApproveDocument(ApproveDocumentRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            return new ApproveDocumentResponse { ResultField = user == null ? InvalidToken
                : Act(user, request.DocIDField, "Approve", "Completed", "Approved", DateTime.Now, "0,0") };
        }

        public RejectDocumentResponse RejectDocument(RejectDocumentRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            return new RejectDocumentResponse { ResultField = user == null ? InvalidToken
                : Act(user, request.DocIDField, null, "Rejected", $"Rejected: {request.RejectReasonField}", DateTime.Now, "0,0") };
        }

        /// <summary>
        /// Ends the user's step on a document waiting on them (with that action, if one is given), records it
        /// and notifies the requester.
        /// </summary>
        private string Act(User user, int docId, string action, string status, string text, DateTime date, string location)
        {
            var doc = Documents.FirstOrDefault(d => d.Id == docId && d.Status == "Pending" && d.RequestedOf == user.Id && (action == null || d.Action == action));
            if (doc == null)
                return "Document not found";
            doc.Status = status;
            doc.Audit.Add(new ActivityField { DateField = date.ToString("yyyy-MM-dd HH:mm:ss"), UserField = user.FullName, EventField = text, LocationField = location });

            var requester = UserById(doc.RequestedBy);
            if (!_notifications.TryGetValue(requester.Id, out var notifications))
                _notifications[requester.Id] = notifications = new List<ApiNotification>();
            var body = $"{user.FullName}: {text} ({doc.Name})";
            notifications.Add(new ApiNotification { NotificationID = (++_lastNotification).ToString(), Notification = body,
                DocIDField = doc.Id.ToString(), AddDate = DateTime.Now.ToString("s"), TypeField = status });
            _hub.Clients.Group(requester.Email).SendAsync("ShowNotification", new Notification { Title = $"{doc.Name} {status.ToLower()}",
                Body = body, Link = $"{BaseUrl}easisign/home/index?userid={requester.Id}&user={requester.Email}&docid={doc.Id}" });
            return Success;
        }

        public GetNotificationsResponse GetNotifications(GetNotificationsRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            return user == null ? new GetNotificationsResponse { ResultField = InvalidToken }
                : new GetNotificationsResponse { ResultField = Success, NotificationsField = _notifications.GetValueOrDefault(user.Id) ?? new() };
        }

        public GetDocResponse GetDoc(GetDocRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            var doc = user == null ? null : VisibleDocument(request.DocIDField, user);
            return doc == null ? new GetDocResponse { ResultField = user == null ? InvalidToken : "Document not found" }
                : new GetDocResponse { ResultField = Success, DocField = doc.Content, DocNameField = doc.Name, ExtensionField = doc.Extension };
        }

        public GetDocumentAuditResponse GetDocumentAudit(GetDocumentAuditRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            var doc = user == null || !int.TryParse(request.DocIdField, out var id) ? null : VisibleDocument(id, user);
            return doc == null ? new GetDocumentAuditResponse { ResultField = user == null ? InvalidToken : "Document not found" }
                : new GetDocumentAuditResponse { ResultField = Success, ActivityField = doc.Audit.ToList() };
        }

        public GetDocumentThumbnailResponse GetDocumentThumbnail(GetDocumentThumbnailRequest request)
        {
            var user = UserOfToken(request.TokenField?.TokenField);
            var doc = user == null ? null : VisibleDocument(request.DocIDField, user);
            if (doc == null || request.PageNumberField < 1 || request.PageNumberField > doc.Pages.Count)
                return new GetDocumentThumbnailResponse { ResultField = user == null ? InvalidToken : "Page not found" };
            return new GetDocumentThumbnailResponse { ResultField = Success, EncodedImageField = doc.Pages[request.PageNumberField - 1] };
        }

        /// <summary>
        /// The licence check stays in force: this stand-in refuses every account.
        /// </summary>
        public GetLicenseValidateValuesResponse GetLicenseValidateValues(GetLicenseValidateValuesRequest request) =>
            new GetLicenseValidateValuesResponse { ResultField = "Licence validation is not available" };
    }
}
