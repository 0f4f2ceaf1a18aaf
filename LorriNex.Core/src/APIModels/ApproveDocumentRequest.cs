/*
 * Request to approve the document with the given ID, authenticated by token.
 */
namespace LorriNex.Core.APIModels
{
    public class ApproveDocumentRequest
    {
        public int DocIDField { get; set; }

        public Token TokenField { get; set; }
    }
}
