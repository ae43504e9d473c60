/*
 * Builds and sends the news service's four GET calls. Each public method names a path and its
 * query values and hands them to GetAsync. GetAsync composes the address from the client's
 * BaseUri, lets the client's credentials process the request, and sends it with the client's
 * HttpClient. A 200 answer's body is parsed as a list of ArticleListResponseV2 whichever call was
 * made, and any other status throws HttpOperationException.
 */
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using ScommesseService.AutoRest.News.Models;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ScommesseService.AutoRest.News
{
    public partial class NewsOperations : IServiceOperations<NewsAPI>, INewsOperations
    {
        public NewsOperations(NewsAPI client)
        {
            Client = client;
        }

        /// <summary>
        /// BaseUri, Credentials, HttpClient and DeserializationSettings are read from this client
        /// on every request, so a change to them applies to later calls.
        /// </summary>
        public NewsAPI Client { get; private set; }

        public Task<HttpOperationResponse<object>> GetRSSFeedV1WithHttpMessagesAsync(string creator, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return GetAsync("api/News/GetRSSFeedV1", new Dictionary<string, object> { ["creator"] = creator }, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<object>> GetDratatorNewsRssFeedV1WithHttpMessagesAsync(string channel, int? livescore = default(int?), Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // If livescore is left null it is dropped from the query, so the service receives only
            // channel.
            return GetAsync("api/News/GetDratatorNewsRssFeedV1", new Dictionary<string, object> { ["channel"] = channel, ["livescore"] = livescore }, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<object>> GetNewsByChannelV1WithHttpMessagesAsync(string channel, int? pageIndex = 0, int? pageSize = int.MaxValue, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // With the defaults, the query is channel=X&pageIndex=0&pageSize=2147483647.
            return GetAsync("api/News/GetNewsByChannelV1", new Dictionary<string, object> { ["channel"] = channel, ["pageIndex"] = pageIndex, ["pageSize"] = pageSize }, customHeaders, cancellationToken);
        }

        public Task<HttpOperationResponse<object>> GetNewsByChannelV2WithHttpMessagesAsync(string channel, int? items = 50, Dictionary<string, List<string>> customHeaders = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // items is sent as 50 by default, and passing null leaves it out of the query.
            return GetAsync("api/News/GetNewsByChannelV2", new Dictionary<string, object> { ["channel"] = channel, ["items"] = items }, customHeaders, cancellationToken);
        }

        /// <summary>
        /// Sends a GET under BaseUri with the query values that have a value; a 200 answer's body
        /// is read as a list of articles.
        /// </summary>
        private async Task<HttpOperationResponse<object>> GetAsync(string path, Dictionary<string, object> queryValues, Dictionary<string, List<string>> customHeaders, CancellationToken cancellationToken)
        {
            // Null values are skipped, and each other value is formatted in the invariant culture
            // and then escaped, while keys are used as given. For example, channel "a b" with
            // items 50 gives channel=a%20b&items=50. If every value is null, the query is empty
            // and the address ends in a bare '?'.
            var query = string.Join("&", queryValues.Where(q => q.Value != null)
                .Select(q => q.Key + "=" + System.Uri.EscapeDataString(string.Format(CultureInfo.InvariantCulture, "{0}", q.Value))));
            // Trailing slashes are trimmed from BaseUri so that exactly one '/' joins it to the
            // path, whether or not the base ends in one.
            var httpRequest = new HttpRequestMessage(HttpMethod.Get, new System.Uri(Client.BaseUri.AbsoluteUri.TrimEnd('/') + "/" + path + "?" + query));
            if (customHeaders != null)
            {
                foreach (var header in customHeaders)
                {
                    // The add's result is ignored. A header that request headers cannot hold, such
                    // as Content-Type, is passed over without error.
                    httpRequest.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            // This runs after the custom headers are added, so the credentials see them and may
            // still change the request before it is sent.
            await Client.Credentials.ProcessHttpRequestAsync(httpRequest, cancellationToken).ConfigureAwait(false);
            var httpResponse = await Client.HttpClient.SendAsync(httpRequest, cancellationToken).ConfigureAwait(false);
            // The body is read before the status check so that a failure can carry it in its
            // exception.
            var responseContent = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                // Every status other than 200 throws, including other 2xx codes such as 204. The
                // exception keeps the request and the response together with the body already
                // read.
                throw new HttpOperationException(string.Format(CultureInfo.InvariantCulture, "Operation returned an invalid status code '{0}'", httpResponse.StatusCode))
                {
                    Request = new HttpRequestMessageWrapper(httpRequest, null),
                    Response = new HttpResponseMessageWrapper(httpResponse, responseContent)
                };
            }
            // Body is declared as object but holds the parsed list, so callers must cast it.
            return new HttpOperationResponse<object>
            {
                Request = httpRequest,
                Response = httpResponse,
                Body = SafeJsonConvert.DeserializeObject<IList<ArticleListResponseV2>>(responseContent, Client.DeserializationSettings)
            };
        }
    }
}
