using UnityEngine;
public class ManipluateMaterialOffset : MonoBehaviour
{

    public Renderer rend;
    public MeshRenderer meshRend;
    public bool enbaleEffect;
    public Color color;

    public float scrollSpeed = 0.5f;
    public float slowSpeedFactor = 0.01f;

    void Start()
    {
        // getting color from rend/image material varaible and set it to color varaible
        color = rend.material.color;
    }

    void Update()
    {
        if (enbaleEffect) //if the effect is enabled
        {
            // offset grows over time to scroll the material
            float offset = Time.time * scrollSpeed;
            // use setTextureOffset to scroll the material
            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
            // With the default scrollSpeed of 0.5 this block never runs. It only raises a zero or
            // negative speed by slowSpeedFactor every third frame, and it lowers alpha by 0.001
            // each time.
            if (Time.frameCount % 3 == 0 && !(scrollSpeed > 0))
            { // every third frame, while scroll speed is not positive, add slowspeedfactor to increase speed
                scrollSpeed += slowSpeedFactor;

                // lower the color alpha by 0.001f
                color.a -= 0.001f;
                // set the image/Renderer material color 
                rend.material.color = color;
            }
        }
    }

    public void EnableTrailEffect()
    {
        enbaleEffect = !enbaleEffect;
        meshRend.enabled = enbaleEffect;
    }
}
