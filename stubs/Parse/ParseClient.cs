// Stand-in for the Parse .NET SDK: a small client of the Parse REST API with only the members that
// the app calls. Requests run one after another on a thread of their own, so a task finishes
// without a free thread-pool thread; every failure is a ParseException.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseClient
    {
        public class Configuration
        {
            public string ApplicationId { get; set; }
            public string WindowsKey { get; set; }
            public string Server { get; set; }
        }

        static readonly HttpClient http = new HttpClient();
        static readonly BlockingCollection<Action> cola = new BlockingCollection<Action>();
        static Configuration configuracion;
        static string servidor;

        static ParseClient()
        {
            new Thread(() =>
            {
                foreach (var peticion in cola.GetConsumingEnumerable())
                {
                    peticion();
                }
            }) { IsBackground = true, Name = "Parse" }.Start();
        }

        /// <summary>PARSE_SERVER_URL, when set, replaces Server.</summary>
        public static void Initialize(Configuration configuration)
        {
            configuracion = configuration;
            // Unlike the Parse SDK, which takes the server only from its configuration, this stub
            // lets the PARSE_SERVER_URL environment variable override it. Trailing slashes are
            // then cut to exactly one.
            servidor = Environment.GetEnvironmentVariable("PARSE_SERVER_URL") ?? configuration.Server;
            servidor = servidor.TrimEnd('/') + "/";
        }

        internal static Task<T> Pedir<T>(HttpMethod metodo, string ruta, HttpContent cuerpo, Func<JsonNode, T> leer)
        {
            var tarea = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Configuration conf = configuracion;
            string url = servidor + ruta;
            cola.Add(() =>
            {
                try
                {
                    if (conf == null)
                    {
                        throw new ParseException(ParseException.ErrorCode.NotInitialized, "ParseClient.Initialize no fue llamado");
                    }
                    var peticion = new HttpRequestMessage(metodo, url) { Content = cuerpo };
                    peticion.Headers.Add("X-Parse-Application-Id", conf.ApplicationId);
                    peticion.Headers.Add("X-Parse-Windows-Key", conf.WindowsKey);
                    var respuesta = http.Send(peticion);
                    JsonNode json = JsonNode.Parse(new StreamReader(respuesta.Content.ReadAsStream()).ReadToEnd());
                    if (!respuesta.IsSuccessStatusCode)
                    {
                        throw new ParseException((ParseException.ErrorCode)(int)json["code"], (string)json["error"]);
                    }
                    tarea.SetResult(leer(json));
                }
                catch (ParseException e)
                {
                    tarea.SetException(e);
                }
                catch (HttpRequestException e)
                {
                    tarea.SetException(new ParseException(ParseException.ErrorCode.ConnectionFailed, e.Message));
                }
                catch (Exception e)
                {
                    tarea.SetException(new ParseException(ParseException.ErrorCode.OtherCause, e.Message));
                }
            });
            return tarea.Task;
        }

        internal static JsonNode Codificar(object valor)
        {
            switch (valor)
            {
                case null:
                    return null;
                case DateTime fecha:
                    return new JsonObject { ["__type"] = "Date", ["iso"] = (fecha.Kind == DateTimeKind.Local ? fecha.ToUniversalTime() : fecha).ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture) };
                case byte[] bytes:
                    return new JsonObject { ["__type"] = "Bytes", ["base64"] = Convert.ToBase64String(bytes) };
                case ParseFile archivo:
                    return new JsonObject { ["__type"] = "File", ["name"] = archivo.Name, ["url"] = archivo.Url?.AbsoluteUri };
                default:
                    return JsonSerializer.SerializeToNode(valor, valor.GetType());
            }
        }

        internal static object Decodificar(JsonNode nodo)
        {
            if (nodo is JsonArray lista)
            {
                return lista.Select(Decodificar).ToList();
            }
            if (nodo is JsonObject objeto)
            {
                switch ((string)objeto["__type"])
                {
                    case "Date":
                        return DateTime.Parse((string)objeto["iso"], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                    case "Bytes":
                        return Convert.FromBase64String((string)objeto["base64"]);
                    case "File":
                        return new ParseFile((string)objeto["name"], new Uri((string)objeto["url"]));
                    default:
                        // In this stub a Pointer, Relation or GeoPoint falls through to a plain
                        // dictionary. The Parse SDK instead decodes such values into its own
                        // types, such as ParseObject.
                        return objeto.ToDictionary(p => p.Key, p => Decodificar(p.Value));
                }
            }
            var valor = nodo?.AsValue();
            if (valor == null)
            {
                return null;
            }
            if (valor.TryGetValue(out string texto))
            {
                return texto;
            }
            if (valor.TryGetValue(out bool logico))
            {
                return logico;
            }
            return valor.TryGetValue(out long entero) ? entero : (object)valor.GetValue<double>();
        }
    }
}
