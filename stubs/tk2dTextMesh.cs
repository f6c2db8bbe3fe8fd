// Stand-in for 2D Toolkit's tk2dTextMesh (a paid Unity package that can't be had here): only its text, drawn nowhere.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
}
