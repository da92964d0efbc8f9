using UnityEngine;

public class CarColor : MonoBehaviour {

	private MeshRenderer mesh;
	
	int i;

	// Use this for initialization
	void Start () {
		mesh = gameObject.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Reapplied every frame, so changes to CurrentCorol show at once.
		mesh.materials[0].color = GetTexture.CurrentCorol;
	}
}
