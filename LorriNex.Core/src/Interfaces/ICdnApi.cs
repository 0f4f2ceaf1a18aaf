/*
 * Declares a Refit client whose two methods post to Toolset endpoints and read back a list of
 * UpdateResponse, with Refit supplying the implementation from the attributes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using LorriNex.Core.APIModels;

namespace LorriNex.Core.Interfaces
{
    /// <summary>
    /// Interface of all the API methods of the CDN
    /// </summary>
    public interface ICdnApi
    {
        /// <summary>
        /// The No-Cache header asks caches to revalidate with the server rather than reuse a stored
        /// reply.
        /// </summary>
        [Headers("Cache-Control: No-Cache")]
        [Post("/Toolset/RequestUpdateDetails")]
        Task<List<UpdateResponse>> RequestUpdateDetails(List<UpdateRequest> requests);

        [Headers("Cache-Control: No-Cache")]
        [Post("/Toolset/RequestAllApps")]
        Task<List<UpdateResponse>> RequestAllApps(string lorriNexVersion);
    }
}
