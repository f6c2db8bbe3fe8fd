/*
 * Returns the MButton on the named scene object; a missing name makes Find return null and this
 * call throw.
 */
using UnityEngine;

public class MScene : MonoBehaviour
{
	public MButton getButton(string name)
	{
		return GameObject.Find(name).GetComponent<MButton>();
	}
}
