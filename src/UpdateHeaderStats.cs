/*
 * On each enable, refreshes the coin text from saved currency and, if a star field is assigned,
 * the star text from the total star count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateHeaderStats : MonoBehaviour
{

    public Text coinsTextField,starTextfield;
    public bool CallAnimaiton;
	// Use this for initialization

	void OnEnable ()
    {
        coinsTextField.text = RGSK.PlayerData.GetCurrency().ToString();
        if(starTextfield)
        {
            starTextfield.text = GameConstant.ReturnTotalStar().ToString();
        }
	}
	
}
