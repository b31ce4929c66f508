/*
 * When a collider carrying an RCC_CarControllerV3 enters this trigger, its speed is set to 40. Its
 * rigidbody is also made heavy (mass 15000 to 20000) with drag 1 for a random 2 to 4 seconds, then
 * restored to drag 0.01 and mass 1350.
 */
using UnityEngine;
using System.Collections;

public class SoloMoEffect : MonoBehaviour
{

	public GameObject solomoCamera;
	public GameObject particles;
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.GetComponent<RCC_CarControllerV3>())
		{
			other.gameObject.GetComponent<RCC_CarControllerV3>().speed = 40;
			StartCoroutine(slowdownAi(other.gameObject));
		}
		
	}
	IEnumerator slowdownAi(GameObject other )
	{
		other.GetComponent<Rigidbody>().mass = Random.Range(15000f, 20000f);
		other.GetComponent<Rigidbody>().drag = 1;
		print("Slow down the Ai Cars");
		yield return new WaitForSeconds(Random.Range(2f, 4f));
		other.GetComponent<Rigidbody>().drag = 0.01f;
		other.GetComponent<Rigidbody>().mass =  1350;
	}

	/// <summary>
	/// Slow motion for two real seconds: the time scale drops to 0.25 and fixedDeltaTime shrinks by
	/// the same factor, so 0.02 becomes 0.005 and physics keeps stepping as often in real time.
	/// Waiting in real time keeps the effect from stretching to eight seconds.
	/// </summary>
	private IEnumerator ResetTimeAfterDelay(Transform other)
	{
		solomoCamera.SetActive(true);
		if (particles)
		{
			particles.SetActive(true);
		}

		Time.timeScale = 0.25f;
		Time.fixedDeltaTime *= Time.timeScale;
		yield return new WaitForSecondsRealtime(2f);
		Time.fixedDeltaTime = 0.02f;
		Time.timeScale = 1;
		solomoCamera.SetActive(false);

		if (particles)
		{
			particles.SetActive(false);
		}
		StopCoroutine(ResetTimeAfterDelay(other));
	}


}
