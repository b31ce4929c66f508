/*
 * Mirrors a rewarded nitro count, a pickup factor and a tank limit from PlayerPrefs into fields,
 * and checks PlayerPrefs again every fifth frame so values written elsewhere reach the counter
 * text. Start stores the first instance in the static handle, loads the values and looks up the
 * player car one second later. From then on, Update starts the car's refill coroutine on each
 * frame where that car's nitro is empty and rewarded nitro remains.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using RGSK;

public class NosHandler : MonoBehaviour
{
	public Text rewardedNosCounter;
	public int RewardedNos;
	public static NosHandler _noshandler;
	public bool once;
	public bool refiledStop;
	public Car_Controller carcontroller;
	public float pickUpFactor;
	public float tankLimit;
	public float defaultTankLimit;
	// Use this for initialization
	void Start()
	{
		if (_noshandler == null)
		{
			_noshandler = this;
		}
		StartCoroutine(assignPlayerAfterDelay());
		RewardedNos = PlayerPrefs.GetInt(GameConstant.rewardedNos, 0);
		
		pickUpFactor = PlayerPrefs.GetFloat(GameConstant.nosPickUpFactor, 0.6f);
		tankLimit = PlayerPrefs.GetFloat(GameConstant.tankLimit, defaultTankLimit);

		updateUi();

	}
	private IEnumerator assignPlayerAfterDelay()
	{
		yield return new WaitForSeconds(1);
		carcontroller = GameObject.FindGameObjectWithTag("Player").GetComponent<Car_Controller>();
	}
	// Update is called once per frame
	void Update()
	{
		// Reading PlayerPrefs only when the frame count is a multiple of 5 keeps the reads off
		// most frames. At 60 fps, an outside change shows within about 83 ms.
		if (Time.frameCount % 5 == 0)
		{
			if (pickUpFactor != PlayerPrefs.GetFloat(GameConstant.nosPickUpFactor, 0.6f))
			{
				pickUpFactor = PlayerPrefs.GetFloat(GameConstant.nosPickUpFactor, 0.6f);
			}
			if (RewardedNos != PlayerPrefs.GetInt(GameConstant.rewardedNos))
			{
				RewardedNos = PlayerPrefs.GetInt(GameConstant.rewardedNos);
				updateUi();
			}
			if (tankLimit != PlayerPrefs.GetFloat(GameConstant.tankLimit, defaultTankLimit))
			{
				tankLimit = PlayerPrefs.GetFloat(GameConstant.tankLimit, defaultTankLimit);
			}
		}
		// carcontroller stays null until the delayed lookup finishes, so no refill can start
		// during the first second.
		if (carcontroller && carcontroller.nitroCapacity <= 0 && RewardedNos > 0)
		{
			RefilNos();
		}
	}

	public void UpdateRewardedNos(int amount)
	{
		// The stored count is re-read first, so subtracting amount starts from the saved value
		// rather than the possibly stale field.
		RewardedNos = PlayerPrefs.GetInt(GameConstant.rewardedNos, 0);

		// A stored count of zero or less is left as it is and nothing is saved, but once is still
		// set to true.
		if (RewardedNos > 0)
		{
			RewardedNos -= amount;
			PlayerPrefs.SetInt(GameConstant.rewardedNos, RewardedNos);
			_noshandler.updateUi();
		}
		once = true;
	}

	public void updateUi()
	{
		rewardedNosCounter.text = RewardedNos.ToString();
	}

	public void RefilNos()
	{
		StartCoroutine(carcontroller.nosRefil());
	}


}
