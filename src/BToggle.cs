/*
 * Keeps a bool flag in step with the active state of the toggle object.
 */
using UnityEngine;

public class BToggle : MonoBehaviour
{
	private bool _isOn = false;
	
	public GameObject toggle;
	
	public bool isOn
	{
		get 
		{
			this.toggle.SetActive(this._isOn);
			return this._isOn;
		} 
		set 
		{
			this._isOn = value;
			this.toggle.SetActive(this._isOn);
		} 
	}
}
