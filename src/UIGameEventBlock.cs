/*
 * Base for stacked game event panels. Each block places itself below the previous one and
 * stretches across its parent's width. It then reports the height it used, so the caller can place
 * the next block below it.
 */
using UnityEngine;

public class UIGameEventBlock : MonoBehaviour 
{
	/// <summary>
	/// Extra vertical shift used by SetLayout. A positive value moves the block down and adds to
	/// the space it takes up.
	/// </summary>
	protected float topOffset = 0;

	public UIWidget ThisWidget 
	{ 
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget == null)
				widget = GetComponent<UISprite>();
			
			return widget;
		}
	}

	/// <summary>
	/// Places the block at lastHeight minus topOffset and lowers lastHeight by BlockHeight plus
	/// topOffset. For example, lastHeight 0, topOffset 0 and height 200 leave lastHeight at -200
	/// for the next block.
	/// </summary>
	public GameObject SetLayout(Transform parentTransform, ref float lastHeight)
	{
		ThisWidget.transform.localPosition = new Vector3(this.transform.localPosition.x, lastHeight - topOffset, 0);
		
		ThisWidget.leftAnchor.target = parentTransform;
		ThisWidget.leftAnchor.absolute = 0;
		
		ThisWidget.rightAnchor.target = parentTransform;
		ThisWidget.rightAnchor.absolute = 0;
		lastHeight = lastHeight - (BlockHeight + topOffset);
		return this.gameObject;
	}

	/// <summary>
	/// Defaults to the widget's own height. Subclasses override it when their content grows.
	/// </summary>
	public virtual float BlockHeight
	{
		get
		{
			return ThisWidget.height;
		}
	}
}
