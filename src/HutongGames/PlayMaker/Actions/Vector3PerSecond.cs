/*
 * Scales a Vector3 variable in place by the last frame's duration, once on entry or on every
 * update when everyFrame is set.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory(ActionCategory.Vector3)]
	[Tooltip("Multiplies a Vector3 variable by Time.deltaTime. Useful for frame rate independent motion.")]
	public class Vector3PerSecond : FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.Variable)]
		public FsmVector3 vector3Variable;
        
		public bool everyFrame;

		public override void Reset()
		{
			vector3Variable = null;
            everyFrame = false;
		}

		public override void OnEnter()
		{
            // The result overwrites the source, so at 60 fps a value of (6,0,0) becomes (0.1,0,0)
            // after one call.
            vector3Variable.Value = (vector3Variable.Value * Time.deltaTime);

			if (!everyFrame)
			{
				Finish();
			}
		}
		
		public override void OnUpdate()
		{
            vector3Variable.Value = (vector3Variable.Value * Time.deltaTime);
		}	

	}
}
