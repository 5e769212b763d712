using UnityEngine;

public class RandomVehicleTex : MonoBehaviour {

	public Texture[] f1Textures;

	// Use this for initialization
	void Start () {

		for(int i = 0; i < transform.childCount; i++){
			Transform child = transform.GetChild(i);
			if(child.name.Contains("F1")){
				// Integer Random.Range excludes the max, so every index is valid; the first
				// renderer needs two materials.
				child.GetComponentInChildren<Renderer>().materials[1].mainTexture = f1Textures[Random.Range(0,f1Textures.Length)];
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
