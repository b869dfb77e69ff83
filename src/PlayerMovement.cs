/*
 * Moves the object along its own local axes with WASD at speed units per second. Space makes it
 * jump by adding an upward force through its Rigidbody when a ground check passes.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 5;
    public float jump = 150;
    private Rigidbody rigid;

    // Start is called before the first frame update
    void Start()
    {
        rigid = gameObject.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.W)){
            transform.Translate(0,0,Time.deltaTime * speed);
        }

        if (Input.GetKey(KeyCode.S)){
            transform.Translate(0,0,-Time.deltaTime * speed);
        }

        if (Input.GetKey(KeyCode.A)){
            transform.Translate(-Time.deltaTime * speed,0,0);
        }

        if (Input.GetKey(KeyCode.D)){
            transform.Translate(Time.deltaTime * speed,0,0);
        }

        // The force is added on every frame Space is held while the ray still reaches ground, so a
        // held key can push for several frames.
        if (Input.GetKey(KeyCode.Space) && isGrounded()){
            rigid.AddForce(transform.up * jump);
        }
    }

    private bool isGrounded(){
        // Grounded means something lies within 1.25 units below the object's origin.
        return Physics.Raycast(transform.position, -transform.up, 1.25f);
    }
}
