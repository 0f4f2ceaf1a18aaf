/*
 * Plain data-transfer classes for the LorriNex web API, grouped mostly as Request and Response
 * pairs that store whatever callers or a deserializer assign and do no checking of their own.
 * LoginResponse, UserLoginResponse and the logout and token-validation responses return a Token.
 * Most request classes carry a Token in their TokenField, so a caller keeps the Token it received
 * and attaches it to later requests. Some classes fix their JSON keys with Newtonsoft attributes,
 * while the rest are written under their public property names. Nested element types such as
 * Workflowuserslistfield, InitialFields and TextFields let one request describe several
 * participants or placed fields, and compiler warnings stay switched off until the matching
 * restore after the namespace.
 */
#pragma warning disable
namespace LorriNex.Core.APIModels {
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using Newtonsoft.Json;

    /// <summary>
    /// Pairs a session token string with its expiry time and is the object that most requests embed
    /// in their TokenField. Nothing here compares TokenExpiryField with the clock, so deciding when
    /// a token is stale and a new login is needed is left to the caller.
    /// </summary>
    public class Token  {

        /// <summary>
        /// A value type, so a Token that was never given an expiry holds DateTime.MinValue rather
        /// than null, and that value compares earlier than any real expiry.
        /// </summary>
        private System.DateTime tokenExpiryField;

        /// <summary>
        /// Null until assigned. LogoutRequest and UserLogoutRequest take this bare string rather
        /// than the whole Token.
        /// </summary>
        private string tokenField;

        public System.DateTime TokenExpiryField {
            get {
                return this.tokenExpiryField;
            }
            set {
                this.tokenExpiryField = value;

            }
        }

        public string TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Describes a document and its scheduling options for creating a workflow. It has exactly the
    /// same nine members and types as DocRequest, so either can be filled from the other property
    /// by property. CreateWorkflowResponse answers it with the new document's int id and a result
    /// text.
    /// </summary>
    public class CreateWorkflowRequest  {

        /// <summary>
        /// An int, so it defaults to 0 when the caller never sets it, and nothing here limits its
        /// range.
        /// </summary>
        private int autoRemindField;

        /// <summary>
        /// Holds the whole document as one string. Nothing here encodes, checks or limits its size,
        /// so the caller supplies it already in the text form the service accepts.
        /// </summary>
        private string docField;

        private string docNameField;

        /// <summary>
        /// Never null: if unset it stays DateTime.MinValue, so "no due date" cannot be told apart
        /// from that minimum value.
        /// </summary>
        private System.DateTime dueDateField;

        /// <summary>
        /// An int here, while GetDocResponse returns ExtensionField as a string, so moving an
        /// extension between the two needs a conversion in one direction or the other.
        /// </summary>
        private int extensionField;

        private string messageField;

        /// <summary>
        /// Priority is an int in this request but comes back as a string PriorityField, with a
        /// separate int PriorityRatingField, in PendingDocumentsListField and
        /// SharedWithMeFieldsField.
        /// </summary>
        private int priorityField;

        /// <summary>
        /// An int that defaults to 0 when unset, the same as AutoRemindField and PriorityField. The
        /// wire therefore always carries a number even when the caller chose nothing.
        /// </summary>
        private int sLAField;

        /// <summary>
        /// Null unless the caller assigns the session Token, in which case the request goes out
        /// with no token object at all.
        /// </summary>
        private Token tokenField;

        public int AutoRemindField {
            get {
                return this.autoRemindField;
            }
            set {
                this.autoRemindField = value;

            }
        }

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public string DocNameField {
            get {
                return this.docNameField;
            }
            set {
                this.docNameField = value;

            }
        }

        public System.DateTime DueDateField {
            get {
                return this.dueDateField;
            }
            set {
                this.dueDateField = value;

            }
        }

        public int ExtensionField {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;

            }
        }

        public string MessageField {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;

            }
        }

        public int PriorityField {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;

            }
        }

        public int SLAField {
            get {
                return this.sLAField;
            }
            set {
                this.sLAField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns the id of the created document as an int, the type that GetDocRequest,
    /// RejectDocumentRequest and GetDocumentThumbnailRequest take, together with the service's
    /// result text.
    /// </summary>
    public class CreateWorkflowResponse  {

        /// <summary>
        /// Defaults to 0, so a response that omits this key deserializes to 0 rather than failing.
        /// </summary>
        private int docIDField;

        private string resultField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Places one field on one page of a document. DocIDField and PageNumberField pick the page,
    /// the four size and coordinate strings position the box, and DocFieldTypeField names the kind
    /// of field. Position and size are strings here, unlike the long values in InitialFields and
    /// TextFields, so numeric callers must format them before assigning.
    /// </summary>
    public class DocPrepperRequest {

        /// <summary>
        /// A string in this request, but Workflowuserfieldsfield carries its field type as an int
        /// and DocPrepperResponse echoes it under the different name FieldTypeField.
        /// </summary>
        private string docFieldTypeField;

        private int docIDField;

        /// <summary>
        /// Height, width and both coordinates are kept as text with no parsing or unit applied
        /// here, so the exact string assigned, such as "12.5" or "12,5", is what gets sent.
        /// </summary>
        private string heightField;

        /// <summary>
        /// Defaults to 0 when unset. GetDocumentThumbnailRequest uses the same int type for its
        /// page number.
        /// </summary>
        private int pageNumberField;

        private Token tokenField;

        /// <summary>
        /// Identifies the user by email. DocPrepperResponse reports that user as a numeric
        /// UserIDField instead.
        /// </summary>
        private string userEmailField;

        private string widthField;

        private string xCoordinateField;

        private string yCoordinateField;

        public string DocFieldTypeField {

            get {
                return this.docFieldTypeField;
            }
            set {
                this.docFieldTypeField = value;

            }
        }

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string HeightField {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;

            }
        }

        public int PageNumberField {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }

        public string UserEmailField {
            get {
                return this.userEmailField;
            }
            set {
                this.userEmailField = value;

            }
        }

        public string WidthField {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;

            }
        }

        public string XCoordinateField {
            get {
                return this.xCoordinateField;
            }
            set {
                this.xCoordinateField = value;

            }
        }

        public string YCoordinateField {
            get {
                return this.yCoordinateField;
            }
            set {
                this.yCoordinateField = value;

            }
        }
    }

    /// <summary>
    /// Echoes the placement sent in DocPrepperRequest and adds PrepperFieldIDField, UserIDField and
    /// ValueField, which the request does not carry. ResultField holds the service's outcome text.
    /// </summary>
    public class DocPrepperResponse {

        private int docIDField;

        /// <summary>
        /// Named FieldTypeField here but DocFieldTypeField in the request, so code that maps one to
        /// the other has to pair the two names by hand.
        /// </summary>
        private string fieldTypeField;

        private string heightField;

        private int pageNumberField;

        /// <summary>
        /// An int that stays 0 when the response omits it. A caller cannot tell an absent id from a
        /// real id of 0 using this property alone.
        /// </summary>
        private int prepperFieldIDField;

        private string resultField;

        /// <summary>
        /// The user appears as an int id here, while the request named the user by email and
        /// GetUserInfoResponse carries UserIDField as a string.
        /// </summary>
        private int userIDField;

        private string widthField;

        private string xCoordinateField;

        private string yCoordinateField;

        /// <summary>
        /// A string that the request has no counterpart for, so it is filled only from the
        /// response.
        /// </summary>
        private string valueField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string FieldTypeField {
            get {
                return this.fieldTypeField;
            }
            set {
                this.fieldTypeField = value;

            }
        }

        public string HeightField {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;

            }
        }

        public int PageNumberField {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;

            }
        }

        public int PrepperFieldIDField {
            get {
                return this.prepperFieldIDField;
            }
            set {
                this.prepperFieldIDField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public int UserIDField {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;

            }
        }

        public string WidthField {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;

            }
        }

        public string XCoordinateField {
            get {
                return this.xCoordinateField;
            }
            set {
                this.xCoordinateField = value;

            }
        }

        public string YCoordinateField {
            get {
                return this.yCoordinateField;
            }
            set {
                this.yCoordinateField = value;

            }
        }

        public string ValueField {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;

            }
        }
    }

    /// <summary>
    /// Same nine members and types as CreateWorkflowRequest. DocResponse pairs with it and has the
    /// same two members as CreateWorkflowResponse.
    /// </summary>
    public class DocRequest {

        private int autoRemindField;

        private string docField;

        private string docNameField;

        /// <summary>
        /// Like the other DateTime due dates in this file, it holds DateTime.MinValue until
        /// assigned.
        /// </summary>
        private System.DateTime dueDateField;

        private int extensionField;

        private string messageField;

        private int priorityField;

        private int sLAField;

        private Token tokenField;

        public int AutoRemindField {
            get {
                return this.autoRemindField;
            }
            set {
                this.autoRemindField = value;

            }
        }

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public string DocNameField {
            get {
                return this.docNameField;
            }
            set {
                this.docNameField = value;

            }
        }

        public System.DateTime DueDateField {
            get {
                return this.dueDateField;
            }
            set {
                this.dueDateField = value;

            }
        }

        public int ExtensionField {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;

            }
        }

        public string MessageField {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;

            }
        }

        public int PriorityField {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;

            }
        }

        public int SLAField {
            get {
                return this.sLAField;
            }
            set {
                this.sLAField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// A document id and result text, identical in shape to CreateWorkflowResponse and
    /// InitiateFlowResponse.
    /// </summary>
    public class DocResponse  {

        private int docIDField;

        private string resultField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Uses auto-properties with explicit JSON keys, so the attribute strings decide the wire
    /// names. Renaming a C# property leaves the format unchanged, while editing an attribute
    /// changes it.
    /// </summary>
    public class GetAuditDocumentRequest  {
        /// <summary>
        /// Written under the key DocIDField even though the property is DocIdField. The id is a
        /// string here rather than an int as in GetDocRequest, so an int id must be turned into
        /// text, for example 42 becoming "42".
        /// </summary>
        [JsonPropertyAttribute("DocIDField")]
        public string DocIdField {
            get;
            set;
        }

        /// <summary>
        /// Keyed TokenField, the same spelling the backing-field classes produce from their
        /// property names.
        /// </summary>
        [JsonPropertyAttribute("TokenField")]
        public Token TokenField {
            get;
            set;
        }
    }

    /// <summary>
    /// AuditDocumentField returns the audit as one string, whereas GetDocumentAuditResponse returns
    /// it as a list of ActivityField entries.
    /// </summary>
    public class GetAuditDocumentResponse {
        /// <summary>
        /// Keyed ResultField, matching the result key of the classes that have no attributes.
        /// </summary>
        [JsonPropertyAttribute("ResultField")]
        public string ResultField {
            get;
            set;
        }


        /// <summary>
        /// Keyed AuditDocumentField, which matches the property name. The content is a single
        /// string that callers must interpret themselves.
        /// </summary>
        [JsonPropertyAttribute("AuditDocumentField")]
        public string AuditDocumentField {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries only the session Token. GetCompletedInfoValuesResponse returns the matching list.
    /// </summary>
    public class GetCompletedInfoValuesRequest  {

        private Token tokenField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class GetCompletedInfoValuesResponse  {

        /// <summary>
        /// Not initialised here, so it stays null until a deserializer or caller assigns a list,
        /// and code that enumerates it needs a null check first.
        /// </summary>
        private System.Collections.Generic.List<CompletedInfo> completedInfoFieldsField;

        private string resultField;

        public System.Collections.Generic.List<CompletedInfo> CompletedInfoFieldsField {
            get {
                return this.completedInfoFieldsField;
            }
            set {
                this.completedInfoFieldsField = value;
            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Carries only the token, through an auto-property with an explicit key.
    /// </summary>
    public class GetContactListRequest {
        /// <summary>
        /// Serializes the token under the key Tokenfield, spelled with a lower-case f, unlike the
        /// TokenField key written by the other attributed requests.
        /// </summary>
        [JsonPropertyAttribute("Tokenfield")]
        public Token TokenField {
            get;
            set;
        }

    }

    public class GetContactListResponse  {

        /// <summary>
        /// A list of ContactInfo entries that stays null until assigned, like every list member in
        /// this file.
        /// </summary>
        private System.Collections.Generic.List<ContactInfo> contactInfoField;

        private string resultField;

        public System.Collections.Generic.List<ContactInfo> ContactInfoField {
            get {
                return this.contactInfoField;
            }
            set {
                this.contactInfoField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }
    /// <summary>
    /// The only request whose token property is named Token rather than TokenField. With no
    /// JsonProperty attribute, it is written under the key Token unless serializer settings rename
    /// it.
    /// </summary>
    public class GetDashBoardValuesRequest
    {
        public Token Token { get; set; }
    }

    /// <summary>
    /// Holds document counts per category as ints. Each count starts at 0, so a count the response
    /// omits reads as 0. Nothing here ties DocCountField to the sum of the other counts, so each
    /// value stands alone.
    /// </summary>
    public class GetDashBoardValuesResponse {

        /// <summary>
        /// One of ten int counters. All of them default to 0, which is also a valid real count.
        /// </summary>
        private int cancelledField;

        private int circulatingField;

        private int completedField;

        private int docCountField;

        private int draftsField;

        private int pADocsField;

        private int pendingField;

        private int rejectedField;

        /// <summary>
        /// The only string member of this response, carrying the service's outcome text beside the
        /// counts.
        /// </summary>
        private string resultField;

        private int sharedWithMeField;

        /// <summary>
        /// An int count here, while GetUserInfoResponse has a string TeamDocsField, so the two
        /// cannot be assigned to each other directly.
        /// </summary>
        private int teamDocsField;

        public int CancelledField {
            get {
                return this.cancelledField;
            }
            set {
                this.cancelledField = value;

            }
        }

        public int CirculatingField {
            get {
                return this.circulatingField;
            }
            set {
                this.circulatingField = value;

            }
        }

        public int CompletedField {
            get {
                return this.completedField;
            }
            set {
                this.completedField = value;

            }
        }

        public int DocCountField {
            get {
                return this.docCountField;
            }
            set {
                this.docCountField = value;

            }
        }

        public int DraftsField {
            get {
                return this.draftsField;
            }
            set {
                this.draftsField = value;

            }
        }

        public int PADocsField {
            get {
                return this.pADocsField;
            }
            set {
                this.pADocsField = value;

            }
        }

        public int PendingField {
            get {
                return this.pendingField;
            }
            set {
                this.pendingField = value;

            }
        }

        public int RejectedField {
            get {
                return this.rejectedField;
            }
            set {
                this.rejectedField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public int SharedWithMeField {
            get {
                return this.sharedWithMeField;
            }
            set {
                this.sharedWithMeField = value;

            }
        }

        public int TeamDocsField {
            get {
                return this.teamDocsField;
            }
            set {
                this.teamDocsField = value;

            }
        }
    }

    /// <summary>
    /// Asks for a link that opens a document for the given email address, with a return address.
    /// The attributes map DocIdField to DocIDField and ReturnUrlField to ReturnURLField, so the
    /// keys differ in casing from the C# names.
    /// </summary>
    public class GetDocLinkRequest {
        /// <summary>
        /// The document id is text here, as in the audit requests, not the int used by
        /// GetDocRequest.
        /// </summary>
        [JsonPropertyAttribute("DocIDField")]
        public string DocIdField {
            get;
            set;
        }

        [JsonPropertyAttribute("EmailField")]
        public string EmailField {
            get;
            set;
        }

        /// <summary>
        /// Sent under the key ReturnURLField. The value is passed as given, with no check that it
        /// is a well-formed address.
        /// </summary>
        [JsonPropertyAttribute("ReturnURLField")]
        public string ReturnUrlField {
            get;
            set;
        }

        /// <summary>
        /// Keyed TokenField like the other attributed requests.
        /// </summary>
        [JsonPropertyAttribute("TokenField")]
        public Token TokenField {
            get;
            set;
        }
    }

    /// <summary>
    /// Unlike most responses here, its keys are Result and Url with no Field suffix, and the
    /// attributes pin those names.
    /// </summary>
    public class GetDocLinkResponse {
        [JsonPropertyAttribute("Result")]
        public string Result {
            get;
            set;
        }


        /// <summary>
        /// The link comes back as a plain string. Nothing here parses it into a Uri, so callers
        /// should allow for null when the result reports a failure.
        /// </summary>
        [JsonPropertyAttribute("Url")]
        public string Url {
            get;
            set;
        }
    }

    /// <summary>
    /// Requests one document by its int id. GetDocResponse returns the content, name and extension.
    /// </summary>
    public class GetDocRequest  {

        /// <summary>
        /// Zero when unset, which is sent as a real id of 0 rather than being left out.
        /// </summary>
        private int docIDField;

        private Token tokenField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns the document content, its name and its extension, all as strings, together with the
    /// result text.
    /// </summary>
    public class GetDocResponse  {

        /// <summary>
        /// Document content as a string, the same form in which DocRequest and
        /// CreateWorkflowRequest send it.
        /// </summary>
        private string docField;

        private string docNameField;

        /// <summary>
        /// A string here, while the create requests send the extension as an int.
        /// </summary>
        private string extensionField;

        private string resultField;

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public string DocNameField {
            get {
                return this.docNameField;
            }
            set {
                this.docNameField = value;

            }
        }

        public string ExtensionField {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Same members and JSON keys as GetAuditDocumentRequest. The two differ only in the response
    /// they pair with.
    /// </summary>
    public class GetDocumentAuditRequest {
        [JsonPropertyAttribute("DocIDField")]
        public string DocIdField {
            get;
            set;
        }

        [JsonPropertyAttribute("TokenField")]
        public Token TokenField {
            get;
            set;
        }
    }

    public class GetDocumentAuditResponse {
        /// <summary>
        /// The property shares its name with its element type ActivityField, which C# allows. The
        /// list stays null when the key is missing from the response.
        /// </summary>
        [JsonPropertyAttribute("ActivityField")]
        public System.Collections.Generic.List<ActivityField> ActivityField {
            get;
            set;
        }


        /// <summary>
        /// Result text keyed ResultField, so it is read the same way as in the other responses.
        /// </summary>
        [JsonPropertyAttribute("ResultField")]
        public string ResultField {
            get;
            set;
        }
    }


    /// <summary>
    /// Picks one page of a document by int id and page number. GetDocumentThumbnailResponse returns
    /// that page's image.
    /// </summary>
    public class GetDocumentThumbnailRequest  {

        private int docIDField;

        /// <summary>
        /// An int page number that defaults to 0 when unset. Nothing here checks it against the
        /// document's page count.
        /// </summary>
        private int pageNumberField;

        private Token tokenField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public int PageNumberField {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class GetDocumentThumbnailResponse  {

        /// <summary>
        /// The image arrives as text. Nothing in this class decodes it, so callers convert it
        /// before display and should expect null when ResultField reports a failure.
        /// </summary>
        private string encodedImageField;

        private string resultField;

        public string EncodedImageField {
            get {
                return this.encodedImageField;
            }
            set {
                this.encodedImageField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Asks the service to validate a license for a user email and address. The bool isHybridField
    /// defaults to false, so it is sent as false unless set.
    /// </summary>
    public class GetLicenseValidateValuesRequest  {

        /// <summary>
        /// A string address that is sent as given. The response reports a separate
        /// SignFlowURLField.
        /// </summary>
        private string sFURLField;

        private Token tokenField;

        private string userEmailField;

        private bool hybridField;

        public string SFURLField {
            get {
                return this.sFURLField;
            }
            set {
                this.sFURLField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }

        public string UserEmailField {
            get {
                return this.userEmailField;
            }
            set {
                this.userEmailField = value;

            }
        }

        /// <summary>
        /// The property name starts with a lower-case i and differs from its backing field
        /// hybridField. Without a JsonProperty attribute, isHybridField is the name written under
        /// default settings.
        /// </summary>
        public bool isHybridField {
            get {
                return this.hybridField;
            }
            set {
                this.hybridField = value;

            }
        }
    }

    /// <summary>
    /// Every member is a string, including counts, limits, flags and the expiry date. Callers parse
    /// values such as LicenseCountField or DocLimitExceededField themselves and must allow for null
    /// or non-numeric text. A limit of "10" with a count of "9" is only comparable after both are
    /// converted to numbers.
    /// </summary>
    public class GetLicenseValidateValuesResponse  {

        private string accountTypeField;

        private string certificateTypeField;

        /// <summary>
        /// A flag carried as text, not a bool, so comparisons depend on the exact spelling the
        /// service returns.
        /// </summary>
        private string docLimitExceededField;

        private string docLimitField;

        private string emailField;

        /// <summary>
        /// The expiry comes back as text, unlike Token.TokenExpiryField, which is a DateTime, so it
        /// must be parsed before any date comparison.
        /// </summary>
        private string expiryDateField;

        private string inBoundWorkFlowField;

        /// <summary>
        /// A count held as a string. String comparison would rank "9" above "10", so convert before
        /// comparing against LicenseLimitField.
        /// </summary>
        private string licenseCountField;

        private string licenseField;

        private string licenseLimitExceededField;

        private string licenseLimitField;

        private string licenseTypeField;

        private string licensedToField;

        private string outboundWorkflowField;

        private string resultField;

        private string scopeField;

        /// <summary>
        /// The same member name also appears in GetUserInfoResponse, so both responses can supply
        /// this address.
        /// </summary>
        private string signFlowURLField;

        private string subScriptionTypeField;

        private string subscriptionPlanField;

        /// <summary>
        /// A string user id, while DocPrepperResponse carries UserIDField as an int.
        /// </summary>
        private string userIDField;

        public string AccountTypeField {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;

            }
        }

        public string CertificateTypeField {
            get {
                return this.certificateTypeField;
            }
            set {
                this.certificateTypeField = value;

            }
        }

        public string DocLimitExceededField {
            get {
                return this.docLimitExceededField;
            }
            set {
                this.docLimitExceededField = value;

            }
        }

        public string DocLimitField {
            get {
                return this.docLimitField;
            }
            set {
                this.docLimitField = value;

            }
        }

        public string EmailField {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;

            }
        }

        public string ExpiryDateField {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;

            }
        }

        public string InBoundWorkFlowField {
            get {
                return this.inBoundWorkFlowField;
            }
            set {
                this.inBoundWorkFlowField = value;

            }
        }

        public string LicenseCountField {
            get {
                return this.licenseCountField;
            }
            set {
                this.licenseCountField = value;

            }
        }

        public string LicenseField {
            get {
                return this.licenseField;
            }
            set {
                this.licenseField = value;

            }
        }

        public string LicenseLimitExceededField {
            get {
                return this.licenseLimitExceededField;
            }
            set {
                this.licenseLimitExceededField = value;

            }
        }

        public string LicenseLimitField {
            get {
                return this.licenseLimitField;
            }
            set {
                this.licenseLimitField = value;

            }
        }

        public string LicenseTypeField {
            get {
                return this.licenseTypeField;
            }
            set {
                this.licenseTypeField = value;

            }
        }

        public string LicensedToField {
            get {
                return this.licensedToField;
            }
            set {
                this.licensedToField = value;

            }
        }

        public string OutboundWorkflowField {
            get {
                return this.outboundWorkflowField;
            }
            set {
                this.outboundWorkflowField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public string ScopeField {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;

            }
        }

        public string SignFlowURLField {
            get {
                return this.signFlowURLField;
            }
            set {
                this.signFlowURLField = value;

            }
        }

        public string SubScriptionTypeField {
            get {
                return this.subScriptionTypeField;
            }
            set {
                this.subScriptionTypeField = value;

            }
        }

        public string SubscriptionPlanField {
            get {
                return this.subscriptionPlanField;
            }
            set {
                this.subscriptionPlanField = value;

            }
        }

        public string UserIDField {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;

            }
        }
    }

    /// <summary>
    /// Carries only the session Token. GetNotificationsResponse returns the list.
    /// </summary>
    public class GetNotificationsRequest  {

        private Token tokenField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class GetNotificationsResponse  {

        private string resultField;

        /// <summary>
        /// A list of ApiNotification that is null until assigned, even when the result text reports
        /// success with nothing to show.
        /// </summary>
        private System.Collections.Generic.List<ApiNotification> notificationsField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public System.Collections.Generic.List<ApiNotification> NotificationsField {
            get {
                return this.notificationsField;
            }
            set {
                this.notificationsField = value;

            }
        }
    }

    /// <summary>
    /// Carries only the session Token. GetPendingDocumentsResponse returns the rows.
    /// </summary>
    public class GetPendingDocumentsRequest  {

        private Token tokenField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class GetPendingDocumentsResponse  {

        /// <summary>
        /// Each element is one PendingDocumentsListField row. The list keeps the order in which the
        /// rows were deserialized and is null if the key is absent.
        /// </summary>
        private System.Collections.Generic.List<PendingDocumentsListField> pendingDocumentsListField;

        private string resultField;

        public System.Collections.Generic.List<PendingDocumentsListField> PendingDocumentsListField {
            get {
                return this.pendingDocumentsListField;
            }
            set {
                this.pendingDocumentsListField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Carries only the token, under the explicit key TokenField.
    /// </summary>
    public class GetSharedWithMeValuesRequest  {
        [JsonPropertyAttribute("TokenField")]
        public Token TokenField {
            get;
            set;
        }
    }

    public class GetSharedWithMeValuesResponse  {
        /// <summary>
        /// Result text under the key ResultField.
        /// </summary>
        [JsonPropertyAttribute("ResultField")]
        public string ResultField {
            get;
            set;
        }

        /// <summary>
        /// Rows of SharedWithMeFieldsField, whose document id is a long, wider than the int ids
        /// most other classes here use.
        /// </summary>
        [JsonPropertyAttribute("SharedWithMeFieldsField")]
        public System.Collections.Generic.List<SharedWithMeFieldsField> SharedWithMeFieldsField {
            get;
            set;
        }
    }

    /// <summary>
    /// Carries only the session Token.
    /// </summary>
    public class GetSigningSettingsRequest  {

        private Token tokenField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns a SigningType enum value and a list of SigningDictionary key/value pairs. Nothing
    /// here stops a key from appearing twice, so code that turns the list into a dictionary has to
    /// decide which entry wins or it will fail on the repeated key.
    /// </summary>
    public class GetSigningSettingsResponse  {

        private string resultField;

        /// <summary>
        /// An enum, so when unset it holds the underlying value 0, whichever SigningType member
        /// that is, or none.
        /// </summary>
        private LorriNex.Core.Enums.SigningType signingTypeField;

        /// <summary>
        /// Key/value settings kept as a List rather than a Dictionary, which keeps their order and
        /// allows repeated keys.
        /// </summary>
        private System.Collections.Generic.List<SigningDictionary> settingsListField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public LorriNex.Core.Enums.SigningType SigningTypeField {
            get {
                return this.signingTypeField;
            }
            set {
                this.signingTypeField = value;

            }
        }

        public System.Collections.Generic.List<SigningDictionary> SettingsListField {
            get {
                return this.settingsListField;
            }
            set {
                this.settingsListField = value;

            }
        }
    }

    /// <summary>
    /// Lists the templates in one folder, selected by int id.
    /// </summary>
    public class GetTemplateListRequest  {
        /// <summary>
        /// The folder is an int that defaults to 0, so 0 is sent when no folder is chosen.
        /// </summary>
        [JsonPropertyAttribute("TemplateFolderField")]
        public int TemplateFolderField {
            get;
            set;
        }

        [JsonPropertyAttribute("TokenField")]
        public Token TokenField {
            get;
            set;
        }
    }

    /// <summary>
    /// Returns templates as an array rather than a List, and has no JSON attributes, so ResultField
    /// and TemplateInformationValuesField are the wire names under default settings.
    /// </summary>
    public class GetTemplateListResponse  {

        public string ResultField {
            get;
            set;
        }

        /// <summary>
        /// An array that is null until assigned. Its length is fixed once set, unlike the List
        /// members elsewhere.
        /// </summary>
        public LorriNex.Core.APIModels.PrepperTemplateInformation[] TemplateInformationValuesField {
            get;
            set;
        }
    }

    /// <summary>
    /// Looks a user up by email, with the session Token.
    /// </summary>
    public class GetUserInfoRequest  {

        private Token tokenField;

        private string userEmailField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }

        public string UserEmailField {
            get {
                return this.userEmailField;
            }
            set {
                this.userEmailField = value;

            }
        }
    }

    /// <summary>
    /// Every member is a string, including ids, dates and yes/no checks such as PACheckField and
    /// TeamCheckField. No parsing happens here, so values reach callers exactly as received, and a
    /// date like DateStartedField must be parsed before it can be compared.
    /// </summary>
    public class GetUserInfoResponse  {

        private string accountTypeField;

        private string businessIDField;

        private string cameFromField;

        private string certificateTypeField;

        private string coSignURLField;

        private string dateChangedField;

        private string dateStartedField;

        private string departmentIDField;

        private string formsAdminCheckField;

        /// <summary>
        /// A flag held as text rather than a bool. Its true and false spellings come from the
        /// service.
        /// </summary>
        private string hasSignatureAppearanceField;

        private string iDNumberField;

        private string iDTypeField;

        private string lastLoginField;

        private string licenseIDField;

        private string mobileNumberField;

        private string pACheckField;

        private string pAEmailField;

        /// <summary>
        /// The result text is read alongside the profile members and may be the only member filled
        /// when the lookup fails.
        /// </summary>
        private string resultField;

        private string roleIDField;

        private string roleNameField;

        private string signFlowURLField;

        /// <summary>
        /// A date carried as a string, like DateChangedField, DateStartedField, LastLoginField and
        /// SignatureDateField.
        /// </summary>
        private string signatureAcceptanceDateField;

        private string signatureAcceptanceField;

        private string signatureBorderField;

        private string signatureDateField;

        private string signatureFontField;

        private string signatureReasonField;

        private string signatureSignedByField;

        /// <summary>
        /// A string here, while GetSigningSettingsResponse reports the signing type as a
        /// SigningType enum.
        /// </summary>
        private string signatureTypeField;

        private string statusField;

        private string subscriptionTypeIDField;

        private string teamCheckField;

        /// <summary>
        /// Text here, while GetDashBoardValuesResponse has an int TeamDocsField with the same name.
        /// </summary>
        private string teamDocsField;

        private string teamIDField;

        private string userEmailField;

        private string userFirstNameField;

        private string userFullNameField;

        private string userIDField;

        private string userLastNameField;

        public string AccountTypeField {
            get {
                return this.accountTypeField;
            }
            set {
                this.accountTypeField = value;

            }
        }

        public string BusinessIDField {
            get {
                return this.businessIDField;
            }
            set {
                this.businessIDField = value;

            }
        }

        public string CameFromField {
            get {
                return this.cameFromField;
            }
            set {
                this.cameFromField = value;

            }
        }

        public string CertificateTypeField {
            get {
                return this.certificateTypeField;
            }
            set {
                this.certificateTypeField = value;

            }
        }

        public string CoSignURLField {
            get {
                return this.coSignURLField;
            }
            set {
                this.coSignURLField = value;

            }
        }

        public string DateChangedField {
            get {
                return this.dateChangedField;
            }
            set {
                this.dateChangedField = value;

            }
        }

        public string DateStartedField {
            get {
                return this.dateStartedField;
            }
            set {
                this.dateStartedField = value;

            }
        }

        public string DepartmentIDField {
            get {
                return this.departmentIDField;
            }
            set {
                this.departmentIDField = value;

            }
        }

        public string FormsAdminCheckField {
            get {
                return this.formsAdminCheckField;
            }
            set {
                this.formsAdminCheckField = value;

            }
        }

        public string HasSignatureAppearanceField {
            get {
                return this.hasSignatureAppearanceField;
            }
            set {
                this.hasSignatureAppearanceField = value;

            }
        }

        public string IDNumberField {
            get {
                return this.iDNumberField;
            }
            set {
                this.iDNumberField = value;

            }
        }

        public string IDTypeField {
            get {
                return this.iDTypeField;
            }
            set {
                this.iDTypeField = value;

            }
        }

        public string LastLoginField {
            get {
                return this.lastLoginField;
            }
            set {
                this.lastLoginField = value;

            }
        }

        public string LicenseIDField {
            get {
                return this.licenseIDField;
            }
            set {
                this.licenseIDField = value;

            }
        }

        public string MobileNumberField {
            get {
                return this.mobileNumberField;
            }
            set {
                this.mobileNumberField = value;

            }
        }

        public string PACheckField {
            get {
                return this.pACheckField;
            }
            set {
                this.pACheckField = value;

            }
        }

        public string PAEmailField {
            get {
                return this.pAEmailField;
            }
            set {
                this.pAEmailField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public string RoleIDField {
            get {
                return this.roleIDField;
            }
            set {
                this.roleIDField = value;

            }
        }

        public string RoleNameField {
            get {
                return this.roleNameField;
            }
            set {
                this.roleNameField = value;

            }
        }

        public string SignFlowURLField {
            get {
                return this.signFlowURLField;
            }
            set {
                this.signFlowURLField = value;

            }
        }

        public string SignatureAcceptanceDateField {
            get {
                return this.signatureAcceptanceDateField;
            }
            set {
                this.signatureAcceptanceDateField = value;

            }
        }

        public string SignatureAcceptanceField {
            get {
                return this.signatureAcceptanceField;
            }
            set {
                this.signatureAcceptanceField = value;

            }
        }

        public string SignatureBorderField {
            get {
                return this.signatureBorderField;
            }
            set {
                this.signatureBorderField = value;

            }
        }

        public string SignatureDateField {
            get {
                return this.signatureDateField;
            }
            set {
                this.signatureDateField = value;

            }
        }

        public string SignatureFontField {
            get {
                return this.signatureFontField;
            }
            set {
                this.signatureFontField = value;

            }
        }

        public string SignatureReasonField {
            get {
                return this.signatureReasonField;
            }
            set {
                this.signatureReasonField = value;

            }
        }

        public string SignatureSignedByField {
            get {
                return this.signatureSignedByField;
            }
            set {
                this.signatureSignedByField = value;

            }
        }

        public string SignatureTypeField {
            get {
                return this.signatureTypeField;
            }
            set {
                this.signatureTypeField = value;

            }
        }

        public string StatusField {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;

            }
        }

        public string SubscriptionTypeIDField {
            get {
                return this.subscriptionTypeIDField;
            }
            set {
                this.subscriptionTypeIDField = value;

            }
        }

        public string TeamCheckField {
            get {
                return this.teamCheckField;
            }
            set {
                this.teamCheckField = value;

            }
        }

        public string TeamDocsField {
            get {
                return this.teamDocsField;
            }
            set {
                this.teamDocsField = value;

            }
        }

        public string TeamIDField {
            get {
                return this.teamIDField;
            }
            set {
                this.teamIDField = value;

            }
        }

        public string UserEmailField {
            get {
                return this.userEmailField;
            }
            set {
                this.userEmailField = value;

            }
        }

        public string UserFirstNameField {
            get {
                return this.userFirstNameField;
            }
            set {
                this.userFirstNameField = value;

            }
        }

        public string UserFullNameField {
            get {
                return this.userFullNameField;
            }
            set {
                this.userFullNameField = value;

            }
        }

        public string UserIDField {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;

            }
        }

        public string UserLastNameField {
            get {
                return this.userLastNameField;
            }
            set {
                this.userLastNameField = value;

            }
        }
    }

    /// <summary>
    /// Carries only the session Token. GetVersionResponse returns the version text.
    /// </summary>
    public class GetVersionRequest  {

        private Token tokenField;

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class GetVersionResponse  {

        private string resultField;

        /// <summary>
        /// Kept as text, so comparing versions needs parsing. Plain string comparison would rank
        /// "1.10" below "1.9".
        /// </summary>
        private string versionNumberField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public string VersionNumberField {
            get {
                return this.versionNumberField;
            }
            set {
                this.versionNumberField = value;

            }
        }
    }

    /// <summary>
    /// Places one initials image on a page. Page, position and size are longs, while the image
    /// itself is a string with a long image type. SigningCeremonyRequest carries a list of these,
    /// one per initials box.
    /// </summary>
    public class InitialFields  {

        /// <summary>
        /// Numeric placement values are longs here, whereas DocPrepperRequest and
        /// Workflowuserfieldsfield carry the same kind of values as strings. All default to 0 when
        /// unset.
        /// </summary>
        private long initialHField;

        /// <summary>
        /// The initials image as a string. Nothing here encodes or checks it.
        /// </summary>
        private string initialImageField;

        /// <summary>
        /// The image type is a bare long with no enum, so any value is accepted here without a
        /// range check.
        /// </summary>
        private long initialImageTypeField;

        /// <summary>
        /// A long page number, while DocPrepperRequest uses an int, so a value above int.MaxValue
        /// cannot be copied across.
        /// </summary>
        private long initialPageField;

        private long initialWField;

        private long initialXField;

        private long initialYField;

        public long InitialHField {
            get {
                return this.initialHField;
            }
            set {
                this.initialHField = value;
            }
        }

        public string InitialImageField {
            get {
                return this.initialImageField;
            }
            set {
                this.initialImageField = value;
            }
        }

        public long InitialImageTypeField {
            get {
                return this.initialImageTypeField;
            }
            set {
                this.initialImageTypeField = value;
            }
        }

        public long InitialPageField {
            get {
                return this.initialPageField;
            }
            set {
                this.initialPageField = value;
            }
        }

        public long InitialWField {
            get {
                return this.initialWField;
            }
            set {
                this.initialWField = value;
            }
        }

        public long InitialXField {
            get {
                return this.initialXField;
            }
            set {
                this.initialXField = value;
            }
        }

        public long InitialYField {
            get {
                return this.initialYField;
            }
            set {
                this.initialYField = value;
            }
        }
    }

    /// <summary>
    /// Starts the flow for one document. The id goes out as a string, but InitiateFlowResponse
    /// returns it as an int.
    /// </summary>
    public class InitiateFlowRequest {

        /// <summary>
        /// Text, so an int id from CreateWorkflowResponse must be converted before assignment, for
        /// example 42 becoming "42".
        /// </summary>
        private string docIDField;

        private Token tokenField;

        public string DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns the document id as an int together with the result text.
    /// </summary>
    public class InitiateFlowResponse {

        private int docIDField;

        private string resultField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Sends a user name and password in plain string properties. LoginResponse returns the result
    /// text and the Token that later requests embed.
    /// </summary>
    public class LoginRequest  {

        /// <summary>
        /// The password is held as an ordinary string for as long as this object lives, and nothing
        /// here clears it.
        /// </summary>
        private string passwordField;

        private string userNameField;

        public string PasswordField {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;

            }
        }

        public string UserNameField
        {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;

            }
        }
    }

    /// <summary>
    /// ResultField describes the outcome, and TokenField is the Token to keep. TokenField may be
    /// null when the result reports a failure, so check it before use.
    /// </summary>
    public class LoginResponse  {

        private string resultField;

        private Token tokenField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public Token TokenField
        {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// TokenField here is a string, not a Token, so the caller passes the token text held in
    /// Token.TokenField rather than the whole object.
    /// </summary>
    public class LogoutRequest  {

        private string tokenField;

        public string TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns result text and a Token object, even though the request sent only the token string.
    /// </summary>
    public class LogoutResponse  {

        private string resultField;

        private Token tokenField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// One row of GetPendingDocumentsResponse. PriorityField is text while PriorityRatingField is
    /// an int, and DateRequestedField is text rather than a DateTime.
    /// </summary>
    public class PendingDocumentsListField {

        private string actionRequiredField;

        private string activityField;

        private string dateRequestedField;

        /// <summary>
        /// An int id that can be passed straight to GetDocRequest or RejectDocumentRequest, which
        /// use the same type.
        /// </summary>
        private int docIDField;

        private string documentNameField;

        /// <summary>
        /// A bool that defaults to false, so a row deserialized without this key reads as having no
        /// fields.
        /// </summary>
        private bool hasFieldsField;

        /// <summary>
        /// An int that defaults to 0 when absent. Nothing here relates it to page numbers used in
        /// other requests.
        /// </summary>
        private int pageCountField;

        private string priorityField;

        /// <summary>
        /// The numeric counterpart of PriorityField. Sort by this int rather than by the text,
        /// since text sorting would put "10" before "9".
        /// </summary>
        private int priorityRatingField;

        private string requestedByField;

        private string requestedUserEmailField;

        private string statusField;

        public string ActionRequiredField {
            get {
                return this.actionRequiredField;
            }
            set {
                this.actionRequiredField = value;

            }
        }

        public string ActivityField {
            get {
                return this.activityField;
            }
            set {
                this.activityField = value;

            }
        }

        public string DateRequestedField {
            get {
                return this.dateRequestedField;
            }
            set {
                this.dateRequestedField = value;

            }
        }

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string DocumentNameField {
            get {
                return this.documentNameField;
            }
            set {
                this.documentNameField = value;

            }
        }

        public bool HasFieldsField {
            get {
                return this.hasFieldsField;
            }
            set {
                this.hasFieldsField = value;

            }
        }

        public int PageCountField {
            get {
                return this.pageCountField;
            }
            set {
                this.pageCountField = value;

            }
        }

        public string PriorityField {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;

            }
        }

        public int PriorityRatingField {
            get {
                return this.priorityRatingField;
            }
            set {
                this.priorityRatingField = value;

            }
        }

        public string RequestedByField {
            get {
                return this.requestedByField;
            }
            set {
                this.requestedByField = value;

            }
        }

        public string RequestedUserEmailField {
            get {
                return this.requestedUserEmailField;
            }
            set {
                this.requestedUserEmailField = value;

            }
        }

        public string StatusField {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;

            }
        }
    }

    /// <summary>
    /// One template entry in GetTemplateListResponse: its name, a description and its int id.
    /// </summary>
    public class PrepperTemplateInformation  {

        private string nameField;

        private string templateDescriptionField;

        /// <summary>
        /// An int id that defaults to 0 when the response omits it.
        /// </summary>
        private int prepperTemplateIDField;

        public string NameField {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;

            }
        }

        public string TemplateDescriptionField {
            get {
                return this.templateDescriptionField;
            }
            set {
                this.templateDescriptionField = value;

            }
        }

        public int PrepperTemplateIDField {
            get {
                return this.prepperTemplateIDField;
            }
            set {
                this.prepperTemplateIDField = value;

            }
        }
    }

    /// <summary>
    /// Rejects one document by int id with a free-text reason. RejectDocumentResponse returns only
    /// a result text.
    /// </summary>
    public class RejectDocumentRequest  {

        private int docIDField;

        /// <summary>
        /// Sent as given. It may be null or empty, since nothing here requires a reason.
        /// </summary>
        private string rejectReasonField;

        private Token tokenField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string RejectReasonField {
            get {
                return this.rejectReasonField;
            }
            set {
                this.rejectReasonField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    public class RejectDocumentResponse  {

        private string resultField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Same row layout as PendingDocumentsListField, except that ProgressField replaces
    /// HasFieldsField, PageCountField and PriorityRatingField. Its document id is a long under the
    /// key DocIDField, and every member carries an explicit JSON key.
    /// </summary>
    public class SharedWithMeFieldsField {
        [JsonPropertyAttribute("ActionRequiredField")]
        public string ActionRequiredField {
            get;
            set;
        }

        [JsonPropertyAttribute("ActivityField")]
        public string ActivityField {
            get;
            set;
        }

        [JsonPropertyAttribute("DateRequestedField")]
        public string DateRequestedField {
            get;
            set;
        }

        /// <summary>
        /// A long, so an id such as 3000000000 fits here but is larger than 2147483647 and cannot
        /// be stored in the int DocIDField of GetDocRequest without overflow.
        /// </summary>
        [JsonPropertyAttribute("DocIDField")]
        public long DocIdField {
            get;
            set;
        }

        [JsonPropertyAttribute("DocumentNameField")]
        public string DocumentNameField {
            get;
            set;
        }

        [JsonPropertyAttribute("PriorityField")]
        public string PriorityField {
            get;
            set;
        }

        /// <summary>
        /// Progress is text, so any percentage or step count it holds must be parsed by the caller.
        /// </summary>
        [JsonPropertyAttribute("ProgressField")]
        public string ProgressField {
            get;
            set;
        }

        [JsonPropertyAttribute("RequestedByField")]
        public string RequestedByField {
            get;
            set;
        }

        [JsonPropertyAttribute("RequestedUserEmailField")]
        public string RequestedUserEmailField {
            get;
            set;
        }

        [JsonPropertyAttribute("StatusField")]
        public string StatusField {
            get;
            set;
        }
    }

    /// <summary>
    /// Signs a document by string id, with a reason, a location as latitude and longitude text, and
    /// login credentials alongside the Token. WorkflowSignRequest has the same members plus an int
    /// time-zone offset.
    /// </summary>
    public class SignerRequest  {

        private string docIDField;

        /// <summary>
        /// Coordinates are text, so their number format is fixed by whoever builds the string. A
        /// culture that writes "1,5" instead of "1.5" changes what is sent.
        /// </summary>
        private string latitudeField;

        /// <summary>
        /// The signer's password travels as a plain string inside the request, next to the user
        /// name.
        /// </summary>
        private string loginPasswordField;

        private string loginUserNameField;

        private string longitudeField;

        private string signReasonField;

        private Token tokenField;

        public string DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string LatitudeField {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;

            }
        }

        public string LoginPasswordField {
            get {
                return this.loginPasswordField;
            }
            set {
                this.loginPasswordField = value;

            }
        }

        public string LoginUserNameField
        {
            get {
                return this.loginUserNameField;
            }
            set {
                this.loginUserNameField = value;

            }
        }

        public string LongitudeField {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;

            }
        }

        public string SignReasonField {
            get {
                return this.signReasonField;
            }
            set {
                this.signReasonField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns only the service's result text.
    /// </summary>
    public class SignerResponse  {

        private string resultField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Describes a complete signing in one request: the document and its name, the signer's
    /// identity and login, the signature image with its page, box and caption options, and lists of
    /// checkbox, initials and text fields to fill. The four Include flags each default to false, so
    /// a caller that sets none of them sends false for every caption option.
    /// </summary>
    public class SigningCeremonyRequest  {

        /// <summary>
        /// A list of CheckboxFields that is null unless assigned, the same as the initials and text
        /// field lists.
        /// </summary>
        private System.Collections.Generic.List<CheckboxFields> checkboxFieldsListField;

        private string docField;

        private string docNameField;

        /// <summary>
        /// One InitialFields entry per initials box. An empty list and a null list both mean that
        /// no initials are sent, though they serialize differently.
        /// </summary>
        private System.Collections.Generic.List<InitialFields> initialFieldsListField;

        private string loginPasswordField;

        private string loginUserNameField;

        /// <summary>
        /// Signature box values are longs like those in InitialFields and TextFields, and all
        /// default to 0 when unset.
        /// </summary>
        private long signatureHField;

        /// <summary>
        /// The signature image as a string, paired with the numeric SignatureImageTypeField.
        /// </summary>
        private string signatureImageField;

        /// <summary>
        /// One of four caption switches. Each is an independent bool, so any combination can be
        /// sent.
        /// </summary>
        private bool signatureImageIncludeBorderField;

        private bool signatureImageIncludeReasonField;

        private bool signatureImageIncludeSignedByField;

        private bool signatureImageIncludeSignedDateField;

        /// <summary>
        /// A bare long image type with no enum, like InitialImageTypeField.
        /// </summary>
        private long signatureImageTypeField;

        private long signaturePageField;

        private long signatureWField;

        private long signatureXField;

        private long signatureYField;

        private string signerEmailField;

        private string signerFullNameField;

        private string signerIdentificationNumberField;

        /// <summary>
        /// The signer's location is a single text value here, unlike the separate latitude and
        /// longitude strings in SignerRequest.
        /// </summary>
        private string signerLocationField;

        private string signerMobileNumberField;

        private string signerReasonField;

        /// <summary>
        /// Both trust strings are passed through unchanged, since nothing here checks them.
        /// </summary>
        private string signerTrustOriginField;

        private string signerTrustReferenceField;

        /// <summary>
        /// TextFields entries, each with its own page and position, so one request can fill text on
        /// several pages.
        /// </summary>
        private System.Collections.Generic.List<TextFields> textFieldsListField;

        public System.Collections.Generic.List<CheckboxFields> CheckboxFieldsListField {
            get {
                return this.checkboxFieldsListField;
            }
            set {
                this.checkboxFieldsListField = value;
            }
        }

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public string DocNameField {
            get {
                return this.docNameField;
            }
            set {
                this.docNameField = value;

            }
        }

        public System.Collections.Generic.List<InitialFields> InitialFieldsListField {
            get {
                return this.initialFieldsListField;
            }
            set {
                this.initialFieldsListField = value;
            }
        }

        public string LoginPasswordField {
            get {
                return this.loginPasswordField;
            }
            set {
                this.loginPasswordField = value;

            }
        }

        public string LoginUserNameField {
            get {
                return this.loginUserNameField;
            }
            set {
                this.loginUserNameField = value;

            }
        }

        public long SignatureHField {
            get {
                return this.signatureHField;
            }
            set {
                this.signatureHField = value;
            }
        }

        public string SignatureImageField {
            get {
                return this.signatureImageField;
            }
            set {
                this.signatureImageField = value;
            }
        }

        public bool SignatureImageIncludeBorderField {
            get {
                return this.signatureImageIncludeBorderField;
            }
            set {
                this.signatureImageIncludeBorderField = value;
            }
        }

        public bool SignatureImageIncludeReasonField {
            get {
                return this.signatureImageIncludeReasonField;
            }
            set {
                this.signatureImageIncludeReasonField = value;
            }
        }

        public bool SignatureImageIncludeSignedByField {
            get {
                return this.signatureImageIncludeSignedByField;
            }
            set {
                this.signatureImageIncludeSignedByField = value;
            }
        }

        public bool SignatureImageIncludeSignedDateField {
            get {
                return this.signatureImageIncludeSignedDateField;
            }
            set {
                this.signatureImageIncludeSignedDateField = value;
            }
        }

        public long SignatureImageTypeField {
            get {
                return this.signatureImageTypeField;
            }
            set {
                this.signatureImageTypeField = value;
            }
        }

        public long SignaturePageField {
            get {
                return this.signaturePageField;
            }
            set {
                this.signaturePageField = value;
            }
        }

        public long SignatureWField {
            get {
                return this.signatureWField;
            }
            set {
                this.signatureWField = value;
            }
        }

        public long SignatureXField {
            get {
                return this.signatureXField;
            }
            set {
                this.signatureXField = value;
            }
        }

        public long SignatureYField {
            get {
                return this.signatureYField;
            }
            set {
                this.signatureYField = value;
            }
        }

        public string SignerEmailField {
            get {
                return this.signerEmailField;
            }
            set {
                this.signerEmailField = value;

            }
        }

        public string SignerFullNameField {
            get {
                return this.signerFullNameField;
            }
            set {
                this.signerFullNameField = value;

            }
        }

        public string SignerIdentificationNumberField {
            get {
                return this.signerIdentificationNumberField;
            }
            set {
                this.signerIdentificationNumberField = value;

            }
        }

        public string SignerLocationField {
            get {
                return this.signerLocationField;
            }
            set {
                this.signerLocationField = value;

            }
        }

        public string SignerMobileNumberField {
            get {
                return this.signerMobileNumberField;
            }
            set {
                this.signerMobileNumberField = value;

            }
        }

        public string SignerReasonField {
            get {
                return this.signerReasonField;
            }
            set {
                this.signerReasonField = value;

            }
        }

        public string SignerTrustOriginField {
            get {
                return this.signerTrustOriginField;
            }
            set {
                this.signerTrustOriginField = value;

            }
        }

        public string SignerTrustReferenceField {
            get {
                return this.signerTrustReferenceField;
            }
            set {
                this.signerTrustReferenceField = value;

            }
        }

        public System.Collections.Generic.List<TextFields> TextFieldsListField {
            get {
                return this.textFieldsListField;
            }
            set {
                this.textFieldsListField = value;
            }
        }
    }

    /// <summary>
    /// CeremonyIdField is a long, wider than the int document ids used elsewhere.
    /// SignedDocumentField returns the signed document as a string.
    /// </summary>
    public class SigningCeremonyResponse  {

        private long ceremonyIdField;

        private string resultField;

        /// <summary>
        /// The signed document in the same string form the request used for DocField.
        /// </summary>
        private string signedDocumentField;

        public long CeremonyIdField {
            get {
                return this.ceremonyIdField;
            }
            set {
                this.ceremonyIdField = value;
            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public string SignedDocumentField {
            get {
                return this.signedDocumentField;
            }
            set {
                this.signedDocumentField = value;

            }
        }
    }

    /// <summary>
    /// A key/value pair of strings used as list elements. A list of these keeps order and allows
    /// repeated keys, which a Dictionary would not.
    /// </summary>
    public class SigningDictionary  {

        private string keyField;

        private string valueField;

        public string KeyField {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;

            }
        }

        public string ValueField {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;

            }
        }
    }

    /// <summary>
    /// One text value placed on a page. Page and box are longs defaulting to 0, and the value
    /// itself is the only string member.
    /// </summary>
    public class TextFields  {

        private long textFieldHField;

        private long textFieldPageField;

        private string textFieldValueField;

        private long textFieldWField;

        private long textFieldXField;

        private long textFieldYField;

        public long TextFieldHField {
            get {
                return this.textFieldHField;
            }
            set {
                this.textFieldHField = value;
            }
        }

        public long TextFieldPageField {
            get {
                return this.textFieldPageField;
            }
            set {
                this.textFieldPageField = value;
            }
        }

        /// <summary>
        /// The text to place. It is sent as given, and null when unset.
        /// </summary>
        public string TextFieldValueField {
            get {
                return this.textFieldValueField;
            }
            set {
                this.textFieldValueField = value;

            }
        }

        public long TextFieldWField {
            get {
                return this.textFieldWField;
            }
            set {
                this.textFieldWField = value;
            }
        }

        public long TextFieldXField {
            get {
                return this.textFieldXField;
            }
            set {
                this.textFieldXField = value;
            }
        }

        public long TextFieldYField {
            get {
                return this.textFieldYField;
            }
            set {
                this.textFieldYField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as LoginResponse: a result text and a Token that can replace the one the caller
    /// holds.
    /// </summary>
    public class TokenValidateResponse  {

        private string resultField;

        private Token tokenField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }



    /// <summary>
    /// Builds a whole workflow in one request. It takes the document and scheduling options shared
    /// with CreateWorkflowRequest, a custom message in place of MessageField, two email switches,
    /// and a list of Workflowuserslistfield entries, one per participant, each carrying its own
    /// placed fields.
    /// </summary>
    public class UltimateSignerRequest  {

        private int autoRemindField;

        /// <summary>
        /// Takes the place of MessageField in CreateWorkflowRequest, so code that copies between
        /// the two must map one name onto the other.
        /// </summary>
        private string customMessageField;

        private string docField;

        private string docNameField;

        private System.DateTime dueDateField;

        private int extensionField;

        private int priorityField;

        private int sLAField;

        /// <summary>
        /// Both email switches are bools that default to false, so no email option is requested
        /// unless the caller sets one.
        /// </summary>
        private bool sendFirstEmailField;

        private bool sendWorkflowEmailsField;

        private Token tokenField;

        /// <summary>
        /// Participants in list order, since a List keeps insertion order. The list is null until
        /// assigned, and every element carries its own field list.
        /// </summary>
        private System.Collections.Generic.List<Workflowuserslistfield> workflowUsersListField;

        public int AutoRemindField {
            get {
                return this.autoRemindField;
            }
            set {
                this.autoRemindField = value;

            }
        }

        public string CustomMessageField {
            get {
                return this.customMessageField;
            }
            set {
                this.customMessageField = value;

            }
        }

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public string DocNameField {
            get {
                return this.docNameField;
            }
            set {
                this.docNameField = value;

            }
        }

        public System.DateTime DueDateField {
            get {
                return this.dueDateField;
            }
            set {
                this.dueDateField = value;

            }
        }

        public int ExtensionField {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;

            }
        }

        public int PriorityField {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;

            }
        }

        public int SLAField {
            get {
                return this.sLAField;
            }
            set {
                this.sLAField = value;

            }
        }

        public bool SendFirstEmailField {
            get {
                return this.sendFirstEmailField;
            }
            set {
                this.sendFirstEmailField = value;

            }
        }

        public bool SendWorkflowEmailsField {
            get {
                return this.sendWorkflowEmailsField;
            }
            set {
                this.sendWorkflowEmailsField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }

        public System.Collections.Generic.List<Workflowuserslistfield> WorkflowUsersListField {
            get {
                return this.workflowUsersListField;
            }
            set {
                this.workflowUsersListField = value;
            }
        }
    }

    /// <summary>
    /// Returns the document content, its int id, the result text and a separate status text.
    /// </summary>
    public class UltimateSignerResponse  {

        private string docField;

        private int docIDField;

        private string resultField;

        /// <summary>
        /// Status is separate from ResultField, so a caller reading only one of them can miss what
        /// the other reports.
        /// </summary>
        private string statusField;

        public string DocField {
            get {
                return this.docField;
            }
            set {
                this.docField = value;

            }
        }

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public string StatusField {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }

    /// <summary>
    /// Asks whether a newer build exists, sending the app name, platform and current version
    /// together with the LorriNex version. Unlike most requests, it carries no Token.
    /// </summary>
    public class UpdateRequest  {
        public string AppName {
            get;
            set;
        }

        /// <summary>
        /// A PlatformType enum that defaults to its 0 value when unset. UpdateResponse echoes the
        /// same type.
        /// </summary>
        public LorriNex.Core.Enums.CommonEnums.PlatformType PlatformType {
            get;
            set;
        }

        /// <summary>
        /// Both versions are strings, so any comparison against UpdateResponse.Version has to parse
        /// them first.
        /// </summary>
        public string CurrentVersion {
            get;
            set;
        }

        public string LorriNexVersion {
            get;
            set;
        }
    }

    /// <summary>
    /// Describes an available build: its name, platform, version, download address and the minimum
    /// LorriNex version it needs, plus two icons held as strings that callers decode themselves.
    /// </summary>
    public class UpdateResponse  {

        public string AppName {
            get;
            set;
        }

        public string UpdateUrl {
            get;
            set;
        }

        public string Version {
            get;
            set;
        }

        public LorriNex.Core.Enums.CommonEnums.PlatformType PlatformType {
            get;
            set;
        }

        /// <summary>
        /// A minimum version as text. Compare it numerically against LorriNexVersion from the
        /// request, not as a string.
        /// </summary>
        public string LorriNexMinVer {
            get;
            set;
        }

        /// <summary>
        /// The normal and disabled icons are separate strings, and either may be null if the
        /// response omits it.
        /// </summary>
        public string IconB64 {
            get;
            set;
        }

        public string IconDisabledB64 {
            get;
            set;
        }
    }

    /// <summary>
    /// Same two members as LoginRequest, and UserLoginResponse mirrors LoginResponse.
    /// </summary>
    public class UserLoginRequest  {

        private string passwordField;

        private string userNameField;

        public string PasswordField {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;

            }
        }

        public string UserNameField {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;

            }
        }
    }

    /// <summary>
    /// Returns result text and a Token, the same pair LoginResponse carries.
    /// </summary>
    public class UserLoginResponse  {

        private string resultField;

        private Token tokenField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Like LogoutRequest, it takes the token text as a string rather than a Token object.
    /// </summary>
    public class UserLogoutRequest  {

        private string tokenField;

        public string TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Result text plus a Token object, like LogoutResponse.
    /// </summary>
    public class UserLogoutResponse  {

        private string resultField;

        private Token tokenField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Signs a workflow document. It has the same members as SignerRequest plus
    /// TimeZoneOffsetField.
    /// </summary>
    public class WorkflowSignRequest  {

        private string docIDField;

        private string latitudeField;

        private string loginPasswordField;

        private string loginUserNameField;

        private string longitudeField;

        private string signReasonField;

        /// <summary>
        /// An int offset with no unit stated here. It is sent as 0 when unset, which is
        /// indistinguishable from a real zero offset.
        /// </summary>
        private int timeZoneOffsetField;

        private Token tokenField;

        public string DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string LatitudeField {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;

            }
        }

        public string LoginPasswordField {
            get {
                return this.loginPasswordField;
            }
            set {
                this.loginPasswordField = value;

            }
        }

        public string LoginUserNameField
        {
            get {
                return this.loginUserNameField;
            }
            set {
                this.loginUserNameField = value;

            }
        }

        public string LongitudeField {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;

            }
        }

        public string SignReasonField {
            get {
                return this.signReasonField;
            }
            set {
                this.signReasonField = value;

            }
        }

        public int TimeZoneOffsetField {
            get {
                return this.timeZoneOffsetField;
            }
            set {
                this.timeZoneOffsetField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns only the service's result text.
    /// </summary>
    public class WorkflowSignResponse  {

        private string resultField;

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }
    }

    /// <summary>
    /// Describes one participant step for the document DocIDField: contact details, an int action
    /// and an int proxy setting. Both ints are bare numbers, so any value is accepted here without
    /// a range check.
    /// </summary>
    public class WorkflowStepRequest  {

        /// <summary>
        /// An int here, while Flowstepsfield reports a step's action as a string.
        /// </summary>
        private int actionField;

        /// <summary>
        /// The phone number is plain text with no format check.
        /// </summary>
        private string cellField;

        private int docIDField;

        private string emailField;

        private string firstNameField;

        private string lastNameField;

        /// <summary>
        /// An int rather than a bool, the same as AllowProxyField in Workflowuserslistfield.
        /// </summary>
        private int proxyAllowedField;

        private Token tokenField;

        public int ActionField {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;

            }
        }

        public string CellField {
            get {
                return this.cellField;
            }
            set {
                this.cellField = value;

            }
        }

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public string EmailField {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;

            }
        }

        public string FirstNameField {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;

            }
        }

        public string LastNameField {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;

            }
        }

        public int ProxyAllowedField {
            get {
                return this.proxyAllowedField;
            }
            set {
                this.proxyAllowedField = value;

            }
        }

        public Token TokenField {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;

            }
        }
    }

    /// <summary>
    /// Returns the document and flow ids and the flow's steps as an array of the nested
    /// Flowstepsfield type.
    /// </summary>
    public class WorkflowStepResponse  {

        private int docIDField;

        private int flowIDField;

        /// <summary>
        /// Written with its full path because the element type is declared inside this class. Code
        /// outside it must name WorkflowStepResponse.Flowstepsfield.
        /// </summary>
        private LorriNex.Core.APIModels.WorkflowStepResponse.Flowstepsfield[] flowStepsField;

        private string resultField;

        public int DocIDField {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;

            }
        }

        public int FlowIDField {
            get {
                return this.flowIDField;
            }
            set {
                this.flowIDField = value;

            }
        }

        public LorriNex.Core.APIModels.WorkflowStepResponse.Flowstepsfield[] FlowStepsField {
            get {
                return this.flowStepsField;
            }
            set {
                this.flowStepsField = value;
            }
        }

        public string ResultField {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;

            }
        }

        /// <summary>
        /// One step of a flow. ActionField is a string here, whereas WorkflowStepRequest sends the
        /// action as an int, so matching a step to the request that created it needs a conversion.
        /// </summary>
        public class Flowstepsfield  
        {

            private string actionField;

            private string emailField;

            /// <summary>
            /// Each step repeats the FlowIDField of the enclosing response, so the two can be
            /// compared to check that a step belongs to that flow.
            /// </summary>
            private int flowIDField;

            public string ActionField {
                get {
                    return this.actionField;
                }
                set {
                    this.actionField = value;

                }
            }

            public string EmailField {
                get {
                    return this.emailField;
                }
                set {
                    this.emailField = value;

                }
            }

            public int FlowIDField {
                get {
                    return this.flowIDField;
                }
                set {
                    this.flowIDField = value;

                }
            }
        }
    }

    /// <summary>
    /// One placed field for a workflow participant. FieldTypeField is an int, while page is an int
    /// and position, size and value are strings, so it differs from DocPrepperRequest mainly in the
    /// field type's data type.
    /// </summary>
    public class Workflowuserfieldsfield  
    {

        /// <summary>
        /// An int field type, where DocPrepperRequest uses a string, so values are not
        /// interchangeable without a mapping.
        /// </summary>
        private int fieldTypeField;

        private string heightField;

        private int pageNumberField;

        /// <summary>
        /// The field's prefilled value as text. It is null when not set.
        /// </summary>
        private string valueField;

        private string widthField;

        private string xCoordinateField;

        private string yCoordinateField;

        public int FieldTypeField {
            get {
                return this.fieldTypeField;
            }
            set {
                this.fieldTypeField = value;

            }
        }

        public string HeightField {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;

            }
        }

        public int PageNumberField {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;

            }
        }

        public string ValueField {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;

            }
        }

        public string WidthField {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;

            }
        }

        public string XCoordinateField {
            get {
                return this.xCoordinateField;
            }
            set {
                this.xCoordinateField = value;

            }
        }

        public string YCoordinateField {
            get {
                return this.yCoordinateField;
            }
            set {
                this.yCoordinateField = value;

            }
        }
    }

    /// <summary>
    /// One participant in UltimateSignerRequest: how to contact them, whether to auto-sign, the
    /// proxy setting, a location and reason, a password, and the fields they fill. The order of
    /// these entries in the list is the order in which they are sent.
    /// </summary>
    public class Workflowuserslistfield {

        private int actionField;

        private int allowProxyField;

        /// <summary>
        /// A bool that defaults to false, so auto-signing is off unless set.
        /// </summary>
        private bool autoSignField;

        private string emailAddressField;

        private string latitudeField;

        private string longitudeField;

        private string mobileNumberField;

        private string signReasonField;

        /// <summary>
        /// Held as a plain string in the request, next to the participant's other details.
        /// </summary>
        private string signerPasswordField;

        private string userFullNameField;

        /// <summary>
        /// The participant's placed fields. The list is null until assigned, and an empty list
        /// sends no fields for this participant.
        /// </summary>
        private System.Collections.Generic.List<Workflowuserfieldsfield> workflowUserFieldsField;

        public int ActionField {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;

            }
        }

        public int AllowProxyField {
            get {
                return this.allowProxyField;
            }
            set {
                this.allowProxyField = value;

            }
        }

        public bool AutoSignField {
            get {
                return this.autoSignField;
            }
            set {
                this.autoSignField = value;

            }
        }

        public string EmailAddressField {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;

            }
        }

        public string LatitudeField {
            get {
                return this.latitudeField;
            }
            set {
                this.latitudeField = value;

            }
        }

        public string LongitudeField {
            get {
                return this.longitudeField;
            }
            set {
                this.longitudeField = value;

            }
        }

        public string MobileNumberField {
            get {
                return this.mobileNumberField;
            }
            set {
                this.mobileNumberField = value;

            }
        }

        public string SignReasonField {
            get {
                return this.signReasonField;
            }
            set {
                this.signReasonField = value;

            }
        }

        public string SignerPasswordField {
            get {
                return this.signerPasswordField;
            }
            set {
                this.signerPasswordField = value;

            }
        }

        public string UserFullNameField {
            get {
                return this.userFullNameField;
            }
            set {
                this.userFullNameField = value;

            }
        }

        public System.Collections.Generic.List<Workflowuserfieldsfield> WorkflowUserFieldsField {
            get {
                return this.workflowUserFieldsField;
            }
            set {
                this.workflowUserFieldsField = value;
            }
        }
    }
}
#pragma warning restore
