// Stand-in for the Unity engine's renderer, camera, animation, audio and particle components.
// These are recorders, not simulations: each keeps what was asked of it, so a run can be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public enum RenderTextureFormat
    {
        Default
    }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format;
        public int depth;

        /// <summary>Temporary textures taken and not yet released.</summary>
        public static int temporaryCount { get; private set; }

        /// <summary>
        /// Each call builds a new texture and counts it, where Unity may hand back one from its
        /// pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            temporaryCount++;
            return new RenderTexture { width = width, height = height, depth = depthBuffer, format = format, name = "Temporary " + width + "x" + height };
        }

        /// <summary>
        /// Only lowers the count and frees nothing, unlike Unity, which returns the texture to its
        /// pool.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null)
            {
                temporaryCount--;
            }
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out int id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }
    }

    public class Material : Object
    {
        public readonly Dictionary<int, object> properties = new Dictionary<int, object>();

        public Material(Shader shader)
        {
            name = shader == null ? "Material" : shader.name;
        }

        public void SetTexture(int nameID, Texture value) { properties[nameID] = value; }
        public void SetFloat(int nameID, float value) { properties[nameID] = value; }
        public Texture GetTexture(int nameID) { return properties.TryGetValue(nameID, out object v) ? v as Texture : null; }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetVector(string name, Vector4 value) { values[name] = value; }
        public Vector4 GetVector(string name) { return values.TryGetValue(name, out object v) ? (Vector4)v : default(Vector4); }
        public void SetInt(string name, int value) { values[name] = value; }
        public int GetInt(string name) { return values.TryGetValue(name, out object v) ? (int)v : 0; }
    }

    public static class Graphics
    {
        public struct BlitCall
        {
            public Texture source;
            public RenderTexture destination;
            public Material material;
            public int pass;
        }

        /// <summary>Every Blit asked for, in order; a null destination is the screen.</summary>
        public static readonly List<BlitCall> blits = new List<BlitCall>();

        /// <summary>
        /// Nothing is drawn, unlike Unity; the call is only appended to blits.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            blits.Add(new BlitCall { source = source, destination = dest, pass = -1 });
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            blits.Add(new BlitCall { source = source, destination = dest, material = mat, pass = pass });
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>The size of the drawn area; bounds are centred on the object's position.</summary>
        public Vector3 size = Vector3.one;

        private readonly Dictionary<string, object> block = new Dictionary<string, object>();

        public Bounds bounds
        {
            get { return new Bounds(transform.position, size); }
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            foreach (KeyValuePair<string, object> pair in block)
            {
                properties.values[pair.Key] = pair.Value;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.Clear();
            foreach (KeyValuePair<string, object> pair in properties.values)
            {
                block[pair.Key] = pair.Value;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                // Unity also requires the MainCamera tag, but this stub ignores tags and returns
                // the first enabled camera it finds.
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>Orthographic: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 centre = transform.position;
            // The given z is returned unchanged, whereas Unity treats it as a distance from the
            // camera.
            return new Vector3(
                centre.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                centre.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                position.z);
        }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AnimationClip : Object
    {
        public bool legacy;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public readonly List<string> played = new List<string>();

        /// <summary>
        /// Returns true for any name, even with no clip, where Unity returns false for an animation
        /// it cannot find.
        /// </summary>
        public bool Play(string animation)
        {
            played.Add(animation);
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public int playCount;

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public int playCount;

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }
    }
}
