using UnityEngine;

/// <summary>
/// The car's steering, switched off and on with driving.
/// </summary>
public class Rotation : MonoBehaviour {
}
