/*
 * When the player enters, sets this checkpoint as the respawn point and disables its collider so
 * it only counts once.
 */
using UnityEngine;

   public class GetCheckPoint : MonoBehaviour {

	void OnTriggerEnter (Collider col) {
        if (col.CompareTag("Player"))
        {
            GetComponent<BoxCollider>().enabled = false;
            CheckPoint_Respawn.gcp.assignRespawnPoint(this.transform);
        }
    }
}
