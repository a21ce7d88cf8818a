/*
 * Gives the renderer its own copy of its material set to renderQueue, so its draw order changes
 * without touching the shared material.
 */
using UnityEngine;

public class ParticleSystemOrder : MonoBehaviour
{
    public int renderQueue = 3000;

    Material mMat;

    void Start()
    {
        var rend = GetComponent<Renderer>();

        if (rend == null)
        {
            var ps = GetComponent<ParticleSystem>();
            if (ps != null) 
				rend = ps.GetComponent<Renderer>();
        }

        if (rend != null)
        {
            // The copied material belongs to this component and is destroyed in OnDestroy.
            mMat = new Material(rend.sharedMaterial);
            mMat.renderQueue = renderQueue;
            rend.material = mMat;			
        }
    }

    void OnDestroy()
    {
        if (mMat != null) 
			Destroy(mMat);
    }
}
