/*
 * Builds a line of text by instantiating the letter prefab once per character and giving each
 * Letter the UV rectangle of its character's cell in an evenly divided glyph grid. Letters are
 * spaced 1 + letterSpacing apart from the object's position and parented to it; changeText
 * destroys them and rebuilds from text.
 */
using UnityEngine;

public class DisplayText_Briviria : MonoBehaviour
{
	public string text;
	public string templateString = "1234567890-=!@#$%^&*()_+,./;'\\<>?:\"|";
	public int templateStringWidth = 6;
	public int templateStringHeight = 6;
	public Texture texture;
	public Material text_Mat;
	public float letterSpacing;
	public bool continuousUpdate;
	public GameObject letter;
	
	private int lengthOfTemplateString;
	private int eachLetterWidth;
	private int eachLetterHeight;
	private Letter[] letters;
	private Transform myT;
	private float scaleX = 0, scaleY = 0;
	
	private bool _enableRenderer;
	public bool enableRenderer
	{
		get {
			return _enableRenderer;
		} 
		set {
			_enableRenderer = value;
			for (int i = 0; i < letters.Length; i++) {
				letters[i].renderer.enabled = value;
			}
		}
	}
	
	public void changeText(string text)
	{
		this.text = text;
		for (int i = 0; i < letters.Length; i++) {
			Destroy(letters[i].gameObject);
		}
		createLetter();
	}
	
	//Let text be changed immediately
	public void changeText()
	{
		for (int i = 0; i < letters.Length; i++) {
			Destroy(letters[i].gameObject);
		}
		createLetter();
	}

	void Awake()
	{
		myT = transform;
		createLetter();
		// Applied after createLetter, so letters are built at unit size and then shrink with their
		// parent.
		transform.localScale = new Vector3(0.45f,0.5f, 0.5f);
	}
	
	void createLetter()
	{
		// Detached and at unit scale, the object's world scale is 1, so letters parented under it
		// keep their world placement without scale compensation; restoring scale and parent
		// afterwards carries them along.
		Transform tmpParent = myT.parent;
		myT.parent = null;
		Vector3 tmpSize = myT.localScale;
		myT.localScale = new Vector3(1, 1, 1);

		letters = new Letter[text.Length];	
		for (int i = 0; i < text.Length; i++) {	
			// One instance per character, including characters missing from templateString, which
			// are never given UVs or a position here.
			GameObject letterGO = Instantiate(letter) as GameObject;
			letters[i] = letterGO.GetComponent<Letter>();
		}
		
		lengthOfTemplateString = templateStringWidth * templateStringHeight;
		eachLetterHeight = texture.height / templateStringHeight;
		// Integer division: a 256-pixel texture split 6 ways gives 42-pixel cells, so j = 7
		// (column 1, row 1) maps to u from 42/256 to 84/256.
		eachLetterWidth = texture.width / templateStringWidth;
				
		for (int i = 0; i < text.Length; i++) {
			for (int j = 0; j < templateString.Length; j++) {
				if (text[i] == templateString[j]) {
					Vector3 pos = new Vector3(myT.position.x + i * (1 + letterSpacing), myT.position.y, myT.position.z);
					int temX = j % templateStringWidth;
					int temY = j / templateStringWidth;
					
					Vector2 [] v2 = new Vector2[4];
					v2[0] = new Vector2(eachLetterWidth*temX/(float)texture.width, eachLetterHeight*temY/(float)texture.height);
					v2[1] = new Vector2(eachLetterWidth*temX/(float)texture.width, eachLetterHeight*(temY+1)/(float)texture.height);
					v2[2] = new Vector2(eachLetterWidth*(temX+1)/(float)texture.width, eachLetterHeight*(temY+1)/(float)texture.height);
					v2[3] = new Vector2(eachLetterWidth*(temX+1)/(float)texture.width, eachLetterHeight*temY/(float)texture.height);
					letters[i].init(v2, pos, texture);
					letters[i].renderer.material = text_Mat;
					letters[i].transform.parent = transform;
					letters[i].transform.localScale = transform.localScale;
				}
			}
		}		
		myT.localScale = tmpSize;
		myT.parent = tmpParent;
	}
}
