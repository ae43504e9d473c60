/*
 * Describes the news API client: a settable base URI, separate JSON settings for serializing and
 * deserializing, credentials, and the news operations group.
 */
using Microsoft.Rest;
using Newtonsoft.Json;
using System;

namespace ScommesseService.AutoRest.News
{
    public partial interface INewsAPI : IDisposable
    {
        System.Uri BaseUri { get; set; }

        JsonSerializerSettings SerializationSettings { get; }

        JsonSerializerSettings DeserializationSettings { get; }

        ServiceClientCredentials Credentials { get; }

        INewsOperations News { get; }
    }
}
