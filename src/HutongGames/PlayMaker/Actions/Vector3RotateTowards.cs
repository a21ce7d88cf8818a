/*
 * Turns a stored direction towards a target on every update, limiting the turn by a speed in
 * degrees per second and the length change per call by maxMagnitude. There is no entry step, so
 * the first turn happens on the first update, and the action never finishes on its own.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Vector3)]
	[Tooltip("Rotates a Vector3 direction from Current towards Target.")]
	public class Vector3RotateTowards : FsmStateAction
	{
		[RequiredField]
		public FsmVector3 currentDirection;
		
		[RequiredField]
		public FsmVector3 targetDirection;
		
		[RequiredField]
		[Tooltip("Rotation speed in degrees per second")]
		public FsmFloat rotateSpeed;
		
		[RequiredField]
		[Tooltip("Max Magnitude per second")]
		public FsmFloat maxMagnitude;
		
		public override void Reset()
		{
			currentDirection = new FsmVector3 { UseVariable = true };
			targetDirection  = new FsmVector3 { UseVariable = true };
			rotateSpeed = 360;
			maxMagnitude = 1;
		}

		public override void OnUpdate()
		{	
			// The degree speed is converted to radians for this frame: 360 at 60 fps gives 6
			// degrees, about 0.105 radians per call.
			currentDirection.Value = Vector3.RotateTowards(currentDirection.Value, targetDirection.Value, rotateSpeed.Value*Mathf.Deg2Rad*Time.deltaTime, maxMagnitude.Value);
		}

	}
}
