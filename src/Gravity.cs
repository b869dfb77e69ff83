using UnityEngine;

/// <summary>
/// Sets the scene-wide Physics.gravity once at start from the three fields.
/// </summary>
public class Gravity : MonoBehaviour
{
    public float GravityY = -9.8f;
    public float GravityX;
    public float GravityZ;
    
    // Start is called before the first frame update
    void Start()
    {
        Physics.gravity = new Vector3(GravityX, GravityY, GravityZ);
    }
    
}
