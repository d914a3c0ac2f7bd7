// Stand-in for the Unity engine and its UI and TextMeshPro packages, not the engine: drawing state is
// kept for the screen to read, and no pixel is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) => this.shader = shader;

        public Shader shader { get; }
        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value) => properties[name] = value;
        public void SetFloat(string name, float value) => properties[name] = value;
        public void SetVector(string name, Vector2 value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out object value) ? (Color)value : default;
        public float GetFloat(string name) => properties.TryGetValue(name, out object value) ? (float)value : 0;
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class Canvas : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        private float fill_amount = 1;

        public float fillAmount
        {
            get => fill_amount;
            set => fill_amount = System.Math.Clamp(value, 0, 1);
        }
        public Sprite sprite { get; set; }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }
}
