using UnityEngine;

public class Nullnode : MonoBehaviour
{
    bool hide = true;

    // Start is called before the first frame update
    void Start()
    {
        if (hide)
        {
            // Also catches this object's own renderers; those under inactive children are skipped.
            Renderer[] r = this.GetComponentsInChildren<Renderer>();
            foreach (Renderer renderer in r)
            {
                // Only drawing stops; colliders and scripts keep working.
                renderer.enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
