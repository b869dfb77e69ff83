/*
 * Turns the body left and right and tilts the main camera up and down from mouse motion, both
 * scaled by speed.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float speed = 5;
    private Vector2 rotation = Vector2.zero;

    void Update(){
        rotation.y += Input.GetAxis("Mouse X");
        rotation.x += Input.GetAxis("Mouse Y");
        transform.eulerAngles = new Vector2(0, rotation.y) * speed;

        // Pitch is kept within ±20 input units, which is ±100 degrees at the default speed of 5.
        if(rotation.x > 20){
            rotation.x = 20;
        }

        if(rotation.x < -20){
            rotation.x = -20;
        }

        Camera.main.transform.localRotation = Quaternion.Euler(-rotation.x * speed, 0,0);
    }
}
