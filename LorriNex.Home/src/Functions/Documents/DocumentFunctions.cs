/*
 * Keeps a local database copy of the signed-in user's pending and completed documents in step with
 * the server, and sends sign, approve and reject actions for single documents. The two public list
 * methods can pull fresh lists from the server through private sync helpers, then save the context
 * and read the non-outdated rows for the current email. Syncing never deletes rows: entries
 * missing from the server reply are flagged Outdated, matching entries are overwritten and new
 * ones are added. The action methods report every outcome, including thrown errors, through the
 * optional callback rather than by return value or exception.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using ReactiveUI;
using LorriNex.Core.APIModels;
using LorriNex.Core.Functions;
using LorriNex.Home.Core.Data;
using LorriNex.Home.Core.Data.Entities;
using System.Linq;
using LorriNex.Home.Interfaces;
using LorriNex.Core.Models.Configs;
using LorriNex.Translations;

namespace LorriNex.Home.Functions.Documents
{
    public static class DocumentFunctions
    {

             public static async Task<List<PendingDocumentEntity>> GetPendingUserDocs(bool online = false)
        {
            var dbContext = Bootstrapper.Resolve<HomeDbContext>();
            var pendingDocs = new List<PendingDocumentEntity>();
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            // Logs in again when the stored email is not valid or the token has expired; the login
            // result is not checked, so the code below runs either way.
            if (!config.UserInfo.Email.IsEmail() || config.UserInfo.TokenExpiry < DateTime.Now)
            {
                await LicenseUtils.Login(config);
            }

            // The single & does not short-circuit, so the connectivity check runs even when online
            // is false; syncing happens only when both are true.
            if (NetworkUtils.CheckForInternetConnection() & online)
            {
                await GetOnlinePendingUserDocs(config, dbContext);
            }

            // Saves whatever the sync staged, such as the Update calls on existing rows, before
            // reading back.
            await dbContext.SaveChangesAsync();
            try
            {
                // Only rows still current for this user are read, so rows flagged Outdated by the
                // sync stay in the table but are not returned.
                pendingDocs.AddRange(dbContext.UserPendingDocs.Where(e => e.Outdated == false && e.UserEmailField == config.UserInfo.Email));
            }
            catch (Exception ex)
            {
                // If reading fails, the whole local database is dropped and rebuilt empty, and the
                // list keeps whatever was read before the failure.
                await dbContext.Database.EnsureDeletedAsync();
                await dbContext.Database.EnsureCreatedAsync();
            }
            

            // Highest document id first, so with ids 7, 12 and 3 the order is 12, 7, 3.
            return pendingDocs.OrderByDescending(entity => entity.DocIDField).ToList();
        }

        private static async Task GetOnlinePendingUserDocs(LorriNexConfig config, HomeDbContext dbContext)
        {
            var pendingDocsRequest = new GetPendingDocumentsRequest
            {
                TokenField = config.UserInfo.TokenField
            };

            // The entry assembly name and version go with every call, falling back to empty
            // strings when they cannot be read.
            var response = await ApiHelper.GetLorriNexApi().GetPendingDocuments(pendingDocsRequest,Assembly.GetEntryAssembly()?.GetName().Name ?? "",Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", Bootstrapper.Resolve<LorriNexConfig>().InstallId);


            // Lowercased, so "Success" and "No Documents" also pass; any other result leaves the
            // local table untouched.
            if (response.ResultField.ToLower() != "success" &&
                                                response.ResultField.ToLower() != "no documents") return;


            // A "no documents" reply may have no list; an empty list here makes every current
            // local row outdated below.
            response.PendingDocumentsListField = response.PendingDocumentsListField ?? new List<PendingDocumentsListField>();
            // mark all as outdated, if they are in the response they will get updated further down ...
            foreach (var dbDoc in dbContext.UserPendingDocs.Where(e => e.Outdated == false && e.UserEmailField == config.UserInfo.Email))
            {
                // A row matches only on doc id, requested user email and requested by together, so
                // a new requester for the same doc becomes a separate row. The email is compared in
                // the lowercased form it is stored in.
                if (response.PendingDocumentsListField.Any(f =>
                    f.DocIDField == dbDoc.DocIDField && f.RequestedUserEmailField.ToLowerInvariant() == dbDoc.RequestedUserEmailField && f.RequestedByField == dbDoc.RequestedByField))
                {

                    // Fetches the same entry that the Any check above found, so the null check is
                    // only a guard.
                    var doc = response.PendingDocumentsListField.Find(f =>
                    f.DocIDField == dbDoc.DocIDField && f.RequestedUserEmailField.ToLowerInvariant() == dbDoc.RequestedUserEmailField && f.RequestedByField == dbDoc.RequestedByField);

                    if (doc is not null)
                    {
                        dbDoc.UserEmailField = config.UserInfo.Email;
                        dbDoc.ActionRequiredField = doc.ActionRequiredField;
                        dbDoc.ActivityField = doc.ActivityField;
                        dbDoc.DateRequestedField = doc.DateRequestedField;
                        dbDoc.DocIDField = doc.DocIDField;
                        dbDoc.DocumentNameField = doc.DocumentNameField;
                        dbDoc.HasFieldsField = doc.HasFieldsField;
                        dbDoc.PageCountField = doc.PageCountField;
                        dbDoc.PriorityField = doc.PriorityField;
                        dbDoc.PriorityRatingField = doc.PriorityRatingField;
                        dbDoc.RequestedByField = doc.RequestedByField;
                        dbDoc.RequestedUserEmailField = doc.RequestedUserEmailField.ToLowerInvariant();
                        dbDoc.StatusField = doc.StatusField;

                        // Removing the matched entry leaves the response list holding only
                        // documents with no local row, which the second loop inserts.
                        response.PendingDocumentsListField.Remove(doc);
                    }
                }
                else
                {
                    dbDoc.Outdated = true;
                }

                // Each row seen is marked for update, whether it was refreshed or flagged
                // outdated; nothing is written until a save.
                dbContext.UserPendingDocs.Update(dbDoc);
            }
            // Add reamining docs
            foreach (var doc in response.PendingDocumentsListField)
            {
                // New rows are always stored as current and with the requested email lowercased,
                // matching how the first loop compares them.
                await dbContext.UserPendingDocs.AddAsync(new PendingDocumentEntity
                {
                    UserEmailField = config.UserInfo.Email,
                    ActionRequiredField = doc.ActionRequiredField,
                    ActivityField = doc.ActivityField,
                    DateRequestedField = doc.DateRequestedField,
                    DocIDField = doc.DocIDField,
                    DocumentNameField = doc.DocumentNameField,
                    HasFieldsField = doc.HasFieldsField,
                    PageCountField = doc.PageCountField,
                    PriorityField = doc.PriorityField,
                    PriorityRatingField = doc.PriorityRatingField,
                    RequestedByField = doc.RequestedByField,
                    RequestedUserEmailField = doc.RequestedUserEmailField.ToLowerInvariant(),
                    StatusField = doc.StatusField,
                    Outdated = false
                });
                // Saves after every insert, which also writes the updates staged in the first
                // loop.
                await dbContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Same sync pattern as the pending list, but rows match on document id alone and nothing
        /// is saved here; the caller saves afterwards.
        /// </summary>
        private static async Task GetOnlineCompletedUserDocs(LorriNexConfig config, HomeDbContext dbContext)
        {
            var completedDocsRequest = new GetCompletedInfoValuesRequest
            {
                TokenField = config.UserInfo.TokenField
            };

            var response = await ApiHelper.GetLorriNexApi().GetCompletedInfoValues(completedDocsRequest, Assembly.GetEntryAssembly()?.GetName().Name ?? "",Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", Bootstrapper.Resolve<LorriNexConfig>().InstallId);


            if (response.ResultField.ToLower() != "success" &&
                                                response.ResultField.ToLower() != "no documents") return;


            response.CompletedInfoFieldsField = response.CompletedInfoFieldsField ?? new List<CompletedInfo>();
            // mark all as outdated, if they are in the response they will get updated further down ...
            foreach (var dbDoc in dbContext.UserCompletedDocs.Where(e => e.Outdated == false && e.UserEmailField == config.UserInfo.Email))
            {
                if (response.CompletedInfoFieldsField.Any(f =>
                    f.DocIDField == dbDoc.DocIDField
                ))
                {

                    var doc = response.CompletedInfoFieldsField.Find(f =>
                    f.DocIDField == dbDoc.DocIDField
                    );

                    if (doc is not null)
                    {
                        dbDoc.UserEmailField = config.UserInfo.Email;
                        dbDoc.ActivityField = doc.ActivityField;
                        dbDoc.DocumentCreatedDateField = doc.DocumentCreatedDateField;
                        dbDoc.DocIDField = doc.DocIDField;
                        dbDoc.DocumentNameField = doc.DocumentNameField;
                        dbDoc.PriorityField = doc.PriorityField;
                        dbDoc.CreatedUserFullNameField = doc.CreatedUserFullNameField;
                        // The creator email is stored lowercased, as in the insert below.
                        dbDoc.CreatedUserEmailField = doc.CreatedUserEmailField.ToLowerInvariant();
                        dbDoc.CreatedUserIDField = doc.CreatedUserIDField;
                        // The completed reply carries no page count, so every completed row is set
                        // to one page.
                        dbDoc.PageCountField = 1;

                        // Leaves only unmatched entries for the insert loop.
                        response.CompletedInfoFieldsField.Remove(doc);
                    }
                }
                else
                {
                    dbDoc.Outdated = true;
                }

                dbContext.UserCompletedDocs.Update(dbDoc);
            }
            // Add reamining docs
            foreach (var doc in response.CompletedInfoFieldsField)
            {

                // Only staged; GetCompletedUserDocs saves these when the sync returns.
                await dbContext.UserCompletedDocs.AddAsync(new CompletedDocumentEntity
                {
                    UserEmailField = config.UserInfo.Email,
                    ActivityField = doc.ActivityField,
                    DocumentCreatedDateField = doc.DocumentCreatedDateField,
                    DocIDField = doc.DocIDField,
                    DocumentNameField = doc.DocumentNameField,
                    PriorityField = doc.PriorityField,
                    CreatedUserFullNameField = doc.CreatedUserFullNameField,
                    CreatedUserEmailField = doc.CreatedUserEmailField.ToLowerInvariant(),
                    CreatedUserIDField = doc.CreatedUserIDField,
                    PageCountField = 1,
                    Outdated = false
                });
            }
        }

    

        /// <summary>
        /// Signs one document and reports the result through the callback, with the document id
        /// added to every result text.
        /// </summary>
        public static async Task SignDocumentWorkflow(int docId,IDocumentActionsCallback callback)
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            // Only whole hours of the offset are sent, so UTC+05:30 gives 5 and UTC-03:30 gives
            // -3.
            var localOffset = TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow);
            // Location is always sent as "0", and the stored password is decrypted for the
            // request.
            var request = new WorkflowSignRequest
            {
                LatitudeField = "0",
                LongitudeField = "0",
                LoginUserNameField = config.UserInfo.Email,
                LoginPasswordField = config.UserInfo.Password.DecryptSfText(),
                TokenField = config.UserInfo.TokenField,
                DocIDField = docId.ToString(),
                SignReasonField = LanguageUtils.Translated("DefaultReason", "I Accept This Document."),
                TimeZoneOffsetField = localOffset.Hours

            };
            try
            {
                // This client gets a 300 second timeout, longer than the one used for the other
                // calls.
                var response = await ApiHelper.GetLorriNexApi(TimeSpan.FromSeconds(300)).WorkflowSign(request, Assembly.GetEntryAssembly()?.GetName().Name ?? "",Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", Bootstrapper.Resolve<LorriNexConfig>().InstallId);
                // Here we will want to send the document ID in the error, as multiple docs may fail this message...
               
                    response.ResultField += $" DocId {docId}";
                
                // A server result of "Success" for document 42 arrives as "Success DocId 42"; the
                // callback is optional.
                callback?.DocumentSignatureCompleted(response ?? new WorkflowSignResponse { ResultField = $"Failed DocId {docId}" });
            }
            catch (Exception ex)
            {
                // Errors whose source name contains "Http" are reported as "Network DocId n", and
                // all others as "Failed DocId n", so callers can tell the two apart for each
                // document.
                if (ex.Source != null && ex.Source.Contains("Http"))
                {
                    callback?.DocumentSignatureCompleted(new WorkflowSignResponse { ResultField = $"Network DocId {docId}" });
                }
                else
                {
                  
                    callback?.DocumentSignatureCompleted(new WorkflowSignResponse { ResultField = $"Failed DocId {docId}" });
                }
            }
        }
        /// <summary>
        /// Approves one document; unlike signing, the result texts here carry no document id.
        /// </summary>
        public static async Task ApproveDocument(int docId, IDocumentActionsCallback callback)
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            var request = new ApproveDocumentRequest
            {
                TokenField = config.UserInfo.TokenField,
                DocIDField = docId
            };
            try
            {
                var response = await ApiHelper.GetLorriNexApi().ApproveDocument(request, Assembly.GetEntryAssembly()?.GetName().Name ?? "", Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", Bootstrapper.Resolve<LorriNexConfig>().InstallId);
                // A null reply is reported as "Failed".
                callback?.DocumentApprovalCompleted(response ?? new ApproveDocumentResponse { ResultField = "Failed" });
            }

            catch (Exception ex)
            {
                // Same split as in signing: "Network" for errors whose source contains "Http",
                // otherwise "Failed".
                if (ex.Source != null && ex.Source.Contains("Http"))
                {
                    callback?.DocumentApprovalCompleted(new ApproveDocumentResponse { ResultField = "Network" });
                }
                else
                {
                    callback?.DocumentApprovalCompleted(new ApproveDocumentResponse { ResultField = "Failed" });
                }
            }
        }
        /// <summary>
        /// Rejects one document with an optional reason, which defaults to an empty string, and
        /// reports through the callback like approval.
        /// </summary>
        public static async Task RejectDocument(int docId, IDocumentActionsCallback callback, string rejectReason="")
        {
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            var request = new RejectDocumentRequest
            {
                TokenField = config.UserInfo.TokenField,
                DocIDField = docId,
                RejectReasonField = rejectReason
            };
            try
            {
                var response = await ApiHelper.GetLorriNexApi().RejectDocument(request, Assembly.GetEntryAssembly()?.GetName().Name ?? "", Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "", Bootstrapper.Resolve<LorriNexConfig>().InstallId);
                callback?.DocumentRejectionCompleted(response ?? new RejectDocumentResponse { ResultField = "Failed" });
            }

            catch (Exception ex)
            {
                if (ex.Source != null && ex.Source.Contains("Http"))
                {
                    // Errors from an Http source become "Network", all others "Failed".
                    callback?.DocumentRejectionCompleted(new RejectDocumentResponse { ResultField = "Network" });
                }
                else
                {
                    callback?.DocumentRejectionCompleted(new RejectDocumentResponse { ResultField = "Failed" });
                }
            }
        }

        /// <summary>
        /// Opens the document in the browser through the server's web view and returns whether
        /// opening worked.
        /// </summary>
        public static bool ViewDocument(int docId)
        {
            try
            {
                var config = Bootstrapper.Resolve<LorriNexConfig>();
                var url = $"{config.SettingsInformation.ServerUrl}/easisign/home/index?userid={config.UserInfo.FullUserInfo.UserIDField}&user={config.UserInfo.Email}&docid={docId}";
                return NetworkUtils.OpenUri(url);
            }
            catch
            {
                // Any exception, including missing config parts, is reported as false rather than
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// Unlike the pending list, this does not log in again and does not sort the rows it
        /// returns.
        /// </summary>
        public static async Task<List<CompletedDocumentEntity>> GetCompletedUserDocs(bool online=false)
        {
            var dbContext = Bootstrapper.Resolve<HomeDbContext>();
            var completedDocs = new List<CompletedDocumentEntity>();
            var config = Bootstrapper.Resolve<LorriNexConfig>();
            // A missing config, an invalid email or an expired token returns an empty list without
            // touching the database.
            if (config?.UserInfo is null || !config.UserInfo.Email.IsEmail() || config.UserInfo.TokenExpiry < DateTime.Now)
            {
                // User is not logged in, return empty list
                return completedDocs;
            }

            if (NetworkUtils.CheckForInternetConnection() & online)
            {
                await GetOnlineCompletedUserDocs(config, dbContext);
            }

            // This save also writes the new completed rows staged by the sync, which does not save
            // them itself.
            await dbContext.SaveChangesAsync();

            try
            {
                completedDocs.AddRange(dbContext.UserCompletedDocs.Where(e => e.Outdated == false && e.UserEmailField == config.UserInfo.Email));
            }
            catch (Exception ex)
            {
                // As with the pending list, a failed read drops and recreates the local database.
                await dbContext.Database.EnsureDeletedAsync();
                await dbContext.Database.EnsureCreatedAsync();
            }
            return completedDocs;
        }
    }
}
