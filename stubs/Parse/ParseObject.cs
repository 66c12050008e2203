// Stand-in for the Parse .NET SDK: objects, queries, files and the exception, as the app uses them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        static readonly string[] propios = { "objectId", "createdAt", "updatedAt", "ACL" };
        readonly Dictionary<string, object> datos = new Dictionary<string, object>();
        readonly HashSet<string> cambiados = new HashSet<string>();

        public ParseObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }
        public string ObjectId { get; private set; }

        public object this[string key]
        {
            get => datos[key];
            set
            {
                datos[key] = value;
                cambiados.Add(key);
            }
        }

        public T Get<T>(string key)
        {
            object valor = datos[key];
            return valor is T t ? t : (T)Convert.ChangeType(valor, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>Creates the row, or sends what changed since the last save.</summary>
        public Task SaveAsync()
        {
            if (ObjectId != null && cambiados.Count == 0)
            {
                return Task.CompletedTask;
            }
            var cuerpo = new JsonObject();
            foreach (var clave in cambiados)
            {
                cuerpo[clave] = ParseClient.Codificar(datos[clave]);
            }
            cambiados.Clear();
            var contenido = new StringContent(cuerpo.ToJsonString(), System.Text.Encoding.UTF8, "application/json");
            if (ObjectId == null)
            {
                return ParseClient.Pedir(HttpMethod.Post, "classes/" + ClassName, contenido, r => ObjectId = (string)r["objectId"]);
            }
            return ParseClient.Pedir(HttpMethod.Put, "classes/" + ClassName + "/" + ObjectId, contenido, r => ObjectId);
        }

        public Task DeleteAsync()
        {
            return ParseClient.Pedir(HttpMethod.Delete, "classes/" + ClassName + "/" + ObjectId, null, r => ObjectId);
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        internal static ParseObject Leer(string className, JsonNode json)
        {
            var objeto = new ParseObject(className) { ObjectId = (string)json["objectId"] };
            // createdAt and updatedAt are dropped here. The Parse SDK keeps them and exposes them
            // as CreatedAt and UpdatedAt.
            foreach (var campo in json.AsObject().Where(c => !propios.Contains(c.Key)))
            {
                objeto.datos[campo.Key] = ParseClient.Decodificar(campo.Value);
            }
            return objeto;
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string clase;
        readonly JsonObject donde = new JsonObject();
        readonly List<string> orden = new List<string>();

        public ParseQuery(string className)
        {
            clase = className;
        }

        /// <summary>
        /// Each filter and order call changes this query and returns the same instance. In the
        /// Parse SDK, queries are immutable and each call returns a new query.
        /// </summary>
        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            donde[key] = ParseClient.Codificar(value);
            return this;
        }

        public ParseQuery<T> WhereExists(string key)
        {
            donde[key] = new JsonObject { ["$exists"] = true };
            return this;
        }

        public ParseQuery<T> OrderBy(string key)
        {
            orden.Clear();
            orden.Add(key);
            return this;
        }

        public ParseQuery<T> ThenBy(string key)
        {
            orden.Add(key);
            return this;
        }

        string Ruta()
        {
            string ruta = "classes/" + clase + "?where=" + Uri.EscapeDataString(donde.ToJsonString());
            return orden.Count == 0 ? ruta : ruta + "&order=" + Uri.EscapeDataString(string.Join(",", orden));
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return ParseClient.Pedir(HttpMethod.Get, Ruta(), null, r => r["results"].AsArray().Select(o => (T)ParseObject.Leer(clase, o)).ToList().AsEnumerable());
        }

        public Task<int> CountAsync()
        {
            return ParseClient.Pedir(HttpMethod.Get, Ruta() + "&count=1&limit=0", null, r => (int)r["count"]);
        }

        public Task<T> GetAsync(string objectId)
        {
            return ParseClient.Pedir(HttpMethod.Get, "classes/" + clase + "/" + objectId, null, r => (T)ParseObject.Leer(clase, r));
        }
    }

    public class ParseFile
    {
        readonly byte[] datos;

        public ParseFile(string name, byte[] data)
        {
            Name = name;
            datos = data;
        }

        internal ParseFile(string name, Uri url)
        {
            Name = name;
            Url = url;
        }

        public string Name { get; private set; }
        public Uri Url { get; private set; }

        /// <summary>Uploads the bytes; the server gives the stored name and its URL.</summary>
        public Task SaveAsync()
        {
            return ParseClient.Pedir(HttpMethod.Post, "files/" + Uri.EscapeDataString(Name), new ByteArrayContent(datos), r =>
            {
                Name = (string)r["name"];
                Url = new Uri((string)r["url"]);
                return Url;
            });
        }
    }

    public class ParseException : Exception
    {
        /// <summary>The server's error numbers; any other number is kept as it came.</summary>
        public enum ErrorCode
        {
            OtherCause = -1,
            InternalServerError = 1,
            ConnectionFailed = 100,
            ObjectNotFound = 101,
            InvalidQuery = 102,
            InvalidClassName = 103,
            MissingObjectId = 104,
            InvalidKeyName = 105,
            InvalidJSON = 107,
            NotInitialized = 109,
            IncorrectType = 111
        }

        public ParseException(ErrorCode code, string message) : base(message)
        {
            Code = code;
        }

        public ErrorCode Code { get; }
    }
}
