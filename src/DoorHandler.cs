using UnityEngine;

public class DoorHandler : MonoBehaviour
{
    //A script that locks the door until the player is holding the proper key

    public Animator _animator;
    public bool doorOpen;
 
    void Start() {
        _animator = GetComponent<Animator>();

        doorOpen = false;
    }

    void OnTriggerEnter(Collider other) {
        // The door opens only if the player enters while holding the key; nothing here closes it
        // again.
        if(other.name == "FPSController" && GameMaster.playerHasKey) {
            doorOpen = true;
            Debug.Log("OVI AUKI!");
            _animator.SetBool("open", doorOpen);
        }   
    }
}
