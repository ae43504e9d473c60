/*
 * Client for the news service: it keeps the base address, the credentials and the JSON settings
 * that NewsOperations reads on each request, and exposes those operations through News.
 */
using Microsoft.Rest;
using Microsoft.Rest.Serialization;
using Newtonsoft.Json;

namespace ScommesseService.AutoRest.News
{
    public partial class NewsAPI : ServiceClient<NewsAPI>, INewsAPI
    {
        public System.Uri BaseUri { get; set; }

        public JsonSerializerSettings SerializationSettings { get; private set; }

        public JsonSerializerSettings DeserializationSettings { get; private set; }

        public ServiceClientCredentials Credentials { get; private set; }

        public virtual INewsOperations News { get; private set; }

        public NewsAPI(System.Uri baseUri, ServiceClientCredentials credentials)
        {
            BaseUri = baseUri;
            Credentials = credentials;
            // The credentials are bound to this client before any operation exists, and a null
            // credentials argument fails here with a NullReferenceException.
            Credentials.InitializeServiceClient(this);
            News = new NewsOperations(this);
            SerializationSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, ContractResolver = new ReadOnlyJsonContractResolver() };
            DeserializationSettings = new JsonSerializerSettings { ContractResolver = new ReadOnlyJsonContractResolver() };
        }
    }
}
