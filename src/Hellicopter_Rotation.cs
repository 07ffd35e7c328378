using UnityEngine;

/// <summary>
/// The helicopter's rotor turning.
/// </summary>
public class Hellicopter_Rotation : MonoBehaviour {
}
