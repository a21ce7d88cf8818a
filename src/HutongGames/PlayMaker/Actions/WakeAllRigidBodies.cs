/*
 * Wakes every Rigidbody found in the loaded scenes, once on entry or again on every frame when
 * everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{

	[ActionCategory(ActionCategory.Physics)]
	[Tooltip("Rigid bodies start sleeping when they come to rest. This action wakes up all rigid bodies in the scene. E.g., if you Set Gravity and want objects at rest to respond.")]
	public class WakeAllRigidBodies : FsmStateAction
	{
		public bool everyFrame;
		
		Rigidbody[] bodies;
		
		public override void Reset()
		{
			everyFrame = false;
		}
		
		public override void OnEnter()
		{
			bodies = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];

			DoWakeAll();
			
			if (!everyFrame)
				Finish();
		}

		public override void OnUpdate()
		{
			DoWakeAll();
		}

		void DoWakeAll()
		{
			// The search runs on each call, so with everyFrame on, bodies created after entering
			// the state are woken too.
			bodies = Object.FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];

			if (bodies != null)
			{
				foreach (Rigidbody body in bodies)
				{
					body.WakeUp();
				}
			}
		}
	}
}
