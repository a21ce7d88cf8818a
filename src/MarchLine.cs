/*
 * Draws a march's path as a scrolling textured line between two grid cells, tinted by march type.
 * SetLine builds the line on its first call and only moves it on later calls. Update scrolls the
 * texture every frame, and OnDestroy releases the line and its material.
 */
using UnityEngine;
using Vectrosity;
public class MarchLine : MonoBehaviour 
{
	public Material lineMaterial;
	private VectorLine line;
	private Material worldMapMaterial;

	[Space(10f)]
	[Header("March Line Colors")]
	public Color defaultColor = Color.red;
	public Color gatherColor = Color.yellow;
	public Color tradeColor = Color.cyan;
	public Color reinforceColor = new Color((float) 32/255, (float) 117/255, (float) 255/255);
	public Color rallyColor = new Color((float) 255/255, (float) 74/255, (float) 32/255);
	public Color returningAttackColor = Color.red;
	
	public void SetLine(Vector2 startCoord, Vector2 finishCoord, March.Type marchType)
	{
		
		Vector3 startWorldPos = GridHelperClass.Instance.GridToWorld(startCoord);
		Vector3 endWorldPos = GridHelperClass.Instance.GridToWorld(finishCoord);
		// Repeats the texture once per 40 world units of length, so a 120-unit line shows it three
		// times.
		Vector2 textureScale = new Vector2((Vector3.Distance(endWorldPos, startWorldPos) / 40), 1);
		gameObject.transform.localPosition = startWorldPos;
		// The object sits at the start point, so the line runs in local space from the origin to
		// the end offset.
		endWorldPos -= startWorldPos;

		Vector3[] worldLine = new Vector3[]{Vector3.zero, endWorldPos};

		Color lineColor;
		switch (marchType)
		{
			case March.Type.Return:
			case March.Type.Gather:
				lineColor = gatherColor;
				break;
			case March.Type.Trade:
			case March.Type.ReturningTrade: 
				lineColor = tradeColor;
				break;
			case March.Type.Reinforce:
			case March.Type.ReturningReinforce:
			case March.Type.RallyJoin:
				lineColor = reinforceColor;
				break;
			case March.Type.Rally:
				lineColor = rallyColor;
				break;
			case March.Type.ReturningAttack:
				lineColor = returningAttackColor;
				break;
			default:
				lineColor = defaultColor;
				break;
		}

		if (line == null)
		{

			// The line gets its own copy of the material, so the scale and scrolling offset set
			// here change only this line. The line and copy are made once; later calls only
			// replace points and texture scale.
			lineMaterial = new Material(lineMaterial);
			

			lineMaterial.renderQueue = 3410;


			line = new VectorLine("Linie", worldLine, lineColor, lineMaterial, 8, LineType.Discrete);
			line.AddNormals();
			VectorManager.useDraw3D = true;
			line.layer = LayerMask.NameToLayer("Kingdom View");
		}
		


		line.points3 = worldLine;

		lineMaterial.mainTextureScale = textureScale;
		VectorManager.ObjectSetup(gameObject, line, Visibility.Always, Brightness.Normal, true);
	}
	void Update()
	{
		
		// The offset moves by a fixed 0.05 each frame, so the scroll speed follows the frame rate.
		lineMaterial.mainTextureOffset += new Vector2(-0.05f, 0);
		
	}
	void OnDestroy()
	{
		// The material is only cloned when the line is built, so both are released together under
		// the same check.
		if (line != null)
		{
			VectorLine.Destroy(ref line);
			Destroy(lineMaterial);
		}
	}
}
