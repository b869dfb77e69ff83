/*
 * Holds a name and a type string that Interact reads to tell keys from doors.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public string itemname;
    public string itemtype;
    
}
