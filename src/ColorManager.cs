/*
 * Switches a renderer among a one-color, a two-color and a three-color material, setting the
 * chosen colors and a gradient range as shader properties. The materials are built once in Awake
 * from the serialized shaders and reused. Each update only rewrites properties and swaps which
 * material the renderer uses. The last colors and their count are kept so GetColors can report
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour
{
    private string color_1_identifier = "_ColorA";
    private string color_2_identifier = "_ColorB";
    private string color_3_identifier = "_ColorC";

    private string scale_identifier = "_Dimentions";

    [SerializeField] private Shader gradient_3_shader;
    [SerializeField] private Shader gradient_2_shader;
    [SerializeField] private Shader mono_shader;


    [SerializeField] private Color color_1;
    [SerializeField] private Color color_2;
    [SerializeField] private Color color_3;
    [SerializeField] private int colors_count;

    

    private Material material_3;
    private Material material_2;
    private Material material_1;

    /// <summary>
    /// The update methods rely on these materials, so they must not be called before Awake has run.
    /// </summary>
    void Awake()
    {
        material_3 = new Material(gradient_3_shader);
        material_2 = new Material(gradient_2_shader);
        material_1 = new Material(mono_shader);
    }

    /// <summary>
    /// The two floats go into the shader's range vector; callers here pass 0 and 0.05 in place of
    /// the -0.6 to 0.6 default.
    /// </summary>
    public void UpdateColors_3(Color color_1, Color color_2, Color color_3, float min_dimention = -0.6f, float max_dimention = 0.6f)
    {
        this.color_1 = color_1;
        this.color_2 = color_2;
        this.color_3 = color_3;

        material_3.SetColor(color_1_identifier, color_1);
        material_3.SetColor(color_2_identifier, color_2);
        material_3.SetColor(color_3_identifier, color_3);
        material_3.SetVector(scale_identifier, new Vector2(min_dimention, max_dimention));

        colors_count = 3;
        GetComponent<Renderer>().material = material_3;
    }

    public void UpdateColors_2(Color color_1, Color color_2, float min_dimention = -0.6f, float max_dimention = 0.6f)
    {
        this.color_1 = color_1;
        this.color_2 = color_2;

        material_2.SetColor(color_1_identifier, color_1);
        material_2.SetColor(color_2_identifier, color_2);
        material_2.SetVector(scale_identifier, new Vector2(min_dimention, max_dimention));

        colors_count = 2;
        GetComponent<Renderer>().material = material_2;
    }

    public void UpdateColors_1(Color color_1)
    {
        this.color_1 = color_1;

        material_1.SetColor(color_1_identifier, color_1);

        colors_count = 1;
        GetComponent<Renderer>().material = material_1;
    }

    /// <summary>
    /// All three stored colors are returned whatever the count, so slots past the count may hold
    /// colors from an earlier call.
    /// </summary>
    public KeyValuePair<int, Color[]> GetColors()
    {
        return new KeyValuePair<int, Color[]>(colors_count, new Color[] { color_1, color_2, color_3 });
    }
}
