/// <summary>
/// Builds a textured quad from a prefab, loads the named texture from Resources with a fallback,
/// and sizes both the quad and its UV window in pixels. Pixel sizes become local scale through
/// Bacon.Pixel2Scale. Texture offsets and sizes become material UV values by dividing by the
/// texture's pixel dimensions, so a texture must be set before those setters run. The protected
/// fields keep the pixel values as given, and the getters return them rather than reading the
/// transform or material back.
/// </summary>
[System.Serializable]
public class BaconTexture : BaconPlain
{
    [System.NonSerialized]
    protected static UnityEngine.GameObject prefab_;

    /// <summary>
    /// Quad size in pixels, turned into x and y local scale by the width and height setters.
    /// </summary>
    protected int width_;
    protected int height_;

    /// <summary>
    /// Pixel offsets into the texture, 0 until set. The UV origin is bottom-left, so the y offset
    /// counts up from the bottom edge.
    /// </summary>
    protected float texture_offset_x = 0;
    protected float texture_offset_y = 0;
    /// <summary>
    /// Visible texture window in pixels, 0 until SetTextureSize or SetTextureUV runs.
    /// </summary>
    protected int   texture_size_x;
    protected int   texture_size_y;


    public static BaconTexture Create(string texname)
    {
        return Create(BaconPlain.root(), texname);
    }

    public static BaconTexture Create(BaconPlain parent, string texname)
    {
        return Create(parent, texname, typeof(BaconTexture));
    }

    /// <summary>
    /// klass must be BaconTexture or a subclass; otherwise the as-cast yields null.
    /// </summary>
    public static BaconTexture Create(BaconPlain parent, string texname, System.Type klass)
    {
        var plain = BaconPlain.Create(parent, texname, prefab(), klass) as BaconTexture;
        // Resets position and rotation to identity relative to the parent.
        plain.transform.localPosition = UnityEngine.Vector3.zero;
        plain.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);

        // With a null or empty name, no texture is loaded, the size is left as it is, and the
        // object is renamed "null texture".
        if (!string.IsNullOrEmpty(texname))
        {
            var tex = plain.SetTexture(texname);
            var w = tex.width;
            var h = tex.height;
            // For a 256x128 texture, the quad is sized 256x128 pixels and the UV scale becomes
            // (1,1), so the whole image shows at pixel scale.
            plain.SetSize(w, h);
            plain.SetTextureSize(w, h);
        } else {
            plain.name = "null texture";
        }
        return plain;
    }

    public static UnityEngine.Texture LoadTexture(string resname)
    {
        var tex = UnityEngine.Resources.Load("bacon_textures/"+resname) as UnityEngine.Texture;
        // A missing asset compares as false, so a message is printed and bacon_default is loaded
        // instead; if that is also missing, null is returned.
        if (!tex)
        {
            UnityEngine.MonoBehaviour.print("++ TEX ERROR: " + resname + " ++");
            tex = UnityEngine.Resources.Load("bacon_textures/" + "bacon_default") as UnityEngine.Texture;
        }
        return tex;
    }

    public static UnityEngine.GameObject prefab()
    {
        if (prefab_ == null)
        {
            prefab_ = UnityEngine.Resources.Load("lib/bacon/BaconTextureQuadPrefab") as UnityEngine.GameObject;
        }
        return prefab_;
    }

    public UnityEngine.Texture texture {
        get {
            // Renderer.material gives this renderer its own material instance, so the change does
            // not reach other quads made from the prefab.
            return renderer.material.mainTexture;
        }
        set{
            renderer.material.mainTexture = value;
        }
    }

    public int width {
        get {
            return width_;
        }
        set {
            width_ = value;
            // Pixels become local scale. For example, 64 px times a Pixel2Scale of 0.0125 gives a
            // scale of 0.8; z scale is left untouched.
            var scale = transform.localScale;
            scale.x = width_ * Bacon.Pixel2Scale;
            transform.localScale = scale;
        }
    }

    public int height {
        get {
            return height_;
        }
        set {
            height_ = value;
            var scale = transform.localScale;
            scale.y = height_ * Bacon.Pixel2Scale;
            transform.localScale = scale;
        }
    }

    public float textureOffsetX {
        get{
            return texture_offset_x;
        }
        set{
            texture_offset_x = value;
            var offset = material.mainTextureOffset;
            // Turns pixels into UV units: an offset of 32 on a 128-wide texture gives 0.25.
            offset.x = value / texture.width;
            material.mainTextureOffset = offset;
        }
    }

    public float textureOffsetY {
        get{
            return texture_offset_y;
        }
        set{
            texture_offset_y = value;
            var offset = material.mainTextureOffset;
            offset.y = value / texture.height;
            material.mainTextureOffset = offset;
        }
    }

    public int textureSizeX {
        get {
            return texture_size_x;
        }
        set {
            texture_size_x = value;
            var scale = material.mainTextureScale;
            // The 1.0f forces float division, since int by int would give 0 for any window smaller
            // than the texture: 64 of 256 gives 0.25.
            scale.x = 1.0f * value / texture.width;
            material.mainTextureScale = scale;
        }
    }

    public int textureSizeY {
        get {
            return texture_size_y;
        }
        set {
            texture_size_y = value;
            var scale = material.mainTextureScale;
            scale.y = 1.0f * value / texture.height;
            material.mainTextureScale = scale;
        }
    }

    public UnityEngine.Texture SetTexture(string resname)
    {
        texture = LoadTexture(resname);
        return texture;
    }

    public void SetSize(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>
    /// Sizes the quad and its UV window to the same w×h, so a sub-rectangle of the texture shows at
    /// pixel scale.
    /// </summary>
    public void SetSizeAndTextureUV(int x, int y, int w, int h)
    {
        SetSize(w, h);
        SetTextureUV(x, y, w, h);
    }

    public void SetTextureUV(int x, int y, int w, int h)
    {
        // Offset and scale are separate material values, so the order of these two calls does not
        // matter.
        SetTextureOffset(x, y);
        SetTextureSize(w, h);
    }

    public void SetTextureOffset(int x, int y)
    {
        textureOffsetX = x;
        textureOffsetY = y;
    }

    public void SetTextureSize(int w, int h)
    {
        textureSizeX = w;
        textureSizeY = h;
    }
}
