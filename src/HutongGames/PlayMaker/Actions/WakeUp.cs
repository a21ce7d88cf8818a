/*
 * Wakes the Rigidbody on either the state machine's owner or a chosen game object, then finishes
 * at once. A missing object or a missing Rigidbody is skipped silently.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Physics)]
	[Tooltip("Forces a Game Object's Rigid Body to wake up.")]
	public class WakeUp : FsmStateAction
	{
		[RequiredField]
		[CheckForComponent(typeof(Rigidbody))]
		public FsmOwnerDefault gameObject;

		public override void Reset()
		{
			gameObject = null;
		}

		public override void OnEnter()
		{
			DoWakeUp();
			Finish();
		}
		
		void DoWakeUp()
		{
			var go = (gameObject.OwnerOption == OwnerDefaultOption.UseOwner)? Owner : gameObject.GameObject.Value;
			if (go == null) return;
			if (go.GetComponent<Rigidbody>()==null) return;
			
			go.GetComponent<Rigidbody>().WakeUp();
		}
	}
}
