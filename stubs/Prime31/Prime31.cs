// Stand-in for Prime31's shared plug-in parts (Prime31 / P31RestKit): the HTTP verb, the error type, the JSON object,
// encoder and logger that the Prime31 plug-ins hand to the game.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
    public enum HTTPVerb
    {
        GET
    }

    public class P31Error
    {
        public string message;

        public P31Error(string message)
        {
            this.message = message;
        }

        public override string ToString()
        {
            return message;
        }
    }

    public class JsonObject : Dictionary<string, object>
    {
    }

    public static class Json
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static string encode(object obj)
        {
            return JsonSerializer.Serialize(obj, options);
        }
    }

    public static class Utils
    {
        public static void logObject(object obj)
        {
            Debug.Log(Json.encode(obj));
        }
    }
}

namespace P31RestKit
{
}
