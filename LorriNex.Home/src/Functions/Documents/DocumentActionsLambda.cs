/*
 * Adapts up to three optional delegates to IDocumentActionsCallback. Each completion method passes
 * its response to the matching delegate given to the constructor and reports any exception that
 * delegate throws to Sentry, so a failing handler never reaches the code that reported the
 * completion.
 */
using System;
using LorriNex.Core.APIModels;
using LorriNex.Home.Interfaces;
using LorriNex.Home.ViewModels;
using Sentry;

namespace LorriNex.Home.Functions.Documents
{
    public class DocumentActionsLambda : IDocumentActionsCallback
    {
        private readonly Action<WorkflowSignResponse> _documentSignatureCompleted;
        private readonly Action<ApproveDocumentResponse> _documentApprovalCompleted;
        private readonly Action<RejectDocumentResponse> _documentRejectionCompleted;

        /// <summary>
        /// Every delegate defaults to null, so a caller can supply only the completions it cares
        /// about.
        /// </summary>
        public DocumentActionsLambda(Action<WorkflowSignResponse> documentSignatureCompleted = null, Action<ApproveDocumentResponse> documentApprovalCompleted = null, Action<RejectDocumentResponse> documentRejectionCompleted = null)
        {
            _documentSignatureCompleted = documentSignatureCompleted;
            _documentApprovalCompleted = documentApprovalCompleted;
            _documentRejectionCompleted = documentRejectionCompleted;
        }
        
        public void DocumentSignatureCompleted(WorkflowSignResponse response)
        {
            try
            {
                // With no delegate supplied, the null-conditional call makes this a no-op.
                _documentSignatureCompleted?.Invoke(response);
            }
            catch (Exception e)
            {
                // The exception is recorded and then swallowed, so the caller sees the signature
                // completion as handled either way.
                SentrySdk.CaptureException(e);
            }
        }

        public void DocumentApprovalCompleted(ApproveDocumentResponse response)
        {
            try
            {
                _documentApprovalCompleted?.Invoke(response);
            }
            catch (Exception e)
            {
                // Same as for signatures: the approval callback's failure is reported and not
                // rethrown.
                SentrySdk.CaptureException(e);
            }
        }

        public void DocumentRejectionCompleted(RejectDocumentResponse response)
        {
            try
            {
                _documentRejectionCompleted?.Invoke(response);
            }
            catch (Exception e)
            {
                // Same pattern for rejections: reported to Sentry, never rethrown.
                SentrySdk.CaptureException(e);
            }
        }
    }
}
