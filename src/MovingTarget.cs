/*
 * Moves the object back and forth endlessly between its starting local position and endT. The
 * blend advances by speedT each frame, and the direction flips when a leg completes.
 */
using UnityEngine;

public class MovingTarget : MonoBehaviour
{
    public float speedT = 0.001f;
    private bool moving = true;
    public Vector3 startT;
    public Vector3 endT;
    private float stateT;


    // Start is called before the first frame update
    void Start(){
        // Overwrites any startT set in the inspector with the position the object begins at.
        startT = transform.localPosition;
        stateT = speedT;
    }

    // Update is called once per frame
    void Update(){
        if(moving){
            transform.localPosition = Vector3.Lerp(startT, endT, stateT);
            // At the default of 0.001 per frame, a leg lasts about 1000 frames.
            if(stateT < 1){
                stateT += speedT;
            }else{
                moving = false;
                stateT = speedT;
            }
                
        }else{
            transform.localPosition = Vector3.Lerp(endT, startT, stateT);
            if(stateT < 1){
                stateT += speedT;
            }else{
                moving = true;
                stateT = speedT;
            }
                
        }
        
    }
}
