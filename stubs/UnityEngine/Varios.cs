// Stand-in for the Unity engine: PlayerPrefs, Debug, Application, Screen, Random, plain structs,
// textures, sprites, renderers, the webcam (a device: Play only marks it playing) and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Thread-safe; loaded from a file on first use and written back by Save, so the next start
    /// sees what the last one stored. A value is kept with its kind: "i" int, "s" string.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string archivo = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "playerprefs.json");
        static Dictionary<string, string> valores;
        static readonly object candado = new object();

        static Dictionary<string, string> Valores()
        {
            if (valores == null)
            {
                valores = File.Exists(archivo) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(archivo)) : new Dictionary<string, string>();
            }
            return valores;
        }

        static string Leer(string key, char tipo)
        {
            lock (candado)
            {
                return Valores().TryGetValue(key, out var v) && v[0] == tipo ? v.Substring(1) : null;
            }
        }

        static void Escribir(string key, char tipo, string valor)
        {
            lock (candado)
            {
                Valores()[key] = tipo + valor;
            }
        }

        public static void SetInt(string key, int value) => Escribir(key, 'i', value.ToString());
        public static int GetInt(string key) => int.TryParse(Leer(key, 'i'), out int v) ? v : 0;
        public static void SetString(string key, string value) => Escribir(key, 's', value);
        public static string GetString(string key) => Leer(key, 's') ?? "";

        public static bool HasKey(string key)
        {
            lock (candado)
            {
                return Valores().ContainsKey(key);
            }
        }

        public static void DeleteAll()
        {
            lock (candado)
            {
                valores = new Dictionary<string, string>();
            }
        }

        public static void Save()
        {
            lock (candado)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(archivo));
                File.WriteAllText(archivo, JsonSerializer.Serialize(Valores()));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>The last URL opened; the device's browser is not here.</summary>
        public static string urlAbierta;

        public static void OpenURL(string url)
        {
            urlAbierta = url;
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            Motor.terminado = true;
        }
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Random
    {
        static readonly System.Random generador = new System.Random();

        public static int Range(int min, int max) => generador.Next(min, max);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>Keeps the loaded bytes; the size comes from a PNG header.</summary>
    public class Texture2D : Texture
    {
        byte[] datos;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Unity also decodes JPG and real pixels. Here only data with a PNG signature succeeds,
        /// and the size is read from the big-endian IHDR width and height. For any other data the
        /// size stays as it was.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            datos = data;
            bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            if (png)
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return png;
        }

        /// <summary>
        /// Returns the bytes last loaded, or null if none were, rather than encoding pixels as
        /// Unity does.
        /// </summary>
        public byte[] EncodeToPNG() => datos;
    }

    public class WebCamTexture : Texture
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot and pixelsPerUnit are ignored, unlike Unity, which stores them in the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    /// <summary>A real HTTP GET on a thread of its own; a coroutine that yields it waits for isDone.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        public readonly string url;
        public volatile bool isDone;
        public byte[] bytes = new byte[0];
        public string error;

        public WWW(string url)
        {
            this.url = url;
            new Thread(Descargar) { IsBackground = true }.Start();
        }

        void Descargar()
        {
            try
            {
                var respuesta = http.Send(new HttpRequestMessage(HttpMethod.Get, url)).EnsureSuccessStatusCode();
                var memoria = new MemoryStream();
                respuesta.Content.ReadAsStream().CopyTo(memoria);
                bytes = memoria.ToArray();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        /// <summary>
        /// Each read builds a new 2x2 texture from the downloaded bytes. It keeps that 2x2 size
        /// unless the bytes start with a PNG header.
        /// </summary>
        public Texture2D texture
        {
            get
            {
                var textura = new Texture2D(2, 2);
                textura.LoadImage(bytes);
                return textura;
            }
        }
    }
}
