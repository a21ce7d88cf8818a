/*
 * Stretches the attached sprite every frame so it covers the given orthographic camera's view,
 * scaling width and height independently. Without a SpriteRenderer it does nothing.
 */
using UnityEngine;

public class BGStretch : MonoBehaviour {

	public Camera camera;
	void Start () {
		Resize();
	}

	void Resize() {
		SpriteRenderer spriteRenderer = this.GetComponent <SpriteRenderer>();
		if(spriteRenderer == null) {
			return;
		}
		transform.localScale = Vector3.one;
		float width = spriteRenderer.sprite.bounds.size.x;
		float height = spriteRenderer.sprite.bounds.size.y;
		
		double camheight = camera.orthographicSize*2;
		// For example, an orthographic size of 5 on a 1920 by 1080 screen gives a view 10 high and
		// about 17.8 wide.
		double camwidth = camheight/Screen.height*Screen.width;
		
		Vector3 scale = Vector3.one;
		scale.x = (float)(camwidth / width);
		scale.y = (float)(camheight / height);
		transform.localScale = scale;
	}

  void Update () {
    Resize();
  }
}
