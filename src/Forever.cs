using UnityEngine;

/// <summary>
/// Keeps one object alive across scene loads.
/// </summary>
public class Forever : MonoBehaviour {
	public static Forever newf;
	void Awake ()
	{
		// A later copy, such as the one in a reloaded scene, destroys itself so only the first
		// survives.
		if(newf)
			Destroy(gameObject);
		else 
		{
			newf= this;
			DontDestroyOnLoad(transform.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
