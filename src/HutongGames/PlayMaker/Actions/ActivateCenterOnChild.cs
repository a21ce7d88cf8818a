/*
 * Turns the UICenterOnChild component on the ScrollView object on or off from isOn, then finishes;
 * if that component is absent, nothing changes.
 */
namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.GUI)]
	public class ActivateCenterOnChild : FsmStateAction
	{

		public FsmGameObject ScrollView;
		public FsmBool isOn;
		
		public ActivateCenterOnChild()
		{
			
		}

		public override void OnEnter()
		{
			UICenterOnChild component = ScrollView.Value.gameObject.GetComponent<UICenterOnChild>();
			if( component != null )
			{
				component.enabled = isOn.Value;
			}
			Finish();
		}
	}
}
