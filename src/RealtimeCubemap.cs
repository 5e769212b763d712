using UnityEngine;

/// <summary>
/// Also runs in the editor, so the cubemap refreshes outside play mode.
/// </summary>
[ExecuteInEditMode]
public class RealtimeCubemap : MonoBehaviour {
	protected Camera _camera;
	public Cubemap cubemap;

	void Awake() {
		// Search for an existing camera
		for(uint i = 0; i < transform.childCount; i ++) {
			Transform t = transform.GetChild((int) i);
			_camera = t.GetComponent<Camera>();

			if(_camera != null)
				break;
		}

		// Create our camera if we didn't find one
		if(_camera == null) {
			GameObject go = new GameObject();
			_camera = go.AddComponent<Camera>();
		}
	}

	void Update() {
		// Re-renders all six faces every frame while a cubemap is assigned.
		if(cubemap != null)
			_camera.RenderToCubemap(cubemap);
	}
}
