/*
 * Turns this object every frame to face the object tagged "Player", found once in Start.
 */
using UnityEngine;

    public class LookAtTarget : MonoBehaviour {

        public Transform target;
           
        void Start () {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
        void Update()
        {
            transform.LookAt(target);
        }
    }
