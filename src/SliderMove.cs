using UnityEngine;

/// <summary>
/// Update is empty; the component does nothing.
/// </summary>
public class SliderMove : MonoBehaviour
{
    // Update is called once per frame
    void Update(){
    
    }
}
