/*
 * Precomputes, for each text row of a glyph texture (one per centerY entry), where each glyph
 * starts in u and its four UV corners, from glyph boundaries given in pixels. Init fills
 * jFontColor, and calling it again replaces every row.
 */
using UnityEngine;

public class JFont : ScriptableObject
{
	public Material text_Mat;
	public float[] widthInPixel;
	public float stringWidth;//The string in the supplied texture is the include only text's height NOT width of letter
	public float stringHeight;
	public float centerX;
	public float[] centerY;

	[HideInInspector]
	public JFontColor [] jFontColor;
	public float textureHeight;
	public float textureWidth;
	public string templateString = "0123456789";
					
	public void Init()
	{	
		jFontColor = new JFontColor[centerY.Length];
		for (int i = 0; i < jFontColor.Length; i ++) {
			jFontColor[i]= new JFontColor();	
			jFontColor[i].letterStartX = new float[widthInPixel.Length];
			jFontColor[i].uvArray = new V2Array[widthInPixel.Length -1];
			
			// n boundaries give n - 1 glyphs; letterStartX starts at the left edge of a string
			// centred on centerX and adds glyph widths, ending at its right edge. widthInPixel {0,
			// 10, 25}, textureWidth 100, centerX 50, stringWidth 40 give {0.1, 0.2, 0.35}.
			float tmpStartX = (centerX - stringWidth / 2) / textureWidth; 
			
			//Init jFontColor by jFont
			for(int j = 0; j < widthInPixel.Length - 1; j++)
			{
				jFontColor[i].letterStartX[j] = tmpStartX;
				jFontColor[i].uvArray[j] = new V2Array();
				// 1 - y / textureHeight turns a pixel y measured from the top into a v measured
				// from the bottom; corners run lower-left, upper-left, upper-right, lower-right.
				jFontColor[i].uvArray[j].x = new Vector2[]{
						new Vector2(widthInPixel[j] / textureWidth, 1 - (centerY[i] + stringHeight / 2) / textureHeight ),
						new Vector2(widthInPixel[j] / textureWidth, 1 - (centerY[i] - stringHeight / 2) / textureHeight ),
						new Vector2(widthInPixel[j + 1] / textureWidth, 1 - (centerY[i] - stringHeight / 2) / textureHeight ),
						new Vector2(widthInPixel[j + 1] / textureWidth, 1 - (centerY[i] + stringHeight / 2) / textureHeight )
					};
				tmpStartX += (widthInPixel[j + 1] - widthInPixel[j]) / textureWidth;
			}
			jFontColor[i].letterStartX[widthInPixel.Length - 1] = tmpStartX;
		}
	}
}

public class JFontColor
{
	public float [] letterStartX;
	public V2Array [] uvArray;
}
