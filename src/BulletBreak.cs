/*
 * Limits a bullet's life: once doTime is set, it is destroyed after timeLimit frames or when its
 * bounces run out. Hitting a Point-tagged object adds one to the ShowPoints score on counter.
 * Hitting either Point or Point2 plays the ding and marks the bullet, and any later collision
 * destroys it.
 */
using UnityEngine;

public class BulletBreak : MonoBehaviour
{
    public int bounces;
    public Transform counter;
    public AudioSource pointDing;
    public int timeLimit = 300;
    public bool doTime;
    private bool hit;

    // Update is called once per frame
    void Update()
    {
        if(doTime){
            if (timeLimit > 0){
                timeLimit--;
            }else{
                Destroy(gameObject);
            }
        }
    }


   

    void OnCollisionEnter(Collision col){
        if (hit == false){
           if(col.gameObject.tag == "Point"){
            counter.transform.gameObject.GetComponent<ShowPoints>().scorePoint += 1;
            pointDing.Play();
            hit = true;
        }else if(col.gameObject.tag == "Point2"){
            pointDing.Play();
            hit = true;
        }
        bounces -= 1;

        if (bounces <= 0){
            
            Destroy(gameObject);
        }
        }else{
            Destroy(gameObject);
        }
        
    } 
}
