/*
 * Lets the player pick up keycards and open the blue door by pressing P while looking at an Item
 * within 10 units. A key fills the first empty slot of keyring, and its object is destroyed. A
 * door named Blue Door opens only if Blue Keycard is on the ring, by setting isopening on its
 * SlidingDoor. Each success shows a white message on uimessage and restamps messageTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Interact : MonoBehaviour
{
    public string[] keyring = new string[5];
    public Text uimessage;
    private float messageTime;

    // Update is called once per frame
    void Update(){
        // Five seconds after the last message, the alpha drops by 0.01 per frame, so a
        // full-opacity message fades out in about 100 frames.
        if (Time.time > messageTime + 5){
            float curA = uimessage.color.a;
            uimessage.color = new Color(1f, 1f, 1f, curA - 0.01f);
        }
        if (Input.GetKeyUp(KeyCode.P)){
            RaycastHit hit;
            bool isHit = Physics.Raycast(new Ray(Camera.main.transform.position, Camera.main.transform.forward), out hit, 10);
            if(isHit && hit.transform.gameObject.GetComponent<Item>() != null){
                Item item = hit.transform.gameObject.GetComponent<Item>();

                if(item.itemtype == "key"){
                    for(int i = 0; i <keyring.Length; i++){
                        // When all five slots are filled, no slot matches, so the key stays in the
                        // world and no message appears.
                        if(string.IsNullOrEmpty(keyring[i])){
                            keyring[i] = item.itemname;
                            Destroy(hit.transform.gameObject);

                            uimessage.text = "Keycard (" + keyring[i]  + ") has been picked up";
                            uimessage.color = new Color(1f, 1f, 1f, 1f);
                            messageTime = Time.time;
                            break;
                        }
                    }
                }


                if(item.itemtype == "door"){
                   
                    if(item.itemname == "Blue Door"){
                        for(int i = 0; i < keyring.Length; i++){
                        if(keyring[i] == "Blue Keycard"){
                            uimessage.text = "Blue door has been unlocked";
                            uimessage.color = new Color(1f, 1f, 1f, 1f);
                            messageTime = Time.time;
                            hit.transform.gameObject.GetComponent<SlidingDoor>().isopening = true;
                            break;
                        }
                    }
                    }
                }
                
            }
        }

    }
}
