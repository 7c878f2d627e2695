// Stand-in for the game engine's API (UnityEngine), headless: renderers draw nothing and keep their materials.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = { new Material() };

        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; }
        }

        // Reading gives the renderer its own copies (once), as the engine does; clones copy again.
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < shared.Length; i++)
                    if (shared[i] != null && shared[i].owner != this)
                        shared[i] = new Material(shared[i]) { owner = this };
                // The renderer's own array is returned, and the setter keeps the caller's array;
                // Unity hands out and takes in copies, so here writing an element of the returned
                // array changes the renderer.
                return shared;
            }
            set
            {
                shared = value;
                foreach (Material m in value)
                    if (m != null)
                        m.owner = this;
            }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }

        // A unit cube through the object's transform.
        public Bounds bounds
        {
            get
            {
                // Unity takes bounds from the mesh or trail that is drawn, not from a fixed cube.
                Bounds world = new Bounds(transform.TransformPoint(new Vector3(-0.5f, -0.5f, -0.5f)), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material : Object
    {
        internal Renderer owner;
        readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public Texture mainTexture;
        public Vector2 mainTextureOffset = Vector2.zero;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            foreach (var kv in source.values)
                values[kv.Key] = kv.Value;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            values[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            object v;
            return values.TryGetValue(propertyName, out v) ? (Color)v : Color.white;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            if (propertyName == "_MainTex")
                mainTextureOffset = offset;
            else
                values[propertyName + "_ST"] = offset;
        }

        public void SetFloat(string propertyName, float value)
        {
            values[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            object v;
            return values.TryGetValue(propertyName, out v) ? (float)v : 0f;
        }
    }
}
