// A stand-in for Unity's assets and rendering, audio and animation components (Resources,
// Texture, Material, renderers, Camera, Light, AudioSource, Animator), not the real engine:
// written from the calls the game makes. No art exists: Resources.Load gives named placeholders
// and blank prefabs; nothing is drawn or played, and none of these components throws.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum LightProbeUsage { Off }

    public enum ReflectionProbeUsage { Off }
}

namespace UnityEngine
{
    public sealed class Texture : Object { }

    public sealed class AudioClip : Object { }

    public sealed class RuntimeAnimatorController : Object { }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public sealed class Material : Object
    {
        Dictionary<string, Texture> textures; // other than _MainTex; made when first needed

        internal Material() { }

        public Material(Shader shader) { }

        public Texture mainTexture { get; set; }

        public void SetTexture(string name, Texture value)
        {
            if (name == "_MainTex") mainTexture = value;
            else (textures ??= new Dictionary<string, Texture>())[name] = value;
        }

        internal Material Copy()
        {
            var m = (Material)MemberwiseClone();
            m.NewId();
            if (textures != null) m.textures = new Dictionary<string, Texture>(textures);
            return m;
        }
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };

        public bool enabled { get; set; } = true;

        // The renderer's own array (not a copy).
        public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }

        public Material material
        {
            get
            {
                if (mats.Length == 0) mats = new[] { new Material() };
                return mats[0];
            }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
            }
        }

        public Rendering.LightProbeUsage lightProbeUsage { get; set; }
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
        public bool motionVectors { get; set; } = true;
        public bool receiveShadows { get; set; } = true;

        // A clone gets its own copies of the materials.
        internal override Component CloneFor(GameObject owner)
        {
            var r = (Renderer)base.CloneFor(owner);
            r.mats = Array.ConvertAll(mats, m => m?.Copy());
            return r;
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer { }

    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetTrigger(string name) { }

        public void ResetTrigger(string name) { }
    }

    public static class AnimatorUtility
    {
        public static void OptimizeTransformHierarchy(GameObject go, string[] exposedTransforms) { }
    }

    public sealed class Animation : Behaviour { }

    public sealed class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;

        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class Light : Behaviour { }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float fieldOfView { get; set; } = 60f;

        // As an orthographic camera: the ray starts on the view plane under the screen point
        // and goes along the camera's forward axis.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Transform t = transform;
            Vector3 origin = t != null ? t.position : new Vector3(0f, 0f, 0f);
            Quaternion rot = t != null ? t.rotation : Quaternion.identity;
            float w = Screen.width, h = Screen.height;
            Vector3 right = rot * new Vector3(1f, 0f, 0f), up = rot * new Vector3(0f, 1f, 0f);
            origin = origin + right * ((pos.x / w - 0.5f) * 2f * orthographicSize * w / h)
                            + up * ((pos.y / h - 0.5f) * 2f * orthographicSize);
            return new Ray(origin, rot * Vector3.forward);
        }
    }

    public static class Resources
    {
        internal const int PrefabParts = 133;
        internal const int MaterialsPerPart = 16;
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // "Audio/..." a clip, "Texture/..." a texture, "ac_..." an animator controller, any other
        // path a blank prefab (outside the scene until instantiated). Each asset is named by its path.
        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object asset)) return asset;
            if (path.StartsWith("Audio/")) asset = new AudioClip { name = path };
            else if (path.StartsWith("Texture/")) asset = new Texture { name = path };
            else if (path.StartsWith("ac_")) asset = new RuntimeAnimatorController { name = path };
            else asset = BlankPrefab(path);
            cache[path] = asset;
            return asset;
        }

        internal static void Reset() => cache.Clear();

        // A root with a MeshRenderer and an Animator; 133 children "part_k", each with a
        // SkinnedMeshRenderer of 16 materials and one child "part_k_0".
        static GameObject BlankPrefab(string path)
        {
            var root = new GameObject(path, false);
            root.Attach(new MeshRenderer());
            root.Attach(new Animator());
            for (int k = 0; k < PrefabParts; k++)
            {
                var part = new GameObject("part_" + k, false);
                Link(part, root);
                var skin = new SkinnedMeshRenderer();
                var mats = new Material[MaterialsPerPart];
                for (int m = 0; m < mats.Length; m++) mats[m] = new Material();
                skin.materials = mats;
                part.Attach(skin);
                Link(new GameObject("part_" + k + "_0", false), part);
            }
            return root;
        }

        static void Link(GameObject child, GameObject parent)
        {
            child.transform.parentT = parent.transform;
            parent.transform.children.Add(child.transform);
        }
    }
}
