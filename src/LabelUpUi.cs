/*
 * Reads and writes the text of the same object's tk2dTextMesh.
 */
using UnityEngine;

public class LabelUpUi : MonoBehaviour
{
	public string text
	{
		get { return GetComponent<tk2dTextMesh>().text; }
		set { GetComponent<tk2dTextMesh>().text = value; }
	}
}
