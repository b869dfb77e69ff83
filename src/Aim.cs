using UnityEngine;

/// <summary>
/// While right mouse is held, moves from startSL to endSL once; on release moves back once. Steps
/// are per frame, not per second, so speed depends on frame rate.
/// </summary>
public class Aim : MonoBehaviour
{
    public float speedSL = 5f;
    public bool moving = true;
    public bool movingB = true;
    public float state = 0.01f;
    private Vector3 startSL;
    public Vector3 endSL;
    // Start is called before the first frame update
    void Start()
    {
        startSL = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(1)){
            movingB = true;
            if (moving){
                transform.localPosition = Vector3.Lerp(startSL, endSL, state);
                if (state < 1){
                    // Rising from 0.01 by 0.03, about 34 frames reach 1.
                    state += 0.03f;
                }else{
                    moving = false;
                    state = 0.01f;
                }
                
            }
        }else{
            // A forward move cut short hands its fraction on, so the return starts where the gun is.
            if (Input.GetMouseButtonUp(1) && moving) state = 1 - state;
            // Re-arms the forward move so the next press plays it again.
            moving = true;

            if (movingB){
                transform.localPosition = Vector3.Lerp(endSL, startSL, state);
                if (state < 1){
                    state += 0.02f;
                }else{
                    movingB = false;
                    state = 0.01f;
                }
            
            }  
            
        }
        
        
        


    }
}
