/*
 * Fires physical bullets with the left mouse button and animates a recoil slider. A shot snaps the
 * slider to backS and clears can_shoot. Only after the button is released does the slider glide
 * back to startS, and reaching it re-arms the gun, so each press fires at most once. Escape
 * toggles the cursor lock.
 */
using UnityEngine;

public class Ballistic : MonoBehaviour
{
    public bool can_shoot = true;
    public AudioSource laser;
    public float bullet_force = 20000;
    private float reload_time;
    public Transform bullet_model;
    public Transform slider;
    public Vector3 backS;
    public Vector3 startS;
    public float stateS = 0.01f;

    // Start is called before the first frame update
    void Start() {
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape)){
            if(Screen.lockCursor){
                Cursor.lockState = CursorLockMode.None;
            }else{
                Cursor.lockState = CursorLockMode.Locked;
            }
        }

        if(Input.GetMouseButton(0)){
            if(can_shoot){
                slider.localPosition = backS;
                laser.Play();
                // The bullet spawns one unit ahead along the camera's view so it starts clear of
                // the shooter, and the copy's countdown is switched on so it destroys itself
                // later.
                Transform bullet = Instantiate(bullet_model, transform.position + Camera.main.transform.forward, transform.rotation);
                bullet.gameObject.GetComponent<BulletBreak>().doTime = true;
                Rigidbody bullet_body = bullet.gameObject.GetComponent<Rigidbody>();
                bullet_body.isKinematic = false;
                bullet_body.AddForce(Camera.main.transform.forward * bullet_force);
                bullet_body.useGravity = true;
                can_shoot = false;
            
                reload_time = Time.time;
            }
        }else{
            if (can_shoot == false){
                slider.localPosition = Vector3.Lerp(backS, startS, stateS);

                  // At 0.05 per frame from 0.01, the return takes about 20 frames, and Lerp clamps
                  // the small overshoot past 1.
                  if (stateS < 1){
                    stateS += 0.05f;
                }else{
                    can_shoot = true;
                    stateS = 0.01f;
                }
            }
            
        }

    }
}
