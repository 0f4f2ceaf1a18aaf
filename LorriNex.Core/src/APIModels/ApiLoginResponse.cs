/*
 * Login reply holding a result string and the issued token.
 */
namespace LorriNex.Core.APIModels
{
    public class ApiLoginResponse
    {
        public string ResultField { get; set; }

        public Token TokenField { get; set; }
    }
}
