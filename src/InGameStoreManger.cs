/*
 * Runs the in-race store and rewarded-ad offers. While enabled it listens for the ConsoliAds
 * rewarded-video event. It remembers which button requested the video, and button 1 refills the
 * player's nitro capacity. Closing a dialog or the store activates fakeCounter, if one is
 * assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RGSK;
public class InGameStoreManger : MonoBehaviour
{
    int rewardNumber;

    Car_Controller _playerController;

    public Store storeScript;
    public GameObject fakeCounter;
    public GameObject store;

    private void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent += rewardedAdCompleted;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdShownEvent -= rewardedAdCompleted;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(assignPlayer());
    }

    IEnumerator assignPlayer()
    {
        yield return new WaitForSeconds(1);
        // Set one second after Start; rewardedAdCompleted uses it, so a reward arriving earlier
        // finds it unset.
        _playerController = FindObjectOfType<Car_Controller>().GetComponent<Car_Controller>();
    }


    public void showRewardedAd(int buttonId)
    {
        // Stored before the video is shown, because the completion event carries no id of its own.
        rewardNumber = buttonId;
        AdsUtility.showRewardedVideo(this);
    }

    void rewardedAdCompleted()
    {
        // Any other button id leaves the completed video without a reward.
        if (rewardNumber == 1)
        {
            CustomAnalytics.logDesignEvent("User watched video for InGame Nos");
            _playerController.nitroCapacity = 1;
            DisableDialog(RaceUI.instance.watchVideoForNitroDialog);
        }
    }

    public void DisableDialog(GameObject dialog)
    {
        dialog.SetActive(false);
        CallThree2one();
    }

    public void OpenStore(GameObject dialog)
    {
        dialog.SetActive(false);
        RaceUI.instance.store.SetActive(true);
        // Group 2 is the Nos group in Store.LoadInAppGroup; group 3, used by openNostankStore, is
        // NosTanks.
        storeScript.LoadInAppGroup(2);

    }

    public void DisAbleStore()
    {
        RaceUI.instance.store.SetActive(false);
        CallThree2one();
    }

    public void CallThree2one()
    {
        if (fakeCounter)
            fakeCounter.SetActive(true);
    }

    public void openNostankStore()
    {
        storeScript.LoadInAppGroup(3);
        store.SetActive(true);

    }
    public void openNosStore()
    {
        storeScript.LoadInAppGroup(2);
        store.SetActive(true);

    }

    public void DisableObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}
