/*
 * Centers the enclosing UICenterOnChild view on the owner's widget. It adds a UICenterOnClick to
 * the widget and triggers its OnClick while the centering component is briefly enabled.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class NGUICenterOnChild : FsmStateAction
	{
		
		public FsmOwnerDefault gameobj;
		private UIWidget centerObject = null;
		
		public NGUICenterOnChild()
		{
			
		}
		
		public override void OnEnter()
		{
				centerObject = gameobj.GameObject.Value.GetComponent<UIWidget>();
	
				// Each entry adds another UICenterOnClick to the widget.
				UICenterOnClick clk = centerObject.gameObject.AddComponent<UICenterOnClick>();
				UICenterOnChild ch = NGUITools.FindInParents< UICenterOnChild >(centerObject.gameObject);
				ch.enabled = true;
				clk.OnClick();
				ch.enabled = false;

			Finish();
		}
	}
}
