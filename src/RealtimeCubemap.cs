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
		for(int i = 0; i < transform.childCount; i ++) {
			Transform t = transform.GetChild(i);
			_camera = t.GetComponent<Camera>();

			if(_camera != null)
				break;
		}

		// Create our camera if we didn't find one, as a child at our position so the next Awake
		// finds it; it only renders into the cubemap, not to the screen.
		if(_camera == null) {
			GameObject go = new GameObject();
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			_camera = go.AddComponent<Camera>();
			_camera.enabled = false;
		}
	}

	void Update() {
		// Re-renders all six faces every frame while a cubemap is assigned.
		if(cubemap != null)
			_camera.RenderToCubemap(cubemap);
	}
}
