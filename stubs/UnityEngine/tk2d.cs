// A stand-in for the 2D Toolkit plug-in, written for running this code outside the engine. The art is a blank
// placeholder: nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    private Color spriteColor = Color.white;

    // Setting it also sets the colour of the game object's renderer material, if it has a Renderer.
    public Color color
    {
        get { return spriteColor; }
        set
        {
            spriteColor = value;
            Renderer r = GetComponent<Renderer>();
            if (r != null)
            {
                r.material.color = value;
            }
        }
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    // The sprite's size in pixels.
    public Vector2 dimensions { get; set; } = Vector2.zero;
}

// A sprite collection: only the type exists in the stand-in.
public class tk2dSpriteCollectionData : MonoBehaviour
{
}
