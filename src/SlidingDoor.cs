using UnityEngine;

/// <summary>
/// Slides the object between start and end in local space. Setting isopening moves it to end, and
/// setting isclosing moves it back. Each move takes about 100 frames of 0.01 steps and then clears
/// its own flag.
/// </summary>
public class SlidingDoor : MonoBehaviour
{
    public bool isopening;
    public bool isclosing;
    public Vector3 start;
    public Vector3 end;
    /// <summary>
    /// Both directions share this blend value, which returns to 0.01 after each finished move.
    /// </summary>
    public float state = .01f;

    // Update is called once per frame
    void Update(){
        if(isopening == true){
            transform.localPosition = Vector3.Lerp(start, end, state);
            if (state < 1){
                state += .01f;
            }
            else{
                isopening = false;
                state = .01f;
            }
        }

        if(isclosing == true){
            transform.localPosition = Vector3.Lerp(end, start, state);

            if (state < 1){
                state += .01f;
            }
            else{
                isclosing = false;
                state = .01f;
            }
        }
    }
}
