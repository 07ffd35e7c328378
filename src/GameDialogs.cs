using UnityEngine;

/// <summary>
/// The win and fail dialogs, on the main camera.
/// </summary>
public class GameDialogs : MonoBehaviour {
	public GameObject success_dialog;
	public GameObject failed_dialog;

	public void Dia_Success () {
		success_dialog.SetActive(true);
	}
	public void Dia_Failed () {
		failed_dialog.SetActive(true);
	}
}
