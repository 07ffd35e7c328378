// Stand-in for the UI kit's rotation tween: the scripts only switch it on and off.
using UnityEngine;

public class TweenRotation : MonoBehaviour {
}
