/// <summary>
/// Spawns a text object from a prefab, parents it under the given BaconPlain (or under
/// BaconPlain.root() when none is given), adds a BaconText component and calls reset_params before
/// setting the text. The text, fontSize and anchor properties read and write the TextMesh on the
/// same GameObject, so the prefab must carry a TextMesh.
/// </summary>
[System.Serializable]
public class BaconText : BaconPlain
{
    [System.NonSerialized]
    protected static UnityEngine.GameObject prefab_;

    public static BaconText Create(string text)
    {
        return Create(BaconPlain.root(), text);
    }

    public static BaconText Create(BaconPlain parent, string text)
    {
        var go = UnityEngine.Object.Instantiate(prefab(), UnityEngine.Vector3.zero, UnityEngine.Quaternion.Euler(0, 0, 0)) as UnityEngine.GameObject;
        // The object is named after its initial text; changing text later does not rename it.
        go.name = text;
        go.transform.parent = parent.transform;

        var  plain = go.AddComponent(typeof(BaconText)) as BaconText;
        plain.reset_params();
        // The text is assigned after reset_params, so the caller's text is the value left in
        // place.
        plain.text = text;

        return plain;
    }

    public static UnityEngine.GameObject prefab()
    {
        // A static cache shared by all instances, so Resources.Load only runs when the cache is
        // still null.
        if (prefab_ == null)
        {
            prefab_ = UnityEngine.Resources.Load("lib/bacon/BaconTextPrefab") as UnityEngine.GameObject;
        }
        return prefab_;
    }

    public UnityEngine.TextMesh textMesh {
        get {
            // Fetched with GetComponent on every access; nothing is cached.
            return GetComponent(typeof(UnityEngine.TextMesh)) as UnityEngine.TextMesh;
        }
    }

    public string text {
        get {
            return textMesh.text;
        }
        set {
            textMesh.text = value;
        }
    }

    public int fontSize {
        get {
            return textMesh.fontSize;
        }
        set {
            textMesh.fontSize = value;
        }
    }

    public UnityEngine.TextAnchor anchor {
        get {
            return textMesh.anchor;
        }
        set {
            textMesh.anchor = value;
        }
    }
}
