/*
 * Static helpers that reshape quad meshes whose four vertices run lower-left, upper-left,
 * upper-right, lower-right, as the index use here shows. The Split methods read the source quad's
 * vertex and UV bounds, build points with matching UVs, turn each cell into a new object through
 * CreateRect.Create and place every piece at the source's world position so the pieces overlay the
 * original. ChangePivotPoint and AddOffset edit vertices, FlipHorizontal swaps UVs and
 * FreezeRotation bakes rotation into the mesh, each by changing a copied array and assigning it
 * back.
 */
using System;
using UnityEngine;

public class ModifyMesh : MonoBehaviour 
{
	/// <summary>
	/// Cuts the quad into four pieces around one random interior point T1 plus one random point on
	/// each edge (T2 top, T3 bottom, R1 left, R2 right); pieces return lower-left, upper-left,
	/// upper-right, lower-right, and only position is copied from t.
	/// </summary>
	public static Transform [] Split(Transform t)
	{
		Mesh mesh = t.GetComponent<MeshFilter>().mesh;
		Texture texture = t.renderer.material.mainTexture;
		float heightT = mesh.vertices[2].y;
		float heightB = mesh.vertices[0].y;
		float widthL = mesh.vertices[0].x;
		float widthR = mesh.vertices[2].x;
		float w = widthR - widthL;
		float h = heightT - heightB;
		
		float heightUpperT = mesh.uv[2].y;
		float heightUpperB = mesh.uv[0].y;
		float widthUpperL = mesh.uv[0].x;
		float widthUpperR = mesh.uv[2].x;
		float uv_w = widthUpperR - widthUpperL;
		float uv_h = heightUpperT - heightUpperB;
		
		float t1 = UnityEngine.Random.Range(-0.3f, 0.3f);
		float t2 = UnityEngine.Random.Range(-0.3f, 0.3f);
		
		// Offsets are up to ±0.3 of the size from the local origin, with the UV the same fraction
		// from the UV midpoint measured from 0, so vertex and texture line up when the quad is
		// centred on its origin and uv[0] is (0,0). Example: w 2, uv_w 1, t1 0.1 give x 0.2 and u
		// 0.6. New points sit at z = -1.
		Vector3 T1 = new Vector3(w * t1, h * t2, -1);
		Vector2 T1_uv = new Vector2(uv_w * t1 + uv_w / 2, uv_h * t2 + uv_h/2);
		
		t1 = UnityEngine.Random.Range(-0.3f, 0.3f);
		Vector3 T2 = new Vector3(w * t1, heightT, -1);		
		Vector2 T2_uv = new Vector2(uv_w * t1 + uv_w / 2, heightUpperT);	
		
		t1 = UnityEngine.Random.Range(-0.3f, 0.3f);
		Vector3 T3 = new Vector3(w * t1, heightB, -1);	
		Vector2 T3_uv = new Vector2(uv_w * t1 + uv_w / 2, heightUpperB);
		
		t2 = UnityEngine.Random.Range(-0.3f, 0.3f);
		Vector3 R1 = new Vector3(widthL, h * t2, -1);
		Vector2 R1_uv = new Vector2(widthUpperL, uv_h * t2 + uv_h/2);
		
		t2 = UnityEngine.Random.Range(-0.3f, 0.3f);
		Vector3 R2 = new Vector3(widthR, h * t2, -1);
		Vector2 R2_uv = new Vector2(widthUpperR, uv_h * t2 + uv_h/2);
					
		Transform [] createCell = new Transform[4];
		GameObject rect = CreateRect.Create(
			new Vector3[]{mesh.vertices[0], R1, T1, T3}, 
			texture, 
			new Vector2[]{mesh.uv[0], R1_uv, T1_uv, T3_uv});
		createCell[0] = rect.transform;
		
		rect = CreateRect.Create(
			new Vector3[]{R1, mesh.vertices[1], T2, T1}, 
			texture, 
			new Vector2[]{R1_uv, mesh.uv[1], T2_uv, T1_uv});
		createCell[1] = rect.transform;
		
		rect = CreateRect.Create(
			new Vector3[]{T1, T2, mesh.vertices[2], R2}, 
			texture, 
			new Vector2[]{T1_uv, T2_uv, mesh.uv[2], R2_uv});
		createCell[2] = rect.transform;
		
		rect = CreateRect.Create(
			new Vector3[]{T3, T1, R2, mesh.vertices[3]}, 
			texture, 
			new Vector2[]{T3_uv, T1_uv, R2_uv, mesh.uv[3]});
		createCell[3] = rect.transform;
		
		for (int i = 0; i < createCell.Length; i++) {		
			createCell[i].position = t.position;
		}
		
		return createCell;
	}
	
	/// <summary>
	/// Splits into numRow × numCol jittered cells, returned column by column from the left, bottom
	/// to top within a column. A given uv replaces the source UVs, x and y being its lower-left
	/// corner, z its width and w its height.
	/// </summary>
	public static Transform [] Split(Transform t, int numRow, int numCol, Material material = null, Float4 uv = null)
	{
		Mesh mesh = t.GetComponent<MeshFilter>().mesh;
		float heightT = mesh.vertices[2].y;
		float heightB = mesh.vertices[0].y;
		float widthL = mesh.vertices[0].x;
		float widthR = mesh.vertices[2].x;
		float w = widthR - widthL;
		float h = heightT - heightB;
		
		float heightUpperT, heightUpperB, widthUpperL,widthUpperR,uv_w;
		if (uv == null) {
			heightUpperT = mesh.uv[2].y;
			heightUpperB = mesh.uv[0].y;
			widthUpperL = mesh.uv[0].x;
			widthUpperR = mesh.uv[2].x;
			uv_w = widthUpperR - widthUpperL;
		} else {
			heightUpperT = uv.y + uv.w;
			heightUpperB = uv.y;
			widthUpperL = uv.x;
			widthUpperR = uv.x + uv.z;
			uv_w = widthUpperR - widthUpperL;
		}
		
		float uv_h = heightUpperT - heightUpperB;
		//subSquare size
		float stepX = w / numCol;
		float stepY = h / numRow;
		//subUV size
		float uvStepX = uv_w / numCol;
		float uvStepY = uv_h / numRow;
		
		// Points are stored column by column, point (column i, row j) at index i * (numRow + 1) +
		// j. Corners are the source vertices with z lowered by 1, edge points slide only along
		// their edge, and interior points move in both axes.
		Vector3 [] vertices = new Vector3[(numRow+1) * (numCol+1)];
		Vector2 [] uvs = new Vector2[(numRow+1) * (numCol+1)];
		int verticeIndex = 0;
		
		for (int i = 0; i < numCol + 1; i++ ) {
			for (int j = 0; j < numRow + 1; j++) {
										
				if (i == 0) {
					if(j == 0) {
						vertices[verticeIndex] = mesh.vertices[0];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = new Vector2(widthUpperL, heightUpperB);
						
					} else if(j == numRow) {
						vertices[verticeIndex] = mesh.vertices[1];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = new Vector2(widthUpperL, heightUpperT);
						
					} else {
						// Jitter is at most 0.4 of a step, so neighbouring points on a line stay
						// at least 0.2 of a step apart and never cross; the same factor moves the
						// UV, so the texture follows the vertex.
						float t2 = UnityEngine.Random.Range(-0.4f, 0.4f);

						vertices[verticeIndex] = new Vector3(widthL, heightB + stepY * j + t2 * stepY, -1);
						uvs[verticeIndex++] = new Vector2(widthUpperL, heightUpperB + uvStepY * j + t2 * uvStepY);
					}
				} else if (i == numCol) {
					if(j == 0) {
						vertices[verticeIndex] = mesh.vertices[3];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = new Vector2(widthUpperR, heightUpperB);
						
					} else if(j == numRow) {
						vertices[verticeIndex] = mesh.vertices[2];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = new Vector2(widthUpperR, heightUpperT);					
					} else {
						float t2 = UnityEngine.Random.Range(-0.4f, 0.4f);

						vertices[verticeIndex] = new Vector3(widthR, heightB + stepY * j + t2 * stepY, -1);
						uvs[verticeIndex++] = new Vector2(widthUpperR, heightUpperB + uvStepY * j + t2 * uvStepY);
						
					}
				} else if (j == 0) {
					float t1 = UnityEngine.Random.Range(-0.4f, 0.4f);
									
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightB, -1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1 * uvStepX, heightUpperB );
				} else if (j == numRow) {
					float t1 = UnityEngine.Random.Range(-0.4f, 0.4f);
									
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightT,-1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1 * uvStepX, heightUpperT );	
				} else {
					float t1 = UnityEngine.Random.Range(-0.4f, 0.4f);
					float t2 = UnityEngine.Random.Range(-0.4f, 0.4f);
					
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightB + stepY * j + t2 * stepY, -1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1 * uvStepX, heightUpperB + uvStepY * j + t2 * uvStepY);									
				}
				
				
			}
		}
		
		Transform [] createCell = new Transform[numRow * numCol];
		int cellIndex = 0;
		GameObject rect;
		
		// A null material makes each piece use the source renderer's main texture.
		if (material == null) {
			Texture texture = t.renderer.material.mainTexture;
			for (int i = 0; i < numCol; i ++) {
				for (int j = 0; j < numRow; j++) {
						
					// Each cell takes its lower-left, upper-left, upper-right and lower-right
					// points: numRow 2 and numCol 3 give 12 points and 6 cells, and cell i = 1, j
					// = 0 uses points 3, 4, 7, 6.
					rect = CreateRect.Create(
					new Vector3[]{vertices[i*(numRow+1)+j], vertices[i*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j]}, 
					texture, 
					new Vector2[]{uvs[i*(numRow+1)+j], uvs[i*(numRow+1)+j+1], uvs[(i+1)*(numRow+1)+j+1],uvs[(i+1)*(numRow+1)+j]});
					createCell[cellIndex++] = rect.transform;
				}	
			}
			
		} else {
			for (int i = 0; i < numCol; i ++) {
				for (int j = 0; j < numRow; j++) {				
					rect = CreateRect.Create(
					new Vector3[]{vertices[i*(numRow+1)+j], vertices[i*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j]}, 
					material, 
					new Vector2[]{uvs[i*(numRow+1)+j], uvs[i*(numRow+1)+j+1], uvs[(i+1)*(numRow+1)+j+1],uvs[(i+1)*(numRow+1)+j]});
					createCell[cellIndex++] = rect.transform;
				}	
			}
		}

		for (int i = 0; i < createCell.Length; i++) {		
			createCell[i].position = t.position;
		}
		
		return createCell;
	}
	
	/// <summary>
	/// Same grid without jitter. UV steps are 1 / numCol and 1 / numRow of a whole unit rather than
	/// the source's UV span, while corners copy the source UVs, so edge and interior UVs agree with
	/// the corners only when the source UVs cover 0 to 1. Example: numCol 4 puts interior u at
	/// widthUpperL + 0.25 × i.
	/// </summary>
	public static Transform [] SplitToSquare(Transform t, int numRow, int numCol)
	{
		Mesh mesh = t.GetComponent<MeshFilter>().mesh;
		Texture texture = t.renderer.material.mainTexture;

		float heightT = mesh.vertices[2].y;
		float heightB = mesh.vertices[0].y;
		float widthL = mesh.vertices[0].x;
		float widthR = mesh.vertices[2].x;
		float w = widthR - widthL;
		float h = heightT - heightB;
		
		float heightUpperT = mesh.uv[2].y;
		float heightUpperB = mesh.uv[0].y;
		float widthUpperL = mesh.uv[0].x;
		float widthUpperR = mesh.uv[2].x;
				
		//subSquare size
		float stepX = w / numCol;
		float stepY = h / numRow;
		//subUV size
		float uvStepX = 1 / (float)numCol;
		float uvStepY = 1 / (float)numRow;
		
		Vector3 [] vertices = new Vector3[(numRow+1) * (numCol+1)];
		Vector2 [] uvs = new Vector2[(numRow+1) * (numCol+1)];
		int verticeIndex = 0;
		
		for (int i = 0; i < numCol + 1; i++ ) {
			for (int j = 0; j < numRow + 1; j++) {
										
				if (i == 0) {
					if(j == 0) {
						vertices[verticeIndex] = mesh.vertices[0];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = mesh.uv[0];
						
					} else if(j == numRow) {
						vertices[verticeIndex] = mesh.vertices[1];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = mesh.uv[1];
						
					} else {
						float t2 = 0;

						vertices[verticeIndex] = new Vector3(widthL, heightB + stepY * j + t2 * stepY, -1);
						uvs[verticeIndex++] = new Vector2(widthUpperL, heightUpperB + uvStepY * j + t2);
					}
				} else if (i == numCol) {
					if(j == 0) {
						vertices[verticeIndex] = mesh.vertices[3];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = mesh.uv[3];
						
					} else if(j == numRow) {
						vertices[verticeIndex] = mesh.vertices[2];
						vertices[verticeIndex].z--;
						uvs[verticeIndex++] = mesh.uv[2];					
					} else {
						float t2 = 0;

						vertices[verticeIndex] = new Vector3(widthR, heightB + stepY * j + t2 * stepY, -1);
						uvs[verticeIndex++] = new Vector2(widthUpperR, heightUpperB + uvStepY * j + t2);
						
					}
				} else if (j == 0) {
					float t1 = 0;
									
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightB, -1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1, heightUpperB );
				} else if (j == numRow) {
					float t1 = 0;
									
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightT,-1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1, heightUpperT );	
				} else {
					float t1 = 0;
					float t2 = 0;
					
					vertices[verticeIndex] = new Vector3(widthL + stepX * i + t1 * stepX, heightB + stepY * j + t2 * stepY, -1);
					uvs[verticeIndex++] = new Vector2(widthUpperL + uvStepX * i + t1, heightUpperB + uvStepY * j + t2);									
				}
				
				
			}
		}
			
		Transform [] createCell = new Transform[numRow * numCol];
		int cellIndex = 0;

		for (int i = 0; i < numCol; i ++) {
			for (int j = 0; j < numRow; j++) {
						
				GameObject rect = CreateRect.Create(
					new Vector3[]{vertices[i*(numRow+1)+j], vertices[i*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j+1], vertices[(i+1)*(numRow+1)+j]}, 
					texture, 
					new Vector2[]{uvs[i*(numRow+1)+j], uvs[i*(numRow+1)+j+1], uvs[(i+1)*(numRow+1)+j+1],uvs[(i+1)*(numRow+1)+j]});
				createCell[cellIndex++] = rect.transform;
			}	
		}

		for (int i = 0; i < createCell.Length; i++) {		
			createCell[i].position = t.position;
		}
		
		return createCell;
	}
	
	/// <summary>
	/// Finds the vertex bounds the anchor needs and translates every vertex so that anchor point
	/// lands on the local origin; anchors without a case, such as UpperCenter or MiddleRight, leave
	/// both offsets 0. Example, LowerCenter: x from -1 to 3 and y from -2 to 2 give disX -1 and
	/// disY 2, moving (1, -2) to (0, 0).
	/// </summary>
	public static void ChangePivotPoint(Mesh mesh, TextAnchor anchor = TextAnchor.LowerCenter)
	{
		Vector3 [] vec = mesh.vertices;
		float disX = 0;
		float disY = 0;
		
		switch (anchor) {
		case TextAnchor.UpperLeft:
			float uTop = vec[0].y;
			float lLeft = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y > uTop) uTop = vec[i].y;
				if (vec[i].x < lLeft) lLeft = vec[i].x;					
			}	
			
			disY = -uTop;
			disX = -lLeft;

			break;
		case TextAnchor.MiddleLeft:			
			float dTop = vec[0].y;
			float uTop2 = vec[0].y;
			float lLeft2 = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y < dTop) dTop = vec[i].y;
				if (vec[i].y > uTop2) uTop2 = vec[i].y;
				if (vec[i].x < lLeft2) lLeft2 = vec[i].x;				
			}	
			
			disY = -(dTop+uTop2)/2;
			disX = -lLeft2;
			break;
			
		case TextAnchor.LowerLeft:
			float dTop2 = vec[0].y;
			float lLeft3 = vec[0].x;			
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y < dTop2) dTop2 = vec[i].y;
				if (vec[i].x < lLeft3) lLeft3 = vec[i].x;					
			}	
			
			disY = -dTop2;
			disX = -lLeft3;
			break;
			
		case TextAnchor.LowerCenter:
			float dTop3 = vec[0].y;		
			float lLeft4 = vec[0].x;
			float rLeft_4 = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y < dTop3) dTop3 = vec[i].y;
			
				// The else-if skips the maximum test only when x is below the current minimum, and
				// such a value cannot exceed the maximum, which never drops below the minimum.
				if (vec[i].x < lLeft4) {
					lLeft4 = vec[i].x;
				}
				else if (vec[i].x > rLeft_4){
					rLeft_4 = vec[i].x;
				}
			}	
			
			disY = -dTop3;
			disX = -(lLeft4+rLeft_4)/2;
			break;
			
		case TextAnchor.LowerRight:
			float dTop4 = vec[0].y;
			float rLeft = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y < dTop4) dTop4 = vec[i].y;
				if (vec[i].x > rLeft) rLeft = vec[i].x;					
			}	
			
			disY = -dTop4;
			disX = -rLeft;
			break;
			
		case TextAnchor.UpperRight:
			float uTop3 = vec[0].y;
			float rLeft6 = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y > uTop3) uTop3 = vec[i].y;
				if (vec[i].x > rLeft6) rLeft6 = vec[i].x;				
			}	
			
			disY = -uTop3;
			disX = -rLeft6;
			break;
		
		case TextAnchor.MiddleCenter:
			float dTop5 = vec[0].y;		
			float uTop4 = vec[0].y;
			float lLeft5 = vec[0].x;
			float rLeft_5 = vec[0].x;
			
			for (int i = 1; i < vec.Length; i++) {
				if (vec[i].y < dTop5) dTop5 = vec[i].y;
				if (vec[i].y > uTop4) uTop4 = vec[i].y;
			
				if (vec[i].x < lLeft5) {
					lLeft5 = vec[i].x;
				}
				else if (vec[i].x > rLeft_5){
					rLeft_5 = vec[i].x;
				}
			}	
			
			disY = -(dTop5 + uTop4)/2;
			disX = -(lLeft5+rLeft_5)/2;
			break;
		}
		
		for (int i = 0; i < vec.Length; i++) {
			vec[i] = new Vector3(vec[i].x + disX, vec[i].y + disY, vec[i].z);
		}
		
		mesh.vertices = vec;
	}

	/// <summary>
	/// Adds offset to every vertex, so the pivot ends up at -offset relative to the old geometry.
	/// </summary>
	public static void ChangePivotPoint(Mesh mesh, Vector3 offset)
	{
		Vector3 [] vec = mesh.vertices;

		for (int i = 0; i < vec.Length; i++) {
			vec[i] = new Vector3(vec[i].x + offset.x, vec[i].y + offset.y, vec[i].z + offset.z);
		}
		
		mesh.vertices = vec;
	}
			
	/// <summary>
	/// Copies the existing vertices and appends v3 as one extra vertex; triangles are left
	/// unchanged by this method.
	/// </summary>
	public static void AddOffset(Mesh mesh, Vector3 v3)
	{
		Vector3 [] vec = new Vector3[mesh.vertices.Length + 1];
		
		for (int i = 0; i < mesh.vertices.Length; i++) {
			vec[i] = mesh.vertices[i];
		}
		vec[vec.Length - 1] = v3;
		
		mesh.vertices = vec;
	}
	
	/// <summary>
	/// Swapping UV 0 with 3 and 1 with 2 exchanges the left and right columns under the vertex
	/// order, mirroring the texture left to right; a second call restores it.
	/// </summary>
	public static void FlipHorizontal(Mesh mesh)
	{
		Vector2 [] vec = mesh.uv;
		
		Vector2 tmp;
		tmp = vec[3];
		vec[3] = vec[0];
		vec[0] = tmp;
		
		tmp = vec[2];
		vec[2] = vec[1];
		vec[1] = tmp;
		
		mesh.uv = vec;
	}
	
	public static void FreezeScale(Transform t)
	{
	}
	
	/// <summary>
	/// Multiplies each vertex by localRotation, then resets localRotation, so the object looks the
	/// same while its mesh carries the rotation; it returns early when the world rotation is
	/// identity.
	/// </summary>
	public static void FreezeRotation(Transform t)
	{
		if(t.rotation == Quaternion.identity)
			return;
		
		Mesh mesh = t.GetComponent<MeshFilter>().mesh;
		Vector3 [] vec = mesh.vertices;
				
		for (int i = 0; i < vec.Length; i++) {
			vec[i] = t.localRotation * vec[i];
		}
		
		mesh.vertices = vec;
		t.localRotation = Quaternion.identity;
	}
	
	public static Vector3 RotateAround(Vector3 point, Vector3 pivotPoint, Vector3 eulerAngles)
	{
		return new Vector3(0,0,0);
	}
}
