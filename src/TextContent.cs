using UnityEngine;

/// <summary>
/// A text on screen: a text mesh and its renderer on this object, with an optional shadow copy.
/// </summary>
public class TextContent : MonoBehaviour
{
    public TextMesh textMesh;
    public TextContent shadowText;

    public string Text
    {
        get { return textMesh.text; }
        set
        {
            textMesh.text = value;
            if (shadowText != null)
                shadowText.Text = value;
        }
    }

    public Renderer textmesh_Renderer { get { return renderer; } }

    public float localPositionY
    {
        get { return transform.localPosition.y; }
        set { transform.localPosition = new Vector3(transform.localPosition.x, value, transform.localPosition.z); }
    }

    /// <summary>
    /// The text mesh takes a new text as soon as it is set, so nothing is left to apply here.
    /// </summary>
    public void Commit()
    {
    }
}
