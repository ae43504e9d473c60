/*
 * Declares the news endpoints as async calls that return an HTTP response wrapper with an untyped
 * object body, so callers must cast the result themselves. Each call accepts optional extra
 * headers and a cancellation token. Feeds are chosen by creator or channel, and channel news can
 * be paged or capped by item count.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.Rest;

namespace ScommesseService.AutoRest.News
{
    public partial interface INewsOperations
    {
        Task<HttpOperationResponse<object>> GetRSSFeedV1WithHttpMessagesAsync(string creator, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<object>> GetDratatorNewsRssFeedV1WithHttpMessagesAsync(string channel, int? livescore = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// By default this requests the first page with no practical size limit, while the V2
        /// variant below defaults to 50 items.
        /// </summary>
        Task<HttpOperationResponse<object>> GetNewsByChannelV1WithHttpMessagesAsync(string channel, int? pageIndex = 0, int? pageSize = int.MaxValue, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));

        Task<HttpOperationResponse<object>> GetNewsByChannelV2WithHttpMessagesAsync(string channel, int? items = 50, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken));
    }
}
