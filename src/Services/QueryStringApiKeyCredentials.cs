/*
 * Authenticates news API requests by adding an ApiKey query parameter to each request's URI before
 * the base credentials run.
 */
using Microsoft.Rest;

namespace NewsMobileApp.Core.Services;

public class QueryStringApiKeyCredentials : ServiceClientCredentials
{
    /// <summary>
    /// The key is escaped with Uri.EscapeDataString when it is appended, so characters such as
    /// '&amp;' or '=' stay inside the parameter value.
    /// </summary>
    public string ApiKey { get; set; }

    public override Task ProcessHttpRequestAsync(System.Net.Http.HttpRequestMessage request, CancellationToken cancellationToken)
    {
        var urlWithQueryString = request.RequestUri.OriginalString;
        // Appends with '&' when a query already exists.
        request.RequestUri = new Uri(urlWithQueryString + (urlWithQueryString.Contains('?') ? "&" : "?") + "ApiKey=" + Uri.EscapeDataString(ApiKey));
        return base.ProcessHttpRequestAsync(request, cancellationToken);
    }
}
