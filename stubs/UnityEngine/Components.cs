// Part of the Unity engine stand-in: animation, audio, camera, colliders, mesh, particles, textures, materials, fonts and UI.Text, keeping their data only (nothing is drawn or heard).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
    }

    /// <summary>A clip held by an Animation, with its playing state (playing lasts the clip's length unless it loops).</summary>
    [Serializable]
    public sealed class AnimationState
    {
        internal Animation m_Animation;
        internal AnimationClip m_Clip;
        internal string m_Name;
        internal bool m_Playing;
        internal float m_StartTime;
        internal float m_Time;

        public string name { get { return m_Name; } set { m_Name = value; } }
        public AnimationClip clip { get { return m_Clip; } }
        public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }

        public bool enabled
        {
            get { return IsPlaying; }
            set
            {
                if (value && !m_Playing)
                    Start(time);
                else if (!value)
                    m_Playing = false;
            }
        }

        public float time
        {
            get { return m_Playing ? (Time.time - m_StartTime) * speed : m_Time; }
            set
            {
                m_Time = value;
                if (m_Playing)
                    m_StartTime = Time.time - (speed != 0f ? value / speed : 0f);
            }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        bool Loops
        {
            get
            {
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : m_Clip != null && m_Clip.wrapMode != WrapMode.Default ? m_Clip.wrapMode : m_Animation != null ? m_Animation.wrapMode : WrapMode.Default;
                return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
            }
        }

        internal bool IsPlaying
        {
            get { return m_Playing && (Loops || time < length); }
        }

        internal void Start(float from)
        {
            m_Playing = true;
            m_Time = from;
            m_StartTime = Time.time - (speed != 0f ? from / speed : 0f);
        }

        internal void Stop()
        {
            m_Playing = false;
            m_Time = 0f;
        }
    }

    /// <summary>
    /// The legacy Animation: Play marks a clip playing for its length. On a placeholder (an object a
    /// prefab would have filled) a missing clip is made on demand, with length 0.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        AnimationClip m_Clip;
        internal bool m_Placeholder;

        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationClip clip
        {
            get
            {
                if (m_Clip == null && m_Placeholder)
                    m_Clip = Find(name, true).m_Clip;
                return m_Clip;
            }
            set
            {
                m_Clip = value;
                if (value != null && Find(value.name, false) == null)
                    AddClip(value, value.name);
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.IsPlaying)
                        return true;
                }
                return false;
            }
        }

        public AnimationState this[string name]
        {
            get { return Find(name, m_Placeholder); }
        }

        AnimationState Find(string name, bool make)
        {
            foreach (AnimationState s in m_States)
            {
                if (s.m_Name == name)
                    return s;
            }
            if (!make)
                return null;
            AnimationClip made = new AnimationClip();
            made.name = name;
            AddClip(made, name);
            return m_States[m_States.Count - 1];
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null)
                return;
            AnimationState existing = Find(newName, false);
            if (existing != null)
                m_States.Remove(existing);
            m_States.Add(new AnimationState { m_Animation = this, m_Clip = clip, m_Name = newName });
            if (m_Clip == null)
                m_Clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name, false);
            return s == null ? null : s.m_Clip;
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public bool Play()
        {
            AnimationClip c = clip;
            return c != null && Play(Find(c.name, false) != null ? c.name : m_States.Count > 0 ? m_States[0].m_Name : c.name);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// The mode is ignored: this plays the default clip and stops only states on its layer,
        /// whereas Unity honours StopAll.
        /// </summary>
        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = Find(animation, m_Placeholder);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in m_States)
            {
                if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
                    s.Stop();
            }
            state.Start(0f);
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored, so the switch is immediate, unlike Unity, which blends over
        /// that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name, false);
            return s != null && s.IsPlaying;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
                s.Stop();
        }

        public void Stop(string name)
        {
            AnimationState s = Find(name, false);
            if (s != null)
                s.Stop();
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States)
                s.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = Find(name, false);
            if (s != null)
                s.time = 0f;
        }

        /// <summary>
        /// Empty, unlike Unity, which applies the current pose of every enabled state at once.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.ToArray().GetEnumerator();
        }
    }

    /// <summary>The Animator keeps the parameters.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public float GetFloat(string name) { object v; return m_Parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, 0f);
        }

        /// <summary>
        /// Does nothing and does not even check that the state exists, unlike Unity, which moves
        /// the Animator to the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 2;
    }

    /// <summary>Play marks the clip playing for its length (or until Stop when it loops).</summary>
    public class AudioSource : Behaviour
    {
        float m_StartTime;
        bool m_Playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }

        public float time
        {
            get { return m_Playing ? Time.time - m_StartTime : 0f; }
            set { m_StartTime = Time.time - value; }
        }

        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.time - m_StartTime < clip.length); }
        }

        public void Play()
        {
            m_Playing = true;
            m_StartTime = Time.time;
        }

        /// <summary>
        /// The delay is ignored and playing starts at once, unlike Unity, which waits that many
        /// samples.
        /// </summary>
        public void Play(ulong delay)
        {
            Play();
        }

        /// <summary>
        /// Plays nothing and leaves isPlaying as it was, unlike Unity, which plays the clip over
        /// whatever is already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            m_Playing = false;
        }

        /// <summary>
        /// After Pause, time reads 0 because the source counts as stopped, unlike Unity, which
        /// keeps the position so playback can resume.
        /// </summary>
        public void Pause()
        {
            m_Playing = false;
        }

        /// <summary>
        /// Empty, unlike Unity, which makes a temporary object at the position to play the clip.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public RenderTexture targetTexture { get; set; }

        /// <summary>The enabled camera on an active object tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera"))
                        return c;
                }
                return null;
            }
        }

        /// <summary>
        /// Always gives main, unlike Unity, which gives the camera rendering right now and null
        /// outside rendering.
        /// </summary>
        public static Camera current
        {
            get { return main; }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                {
                    if (c.isActiveAndEnabled)
                        list.Add(c);
                }
                return list.ToArray();
            }
        }

        public Rect rect
        {
            get { return m_Rect; }
            set { m_Rect = value; }
        }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(m_Rect.x * w, m_Rect.y * h, m_Rect.width * w, m_Rect.height * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                m_Rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public float aspect
        {
            get
            {
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
        }
    }

    /// <summary>A collider is a Component with an enabled flag (Unity's Collider is not a Behaviour).</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class PolygonCollider2D : Collider2D
    {
        List<Vector2[]> m_Paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };

        public Vector2[] points
        {
            get { return m_Paths.Count > 0 ? m_Paths[0] : new Vector2[0]; }
            set
            {
                if (m_Paths.Count == 0)
                    m_Paths.Add(value);
                else
                    m_Paths[0] = value;
            }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        /// <summary>
        /// Gives the shared mesh itself, made empty if there is none, unlike Unity, which copies
        /// the shared mesh for this filter.
        /// </summary>
        public Mesh mesh
        {
            get { return m_Mesh ?? (m_Mesh = new Mesh()); }
            set { m_Mesh = value; }
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name, even for an unknown one, unlike Unity, which
        /// gives null.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            mainTexture = source.mainTexture;
            color = source.color;
            renderQueue = source.renderQueue;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
            name = source.name;
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 3000;

        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public float GetFloat(string name) { object v; return m_Properties.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        /// <summary>
        /// Gives the shared material itself, unlike Unity, whose getter makes a copy for this
        /// renderer, so changes here reach every user of it.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Play(bool withChildren) { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void Stop(bool withChildren) { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void Clear() { }
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    /// <summary>
    /// A texture keeps its pixels (RGBA, rows bottom to top) or the image bytes it was loaded from;
    /// LoadImage reads the PNG/JPEG size only, so a loaded image reads back as white pixels.
    /// </summary>
    public sealed class Texture2D : Texture
    {
        Color[] m_Pixels;
        byte[] m_Image;
        readonly TextureFormat m_Format;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            m_Format = format;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap)
        {
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        static Color[] Fill(int count, Color c)
        {
            Color[] a = new Color[count];
            for (int i = 0; i < count; i++)
                a[i] = c;
            return a;
        }

        Color[] Pixels
        {
            get
            {
                if (m_Pixels == null || m_Pixels.Length != width * height)
                    m_Pixels = Fill(width * height, m_Image != null ? Color.white : new Color(0.8f, 0.8f, 0.8f, 0.8f));
                return m_Pixels;
            }
        }

        /// <summary>Keeps the bytes and takes the size from a PNG or JPEG header; false if it is neither.</summary>
        public bool LoadImage(byte[] data)
        {
            int w, h;
            if (data == null || !ImageSize(data, out w, out h))
            {
                width = height = 8;
                m_Pixels = Fill(64, new Color(1f, 0f, 0f, 1f));
                m_Image = null;
                return false;
            }
            width = w;
            height = h;
            m_Image = data;
            m_Pixels = null;
            return true;
        }

        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            return LoadImage(data);
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length && d[i] == 0xFF)
                {
                    int marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = null;
            m_Image = null;
            return true;
        }

        public Color GetPixel(int x, int y)
        {
            x = Math.Max(0, Math.Min(width - 1, x));
            y = Math.Max(0, Math.Min(height - 1, y));
            return width == 0 || height == 0 ? Color.clear : Pixels[y * width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height)
            {
                Pixels[y * width + x] = color;
                m_Image = null;
            }
        }

        public Color GetPixelBilinear(float u, float v)
        {
            if (width == 0 || height == 0)
                return Color.clear;
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(a, b, fy);
        }

        public Color[] GetPixels()
        {
            return GetPixels(0);
        }

        public Color[] GetPixels(int miplevel)
        {
            return (Color[])Pixels.Clone();
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            Color[] p = Pixels;
            Array.Copy(colors, p, Math.Min(colors.Length, p.Length));
            m_Image = null;
        }

        /// <summary>Reads the screen, which here shows nothing: the area reads as black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            for (int y = 0; y < (int)source.height; y++)
            {
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, Color.black);
            }
        }

        /// <summary>The loaded image's bytes if untouched, else the pixels encoded as a PNG.</summary>
        public byte[] EncodeToPNG()
        {
            if (m_Image != null && m_Image.Length > 3 && m_Image[1] == 'P')
                return m_Image;
            return Png.Encode(width, height, Pixels);
        }
    }

    // A plain PNG writer (8-bit RGBA, no filtering) for EncodeToPNG.
    static class Png
    {
        static uint[] s_Crc;

        internal static byte[] Encode(int width, int height, Color[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true))
                raw.WriteTo(z);

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] b = new byte[12 + data.Length];
            BigEndian(b, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, b, 4);
            Array.Copy(data, 0, b, 8, data.Length);
            BigEndian(b, 8 + data.Length, Crc(b, 4, 4 + data.Length));
            s.Write(b, 0, b.Length);
        }

        static uint Crc(byte[] b, int start, int count)
        {
            if (s_Crc == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_Crc = table;
            }
            uint crc = 0xFFFFFFFFu;
            for (int i = start; i < start + count; i++)
                crc = s_Crc[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public static RenderTexture active { get; set; }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }

    public sealed class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }

        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get { return 16; } }

        public void RequestCharactersInTexture(string characters)
        {
        }

        public void RequestCharactersInTexture(string characters, int size)
        {
        }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }
    }

    /// <summary>An asset bundle holds no assets here (there are no scenes or prefabs to load).</summary>
    public sealed class AssetBundle : Object
    {
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null || binary.Length == 0)
                return null;
            return new AssetBundle();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; } = 14;
    }
}
