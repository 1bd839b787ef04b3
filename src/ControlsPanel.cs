/*
 * Empty component that only adds a UI/ControlsPanel entry to the component menu.
 */
using UnityEngine;

[AddComponentMenu("UI/ControlsPanel")]
public class ControlsPanel : MonoBehaviour 
{

}
