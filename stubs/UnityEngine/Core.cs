// Stand-in for the Unity engine's core types: Vector3, Color, Mathf, Debug, the serialization
// attributes, Application, PlayerPrefs, JsonUtility (handed on to Newtonsoft.Json), WWW and
// Texture2D. The device's state lives in one folder: UNITY_DEVICE_DIR, else unity-device in the
// system's temp dir.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static bool operator ==(Color x, Color y)
        {
            // Sums the channels' absolute differences; Unity compares the difference's four-vector
            // length, so colors a little apart can be equal there yet unequal here.
            return Math.Abs(x.r - y.r) + Math.Abs(x.g - y.g) + Math.Abs(x.b - y.b) + Math.Abs(x.a - y.a) < 1e-5f;
        }

        public static bool operator !=(Color x, Color y)
        {
            return !(x == y);
        }
    }

    public static class Mathf
    {
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Printed the same as Log here; Unity marks it as an error.
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The player settings' identifier, which the player sets.</summary>
        public static string identifier = "";
        /// <summary>The device's network, which the player switches.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(DevicePath("files")).FullName; }
        }

        /// <summary>The repository's StreamingAssets folder, above the running build.</summary>
        public static string streamingAssetsPath
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "StreamingAssets")))
                {
                    dir = Path.GetDirectoryName(dir);
                }
                return Path.Combine(dir, "StreamingAssets");
            }
        }

        internal static string DevicePath(string file)
        {
            string dir = Environment.GetEnvironmentVariable("UNITY_DEVICE_DIR") ?? Path.Combine(Path.GetTempPath(), "unity-device");
            return Path.Combine(Directory.CreateDirectory(dir).FullName, file);
        }
    }

    /// <summary>Kept in the device folder's prefs.json, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> Read()
        {
            string file = Application.DevicePath("prefs.json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            // Written at once on every set, where Unity holds changes until PlayerPrefs.Save or
            // quitting.
            File.WriteAllText(Application.DevicePath("prefs.json"), JsonConvert.SerializeObject(prefs));
        }

        public static string GetString(string key)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : "";
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also writes public properties and skips private SerializeField fields, unlike
        /// Unity's JsonUtility, which writes public and SerializeField fields only.
        /// </summary>
        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>Downloads a file:// or http(s) URL for real.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = url.StartsWith("file://") ? Task.Run(() => File.ReadAllBytesAsync(new Uri(url).LocalPath)) : http.GetByteArrayAsync(url);
        }

        public bool isDone
        {
            get { return download.IsCompleted; }
        }

        public string error
        {
            get { return download.IsFaulted ? download.Exception.InnerException.Message : null; }
        }

        public byte[] bytes
        {
            get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose()
        {
        }

        public static string EscapeURL(string s, Encoding e)
        {
            return HttpUtility.UrlEncode(s, e);
        }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size of a PNG or JPEG from its header; other data returns false.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            // Only the size is read and no pixels are decoded, where Unity's LoadImage fills the
            // texture with the image.
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
                height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
                return true;
            }
            for (int i = 2; data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8 && i + 8 < data.Length && data[i] == 0xFF; i += 2 + (data[i + 2] << 8 | data[i + 3]))
            {
                int marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = data[i + 5] << 8 | data[i + 6];
                    width = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
            }
            return false;
        }
    }
}
