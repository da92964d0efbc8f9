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
		// Reapplied every frame, so changes to CurrentColor show at once.
		mesh.materials[0].color = GetTexture.CurrentColor;
	}
}
