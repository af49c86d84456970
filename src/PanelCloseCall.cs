/*
 * The method is private, so ClosePlayPanel can only be reached through name-based calls; it
 * deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelCloseCall : MonoBehaviour 
{
	private void ClosePlayPanel()
	{
		gameObject.SetActive(false);
	}
}
