/*
 * Shows a rewarded-video dialogue when the player's collider enters this trigger, after making the
 * selected vehicle's body kinematic. Watching the video revives the player at Respawn_Pos.
 * Skipping marks the game lost and runs the level check. Respawn_Pos starts at the object tagged
 * "PlayerStart", and GetCheckPoint replaces it through the static gcp reference as checkpoints are
 * crossed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckPoint_Respawn : MonoBehaviour, RewardedVideoListenrer
{

    public static CheckPoint_Respawn gcp;
    Transform vehicle;
    public Transform Respawn_Pos;
 	// Use this for initialization
	void Start () {
        gcp = this;
        Respawn_Pos = GameObject.FindGameObjectWithTag("PlayerStart").transform;
       
	}
    public void watchvideo()
    {
        AdsUtility.showRewardedVideo(this);
    }
    public void assignRespawnPoint(Transform obj)
    {
        Respawn_Pos = obj;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            vehicle = other.transform;
            Debug.Log(LevelManager.Instance.PlayerMain.transform.GetChild(PlayerPrefs.GetInt(GameConstant.playerVehicleId)).gameObject.name);
            // The child index is the saved vehicle id, so only the selected vehicle's Rigidbody is
            // frozen while the dialogue is open.
            LevelManager.Instance.PlayerMain.transform.GetChild(PlayerPrefs.GetInt(GameConstant.playerVehicleId)).gameObject.GetComponent<Rigidbody>().isKinematic = true;
            LevelManager.Instance.RewardedDialogue.SetActive(true);
        }
   }
    public void revive()
    {
        LevelManager.Instance.PlayerMain.transform.GetChild(PlayerPrefs.GetInt(GameConstant.playerVehicleId)).gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // Uses the vehicle stored by OnTriggerEnter, so revive expects a trigger entry to have
        // happened first.
        vehicle.transform.position = Respawn_Pos.position;
        vehicle.transform.rotation = Respawn_Pos.rotation;
        LevelManager.Instance.RewardedDialogue.SetActive(false);
        // The body stays kinematic through the move, and DelayTime turns physics back on 0.5
        // seconds later.
        StartCoroutine(DelayTime(vehicle.gameObject));
    }
    IEnumerator DelayTime(GameObject Player)
    {
        yield return new WaitForSeconds(0.5f);
        LevelManager.Instance.PlayerMain.transform.GetChild(PlayerPrefs.GetInt(GameConstant.playerVehicleId)).gameObject.GetComponent<Rigidbody>().isKinematic = false;
    }

    public void SkipReward()
    {
        LevelManager.Instance.RewardedDialogue.SetActive(false);
        // The lost status is stored before LevelManager runs its level check.
        GameManager.Instance.GameStatus = "Loose";
        LevelManager.Instance.OnLevelCheck();
    }

	/// <summary>
	/// Callback for the rewarded video requested in watchvideo; reviving is the only reward.
	/// </summary>
	public void RewardedVideoComplete()
	{
		revive();
	}
}
