using UnityEngine;

public class CloseDoor : MonoBehaviour
{
    //A script that closes the door as the player steps outside the door frame
    //place this script to the open trigger of the door!
    //our collider should be on the door and target our fpscontroller
    
    public Animator doorAnimator;
    public GameObject player; 

    // Start is called before the first frame update
    void Start()
    {
        // The Animator is read from the parent, so this trigger must be a child of the door
        // object.
        doorAnimator = transform.parent.GetComponent<Animator>();
        player = GameObject.Find("FPSController");
    }
    
    void OnTriggerExit(Collider other) {
        // Only the player leaving the trigger closes the door; other colliders are ignored.
        if(other.name == player.name) {
            //close the door (target: doorAnimator)
            doorAnimator.SetBool("open", false);

        }   
    }

}
