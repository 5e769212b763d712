using UnityEngine;

/// <summary>
/// The fader of the cannon's ring and hole; it fades just as Fader does.
/// </summary>
public class CannonFader : Fader {}
