/*
 * Refit contract for the LorriNex server. ApiHelper.GetLorriNexApi turns it into a client whose
 * HttpClient base address is the configured server URL. Each method is a POST under /homeapi/, and
 * its response body is deserialized into the named response model. Awaiting a call throws Refit's
 * ApiException when the HTTP status is not a success, and it fails when the HttpClient timeout set
 * by ApiHelper runs out.
 */
using System;
using System.Threading.Tasks;
using Refit;
using LorriNex.Core.APIModels;

namespace LorriNex.Core.Interfaces
{
    /// <summary>
    /// Interface of the API methods of the LorriNex server. The application name, its version and
    /// the install id travel as query parameters beside each request body.
    /// </summary>
    public interface ILorriNexApi
    {
        /// <summary>
        /// The path is relative to the base address. ApiHelper trims the trailing '/' from that
        /// address, which keeps a single slash between the two parts.
        /// </summary>
        [Post("/homeapi/Login")]
        Task<LoginResponse> Login(LoginRequest request, string appName, string appVersion, Guid installId);

        /// <summary>
        /// LicenseUtils.Login calls this right after a successful Login, passing the login's token
        /// object.
        /// </summary>
        [Post("/homeapi/GetUserInfo")]
        Task<GetUserInfoResponse> GetUserInfo(GetUserInfoRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetVersion")]
        Task<GetVersionResponse> GetVersion(GetVersionRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetPendingDocuments")]
        Task<GetPendingDocumentsResponse> GetPendingDocuments(GetPendingDocumentsRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetCompletedInfoValues")]
        Task<GetCompletedInfoValuesResponse> GetCompletedInfoValues(GetCompletedInfoValuesRequest request, string appName, string appVersion, Guid installId);

        /// <summary>
        /// The responses of this call, ApproveDocument and RejectDocument are the types that
        /// IDocumentActionsCallback receives.
        /// </summary>
        [Post("/homeapi/WorkflowSign")]
        Task<WorkflowSignResponse> WorkflowSign(WorkflowSignRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/ApproveDocument")]
        Task<ApproveDocumentResponse> ApproveDocument(ApproveDocumentRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/RejectDocument")]
        Task<RejectDocumentResponse> RejectDocument(RejectDocumentRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetNotifications")]
        Task<GetNotificationsResponse> GetNotifications(GetNotificationsRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetDoc")]
        Task<GetDocResponse> GetDoc(GetDocRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetDocumentAudit")]
        Task<GetDocumentAuditResponse> GetDocumentAudit(GetDocumentAuditRequest request, string appName, string appVersion, Guid installId);

        [Post("/homeapi/GetDocumentThumbnail")]
        Task<GetDocumentThumbnailResponse> GetDocumentThumbnail(GetDocumentThumbnailRequest request, string appName, string appVersion, Guid installId);

        /// <summary>
        /// ValidateLicense compares ResultField to "success", ignoring case, and then matches
        /// AccountTypeField against the allowed account types.
        /// </summary>
        [Post("/homeapi/GetLicenseValidateValues")]
        Task<GetLicenseValidateValuesResponse> GetLicenseValidateValues(GetLicenseValidateValuesRequest request, string appName, string appVersion, Guid installId);
    }
}
