/*
 * Empty behaviour that the upgrade scene attaches to its two RMB texts.
 */
using UnityEngine;

public class TextControler : MonoBehaviour
{
}
