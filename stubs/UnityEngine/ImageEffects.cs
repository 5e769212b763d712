// Stand-ins for the camera's image effects (glow, bloom and the closing party effect). Their work is
// the renderer's, which is not rebuilt: they only hold the settings that DemoCamera switches.
using UnityEngine;

public class GlowEffect : MonoBehaviour
{
	public Color glowTint = Color.white;
}

public class Bloom : MonoBehaviour { }

public class PartyTime : MonoBehaviour { }
