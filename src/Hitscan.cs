/*
 * Fires an instant ray up to 250 units along the camera's forward while the right mouse button is
 * held. Any Rigidbody it hits is pushed by bullet_force in that direction.
 */
using UnityEngine;

public class Hitscan : MonoBehaviour
{
    public bool can_shoot = true;
    public AudioSource laser;
    public float bullet_force = 2000;
    private float reload_time;
    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButton(1)){
            if(can_shoot){
                RaycastHit hitInfo;
                Physics.Raycast(new Ray(transform.position, Camera.main.transform.forward), out hitInfo, 250);
                laser.Play();
                // A miss leaves hitInfo at its default, so its transform is null and nothing is
                // pushed.
                if(hitInfo.transform != null && hitInfo.transform.gameObject.GetComponent<Rigidbody>() != null){
                    hitInfo.transform.gameObject.GetComponent<Rigidbody>().AddForce(Camera.main.transform.forward * bullet_force);
                }
            
                can_shoot = false;
            
                reload_time = Time.time;
            }else{
                // Re-arming is only checked on frames when the button is held, so shots come at
                // least half a second apart: for example, a shot at 3.0 s allows the next one on a
                // held frame after 3.5 s.
                if (Time.time > reload_time + 0.5f){
                    can_shoot = true;
                }
            }
        }
    }
}
