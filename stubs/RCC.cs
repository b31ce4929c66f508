// Stand-in for the RCC car kit: the camera keeps the car it follows; the car controller has its
// speed and puts the car upright where it stands. Not the kit's code.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public GameObject playerCar;
    public void SetPlayerCar(GameObject player) { playerCar = player; }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed;
    public void ResetCar() { transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0); }
}
