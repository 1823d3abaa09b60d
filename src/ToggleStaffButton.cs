/*
 * NGUI toggle that mirrors StaffManager's static flag. A click flips the flag through the scene's
 * StaffManager if one exists.
 */
using UnityEngine;

public class ToggleStaffButton : MonoBehaviour {


	void Start(){
		GetComponent<UIToggle> ().value = StaffManager.is_staff;
	}

	public void OnClickStaffButton()
	{
		StaffManager staffManager = GameObject.FindObjectOfType<StaffManager>();
		if (staffManager != null) {
			staffManager.SwichIsStaff();
		}
	}
}
