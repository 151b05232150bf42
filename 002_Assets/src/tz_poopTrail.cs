/*
 * Each frame, destroys this particle trail once it leaves the TractWall layer or its particles
 * have died, and leaving every camera's view destroys it too.
 */
using UnityEngine;

public class tz_poopTrail : MonoBehaviour {
	
	private ParticleSystem ps;

	// Use this for initialization
	void Start () {
		GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "Middleground";
        
    }

    // Update is called once per frame
    void Update () {

        // Shifting 1 by the layer index makes a one-bit mask, so layer 8 gives 256.
        LayerMask myLayerMask = 1 << LayerMask.NameToLayer("TractWall");
        bool tractTouched = Physics2D.OverlapCircle(transform.position, .01f, myLayerMask);

        //if in tract wall, stay
        if (!tractTouched)
        {
            DestroyGO();
        }

        if (!GetComponent<ParticleSystem>().IsAlive())
        {
            DestroyGO();
        }

    }


    private void OnBecameInvisible()
    {
        DestroyGO();
    }

    private void DestroyGO()
    {

        Destroy(gameObject);
    }
    
}
