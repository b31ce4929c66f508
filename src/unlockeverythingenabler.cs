/*
 * While this object is enabled, the shared unlock-everything panel is hidden if the
 * unlockEverything flag is "yes" and shown otherwise. Disabling the object always hides it. The
 * static msh handle must be set before this runs.
 */
using UnityEngine;

public class unlockeverythingenabler : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		if(PlayerPrefs.GetString(GameConstant.unlockEverything,"no") == "yes")
        {
            Menus_Script_Handler_Pelvedor.msh.UnlockEverything_panel.SetActive(false);
        }
        else
        {
            Menus_Script_Handler_Pelvedor.msh.UnlockEverything_panel.SetActive(true);
        }
	}
	void OnDisable()
    {
        Menus_Script_Handler_Pelvedor.msh.UnlockEverything_panel.SetActive(false);
    }
}
