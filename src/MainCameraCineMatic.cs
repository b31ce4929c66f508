using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks one of six camera animations at random, never the same one twice in a row, and covers each
/// switch with the fade image.
/// </summary>
public class MainCameraCineMatic : MonoBehaviour
{

    public Animator animator;
    int RandomNumber;
    public GameObject FadeInOutImage;

    int previousRandomNumner;
    // Start is called before the first frame update

    //Calling Changeanimation method from start
    void Start()
    {
        ChangeAniamtion();
    }

    // Changing animation with transition after each chageanimation call
    public void ChangeAniamtion()
    { // using loop when called it generate random number and compare if this number not equal to previousRandomNumner to avoid repeating the same animation twice
        // Both fields start at 0, so on the first call the loop keeps drawing until it gets a
        // nonzero value, and PlayOne is never the opening shot. Later calls redraw only while the
        // draw equals the last value played.
        while (previousRandomNumner == RandomNumber)
        {
            // The int overload excludes the upper bound, so this yields 0 to 5, one value per
            // branch below.
            RandomNumber = Random.Range(0, 6);
        }
        // Each branch sets exactly one Play flag true and the other five false, so the animator
        // never sees two requests at once.
        if (RandomNumber == 0)
        {
            EnableFadeInOut(); // calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", true);
            animator.SetBool("PlaySecond", false);
            animator.SetBool("PlayThird", false);
            animator.SetBool("PlayFourth", false);
            animator.SetBool("PlayFifth", false);
            animator.SetBool("PlaySixth", false);
        }
        else if (RandomNumber == 1)
        {
            EnableFadeInOut(); // calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", false);
            animator.SetBool("PlaySecond", true);
            animator.SetBool("PlayThird", false);
            animator.SetBool("PlayFourth", false);
            animator.SetBool("PlayFifth", false);
            animator.SetBool("PlaySixth", false);
        }
        else if (RandomNumber == 2)
        {
            EnableFadeInOut(); // calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", false);
            animator.SetBool("PlaySecond", false);
            animator.SetBool("PlayThird", true);
            animator.SetBool("PlayFourth", false);
            animator.SetBool("PlayFifth", false);
            animator.SetBool("PlaySixth", false);
        }
        else if (RandomNumber == 3)
        {
            EnableFadeInOut(); // calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", false);
            animator.SetBool("PlaySecond", false);
            animator.SetBool("PlayThird", false);
            animator.SetBool("PlayFourth", true);
            animator.SetBool("PlayFifth", false);
            animator.SetBool("PlaySixth", false);
        }
        else if (RandomNumber == 4)
        {
            EnableFadeInOut(); // calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", false);
            animator.SetBool("PlaySecond", false);
            animator.SetBool("PlayThird", false);
            animator.SetBool("PlayFourth", false);
            animator.SetBool("PlayFifth", true);
            animator.SetBool("PlaySixth", false);
        }
        else if (RandomNumber == 5)
        {
            EnableFadeInOut();// calling this method to play fade in Transition between 2 animations
            animator.SetBool("PlayOne", false);
            animator.SetBool("PlaySecond", false);
            animator.SetBool("PlayThird", false);
            animator.SetBool("PlayFourth", false);
            animator.SetBool("PlayFifth", false);
            animator.SetBool("PlaySixth", true);
        }
        // set the current random number to the previouse varaible.
        previousRandomNumner = RandomNumber;
    }

    //Anableing the fade in transition pic and stargin the courtion + calling disableFadeInOut method to disable it after 1.8 sec
    public void EnableFadeInOut()
    {
        FadeInOutImage.SetActive(true);
        // Every call starts its own timer. If a second call comes within 1.8 s, the earlier timer
        // hides the image before the later one has run its full time.
        StartCoroutine(DisbaleFadeInOut());
    }
    //disabling fade in out
    IEnumerator DisbaleFadeInOut()
    {
        // This waits in scaled time, so with Time.timeScale at 0 the image stays up. The coroutine
        // also stops if this object is deactivated, which leaves the image active.
        yield return new WaitForSeconds(1.8f);
        FadeInOutImage.SetActive(false);
    }
}
