/*
 * Reply to an apply-template request, carrying only a result string.
 */
namespace LorriNex.Core.APIModels
{
    public class ApplyTemplateResponse
    {
        public string ResultField { get; set; }
    }
}
