/*
 * Changes the orthographic size of the camera on gameobj to cameraSize. It tweens the size with
 * HOTween over animationTime seconds and finishes when the tween completes.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory(ActionCategory.Camera)]
    public class SetOrthograficCameraSize : FsmStateAction
    {
        public FsmOwnerDefault gameobj;
        public float cameraSize = 1f;
        public float animationTime = 0.3f;
        
        public SetOrthograficCameraSize()
        {
            
        }
        public override void OnEnter()
        {
            Camera camera = gameobj.GameObject.Value.GetComponent<Camera>();

            // Zero or negative times skip the tween: the size is set at once and the action
            // finishes immediately.
            if (animationTime > 0)
            {
                // The state stays active until OnComplete runs, about 0.3 s with the default
                // animationTime.
                HOTween.To(camera, animationTime,
                    new TweenParms()
                        .Prop("orthographicSize", cameraSize)
                        .OnComplete(() =>
                        {
                            Finish();
                            return;
                        }));
            }
            else
            {
                camera.orthographicSize = cameraSize;
                Finish();
            }
        }
        
        
    }
    
}
