using LorriNex.Core.APIModels;

namespace LorriNex.Home.Interfaces
{
    /// <summary>
    /// Receives the server's answer to a sign, approve or reject request.
    /// </summary>
    public interface IDocumentActionsCallback
    {
        void DocumentSignatureCompleted(WorkflowSignResponse response);

        void DocumentApprovalCompleted(ApproveDocumentResponse response);

        void DocumentRejectionCompleted(RejectDocumentResponse response);
    }
}
