/*
 * Reply to an approve-document request, carrying only a result string.
 */
namespace LorriNex.Core.APIModels
{
    public class ApproveDocumentResponse
    {
        public string ResultField { get; set; }
    }
}
