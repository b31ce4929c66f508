/*
 * On enable, decides whether the unlock-all-cars panel appears. The panel stays hidden once all
 * cars are unlocked. Otherwise it alternates between shown and hidden on each enable by flipping a
 * saved flag between 0 and 1, starting hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class vehicleSelectionHandler : MonoBehaviour
{

    // Use this for initialization
    
    void Start()
    {
    }
    void Update()
    {
    }
    void OnEnable()
    {
        if (PlayerPrefs.GetString(GameConstant.unlockAllCars, "no") == "yes")
            Menus_Script_Handler_Pelvedor.msh.UnlockAllCars_panel.SetActive(false);
        else if(PlayerPrefs.GetInt(GameConstant.Unlockallcarspopup,0) ==1)
        {
            Menus_Script_Handler_Pelvedor.msh.UnlockAllCars_panel.SetActive(true);
            PlayerPrefs.SetInt(GameConstant.Unlockallcarspopup, 0);
        }
        else
        {
            Menus_Script_Handler_Pelvedor.msh.UnlockAllCars_panel.SetActive(false);
            // With no flag saved, the first enable lands here and stores 1, so the next enable
            // shows the panel and resets the flag to 0.
            PlayerPrefs.SetInt(GameConstant.Unlockallcarspopup, 1);
        }

    }




}
