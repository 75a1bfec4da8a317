// Stand-in for Unity's standard image effect ContrastEnhance: a Behaviour with nothing but enabled.
public class ContrastEnhance : UnityEngine.MonoBehaviour { }
