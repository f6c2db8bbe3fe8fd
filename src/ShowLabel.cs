/*
 * Shows text on a tk2dTextMesh and clears it once the given seconds run out; a duration of zero or
 * less keeps it until the next Show.
 */
using UnityEngine;

public class ShowLabel : MonoBehaviour
{
	float t_hide = 0;

	public void Show(string text, float seconds)
	{
		GetComponent<tk2dTextMesh>().text = text;
		t_hide = seconds;
	}

	void Update()
	{
		if (t_hide <= 0) return;
		t_hide -= Time.deltaTime;
		if (t_hide <= 0)
			GetComponent<tk2dTextMesh>().text = string.Empty;
	}
}
