/*
 * Empty behaviour that the level-select scene attaches to its play and lock buttons.
 */
using UnityEngine;

public class GUITextureFadeOut : MonoBehaviour
{
}
