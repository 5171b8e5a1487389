// Stand-in for Unity's value types, GUI, media components, the Android bridge and the texture
// request: they keep their state (playing, clip played, sprite, label drawn); nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;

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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }

        public static Color red => new Color(1, 0, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Keeps the labels that the last frame drew.</summary>
    public static class GUI
    {
        public static readonly List<(string text, Color color)> labels = new List<(string, Color)>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Only records the text and the text colour; the position is ignored and nothing is
            // drawn, unlike Unity's GUI.Label.
            labels.Add((text, style.normal.textColor));
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public byte[] data;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class CanvasGroup : Component
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animator : Behaviour
    {
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }

    public class AndroidJavaObject
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which calls the named Java method on the
        /// wrapped Java object.
        /// </summary>
        public virtual void Call(string methodName, params object[] args)
        {
        }
    }

    /// <summary>Keeps static fields by class and field name.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<(string, string), object> statics = new Dictionary<(string, string), object>();
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            // A field that was never set gives default(T) here, where Unity reads the static field
            // of the real Java class.
            return statics.TryGetValue((className, fieldName), out var value) ? (T)value : default(T);
        }

        public void SetStatic<T>(string fieldName, T value)
        {
            statics[(className, fieldName)] = value;
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>Calls the proxy's method of that name, public or not.</summary>
        public virtual object Invoke(string methodName, object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : YieldInstruction
    {
    }

    /// <summary>Fetches file:// (a path, relative or not) or http at SendWebRequest, at once.</summary>
    public class UnityWebRequest
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError
        }

        public readonly string url;
        public Result result;
        public string error;
        internal byte[] data;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Fetches at once and blocks until done, so result is already Success or ConnectionError
        /// when this returns; in Unity the request runs asynchronously and stays InProgress until
        /// it finishes.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                data = url.StartsWith("file://")
                    ? File.ReadAllBytes(url.Substring("file://".Length))
                    : new HttpClient().GetByteArrayAsync(url).Result;
                result = Result.Success;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
                result = Result.ConnectionError;
            }
            return new UnityWebRequestAsyncOperation();
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri);
        }
    }

    public static class DownloadHandlerTexture
    {
        public static Texture2D GetContent(UnityWebRequest www)
        {
            // Keeps the fetched bytes undecoded and names the texture after the URL, where Unity
            // decodes the image into the texture's pixels.
            return new Texture2D {name = www.url, data = www.data};
        }
    }
}
