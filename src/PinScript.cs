/*
 * Declares a component with no members or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinScript : MonoBehaviour {
}
