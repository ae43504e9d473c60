/*
 * Gives INewsOperations a call that returns only the body of GetNewsByChannelV2, which
 * NewsOperations fills with a list of articles. The HTTP response is disposed before the call
 * returns.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ScommesseService.AutoRest.News
{
    public static partial class NewsOperationsExtensions
    {
        public static async Task<object> GetNewsByChannelV2Async(this INewsOperations operations, string channel, int? items = 50, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var _result = await operations.GetNewsByChannelV2WithHttpMessagesAsync(channel, items, null, cancellationToken).ConfigureAwait(false))
            {
                return _result.Body;
            }
        }
    }
}
