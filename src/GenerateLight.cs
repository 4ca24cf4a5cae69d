using UnityEngine;
using DRAVOLIN.Managers;

/// <summary>
/// Reapplies a baked lightmap index and scale/offset to this object's Renderer at start.
/// </summary>
public class GenerateLight : MonoBehaviour {
    public int index;
    public float x, y, tx, ty;

	// Use this for initialization
	void Start () {
        Renderer r = GetComponent<Renderer>();
        r.lightmapIndex = index;
        // The four values map in order to the lightmap UV scale (x, y) and offset (tx, ty).
        r.lightmapScaleOffset = new Vector4(x, y, tx, ty);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
