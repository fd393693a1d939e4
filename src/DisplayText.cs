/*
 * Builds a line of text as one textured quad per character, cut from a glyph atlas whose
 * horizontal UV bounds come from letterStartX. Create looks each character up in templateString,
 * builds a child quad through CreateRect and lays the quads left to right with a running cursor,
 * keeping transforms, renderers and meshes in parallel arrays. Setting text destroys the current
 * letters and runs Create again, and the color and rendererEnabled setters act only on the letters
 * that exist at that moment.
 */
using UnityEngine;

public class DisplayText : MonoBehaviour
{
	public Transform myT;
	public GameObject myGO;
	public string templateString = "1234567890-=!@#$%^&*()_+,./;'\\<>?:\"|";
	public int templateStringWidth = 6;
	public int templateStringHeight = 6;
	public string _text;
	public Texture texture;
	/// <summary>
	/// Indexed by template position j and j + 1, so it needs one more entry than templateString;
	/// the values are used directly as texture u coordinates, each glyph spanning letterStartX[j]
	/// to letterStartX[j + 1].
	/// </summary>
	public float[] letterStartX;
	public float letterSpacing;
	public GameObject letter;

	
	private int lengthOfTemplateString;
	private int eachLetterWidth;
	private int eachLetterHeight;
	private float _internalScale;//to convert one letter pixel size to ingame size
	public Material textMaterial;
	
	
	public float letterHalfHeight;
	/// <summary>
	/// Sized to _text.Length by Create; a character absent from templateString gets no quad and
	/// leaves its slot in each array null.
	/// </summary>
	public Transform [] letter_T;
	public Renderer [] letter_R;
	public Mesh [] letter_Mesh;
	public TextAnchor textAnchor = TextAnchor.UpperLeft;
	private bool _renderer;
	private Color _color;
	private float currentLetterWorldStartX, currentLetterWorldStartY;
	
	private float textureHeight, textureWidth;
	
	public string text {
		get
		{
			return _text;
		}
		set
		{
			_text = value;
			ChangeText();
		}
	}
		
	public Color color {
		get {
			return _color;
		}
		set {
			// Create reads neither _color nor _renderer, so letters built by a later text change
			// do not pick up values set here.
			for (int i = 0; i < letter_R.Length; i ++) {
				letter_R[i].material.color = value;
			}
			
			_color = value;
		}
	}
	
	public bool rendererEnabled {
		get {
			return _renderer;
		}
		
		set {
			_renderer = value;
			
			if (value) {
				for (int i = 0; i < letter_R.Length; i ++) {
					letter_R[i].enabled = true;
				}
			} else {
				for (int i = 0; i < letter_R.Length; i ++) {
					letter_R[i].enabled = false;
				}		
			}
		}
	}
	
	public void ChangeText(string text)
	{
		this.text = text;
	}
	
	//Let text be changed by user and call this to change text
	public void ChangeText()
	{
		for (int i = 0; i < letter_T.Length; i++) {
			Destroy(letter_T[i].gameObject);
		}
		Create();
	}
	
	void Awake()
	{
		myT = transform;
	}
	
	/// <summary>
	/// Rewrites the UVs of existing letter meshes by index without creating or moving quads, so it
	/// needs letter_Mesh, _internalScale and textureWidth/Height from an earlier Create and a _text
	/// no longer than the one Create used; the next Create resets the cursor it advances.
	/// </summary>
	public void UpdateText()
	{
		lengthOfTemplateString = templateStringWidth * templateStringHeight;
		eachLetterHeight = texture.height / templateStringHeight;
		eachLetterWidth = texture.width / templateStringWidth;
		for (int i = 0; i < _text.Length; i++) {
			for (int j = 0; j < templateString.Length; j++) {
				if (_text[i] == templateString[j]) {
					int temY = j / templateStringWidth;
					currentLetterWorldStartX += ((letterStartX[j + 1] - letterStartX[j]) * _internalScale * textureWidth / 2);					
					letter_Mesh[i].uv = new Vector2[]{
					new Vector2(letterStartX[j], eachLetterHeight * temY/textureHeight),
					new Vector2(letterStartX[j], eachLetterHeight * temY/textureHeight + 1),
					new Vector2(letterStartX[j] + letterStartX[j+1]-letterStartX[j], eachLetterHeight * temY/textureHeight + 1),
					new Vector2(letterStartX[j] + letterStartX[j+1]-letterStartX[j], eachLetterHeight * temY/textureHeight)};
				}
			}
		}
	}
	
	public void Create()
	{
		currentLetterWorldStartX = 0;
		textureHeight = texture.height;
		textureWidth = texture.width;
		letter_T = new Transform[_text.Length];
		letter_R = new Renderer[_text.Length];
		letter_Mesh = new Mesh[_text.Length];
		
		// World units per texture pixel, chosen so the full texture height maps to 2 ×
		// letterHalfHeight: letterHalfHeight 0.5 with a 128-pixel texture gives 1/128.
		_internalScale = letterHalfHeight * 2 / textureHeight;
				
		lengthOfTemplateString = templateStringWidth * templateStringHeight;
		eachLetterHeight = texture.height / templateStringHeight;
		eachLetterWidth = texture.width / templateStringWidth;
		for (int i = 0; i < _text.Length; i++) {
			for (int j = 0; j < templateString.Length; j++) {
				if (_text[i] == templateString[j]) {
					int temX = j % templateStringWidth;
					int temY = j / templateStringWidth;

					// The cursor moves half the glyph width before placement and half after,
					// centring each quad in its slot. Example: letterStartX 0.10 and 0.15, texture
					// width 256, scale 1/128: 0.05 × 256 × 1/128 / 2 = 0.05, so the centre sits at
					// cursor + 0.05 and the next slot begins 0.1 later.
					currentLetterWorldStartX += ((letterStartX[j + 1] - letterStartX[j]) * _internalScale * textureWidth / 2);
					letter_T[i] = CreateRect.Create(
						(letterStartX[j + 1] - letterStartX[j]) * _internalScale * textureWidth / 2,
						letterHalfHeight,
						textMaterial,
						new Float4(
							letterStartX[j],
							eachLetterHeight * temY/textureHeight,
							letterStartX[j+1] - letterStartX[j],
							1),
						64).transform;
					// Assigning parent keeps the world position, so the letter is parented before
					// its offset is set.
					letter_T[i].parent = myT;
					letter_T[i].localPosition = new Vector3(currentLetterWorldStartX, currentLetterWorldStartY, 0);
					currentLetterWorldStartX += (letterStartX[j + 1] - letterStartX[j]) * _internalScale * textureWidth / 2;
					
					// Renderer and mesh come from CreateRect's static tmpR and tmpMesh, read
					// straight after this letter's Create call and before the next one.
					letter_R[i] = CreateRect.tmpR;
					letter_Mesh[i] = CreateRect.tmpMesh;
				}
			}
		}
		
		// After the loop the cursor holds the total line width, so subtracting half of it centres
		// the line: three letters 0.1 wide move from centres 0.05, 0.15, 0.25 to -0.1, 0, 0.1.
		// Every other anchor leaves the line starting at x = 0.
		if (textAnchor == TextAnchor.MiddleCenter) {
			for (int j = 0; j < letter_T.Length; j++) {
				letter_T[j].localPosition = new Vector3(letter_T[j].localPosition.x - currentLetterWorldStartX/2, letter_T[j].localPosition.y, 0);			
			}		
		}
	}
	
	//MUST called before assign text
	public void ChangeAlignmentBeforeCreate(TextAnchor textAnchor)
	{
		this.textAnchor = textAnchor;
		// Upper anchors start letters at +letterHalfHeight, Middle at 0, Lower at
		// -letterHalfHeight, so letterHalfHeight must already be set.
		switch(textAnchor) {
		case TextAnchor.MiddleCenter: currentLetterWorldStartY = 0;
			break;
		case TextAnchor.UpperCenter : currentLetterWorldStartY = letterHalfHeight;
			break;
		case TextAnchor.UpperLeft : currentLetterWorldStartY = letterHalfHeight;
			break;
		case TextAnchor.UpperRight : currentLetterWorldStartY = letterHalfHeight;
			break;
		case TextAnchor.MiddleLeft : currentLetterWorldStartY = 0;
			break;
		case TextAnchor.MiddleRight : currentLetterWorldStartY = 0;
			break;
		case TextAnchor.LowerLeft : currentLetterWorldStartY = -letterHalfHeight;
			break;
		case TextAnchor.LowerCenter : currentLetterWorldStartY = -letterHalfHeight;
			break;
		case TextAnchor.LowerRight : currentLetterWorldStartY = -letterHalfHeight;
			break;		
		}
	}
}
