/*
 * Lets the player open or close a linked door by clicking while standing inside this button's
 * trigger. OnTriggerEnter and OnTriggerExit set playerHittingObject and recolour the shared
 * GameMaster cursor. Update then sends left clicks to openDoor and right clicks to closeDoor,
 * which set the door Animator's open flag.
 */
using UnityEngine;

public class buttonScript : MonoBehaviour
{
    public GameObject doorToOpen;
    private Vector3 originalScale;
    private bool playerHittingObject;
    public GameObject player;
    public bool doorOpen;
    public Animator buttonAnimator;

    public GameObject rooms;

    // Start is called before the first frame update
    void Start()
    {
        rooms = GameObject.Find("Rooms");
        playerHittingObject = false;
        player = GameObject.Find("FPSController");
        doorOpen = false;
        buttonAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && playerHittingObject) {
            openDoor();
            
        }
   
        if (Input.GetMouseButtonDown(1) && playerHittingObject) {
            closeDoor();
        }   
      
    }

    public void openDoor() {
        doorOpen = true;
        Animator _animator;
        // The door's Animator is looked up on every call, so doorToOpen must be assigned and have
        // an Animator.
        _animator = doorToOpen.GetComponent<Animator>();
        _animator.SetBool("open", doorOpen);
        // Only opening sets buttonGreen, and closing leaves the button animation as it is.
        buttonAnimator.SetBool("buttonGreen", true);
        
    }

    public void closeDoor() {
        doorOpen = false;
        Animator _animator;
        _animator = doorToOpen.GetComponent<Animator>();
        _animator.SetBool("open", doorOpen);
    }


    void OnTriggerEnter(Collider other) {
        if(other.name == player.name) {
            // The cursor turns red inside the trigger and back to black on exit, showing when
            // clicks will reach this button.
            GameMaster.gm.cursor.color = new Color(255.0F, 0.0F, 0.0F, 100.0F);
            playerHittingObject = true;

            Debug.Log("You hit object: " + other.name);
        }
    }
    void OnTriggerExit(Collider other) {
        if(other.name == player.name) {
            GameMaster.gm.cursor.color = new Color(0.0F, 0.0F, 0.0F, 100.0F);
            playerHittingObject = false;
            Debug.Log("Not hitting object: " + other.name + " anymore");
        }
    }

    void interactWithObject() {
        Debug.Log("Pressed left click.");
    }
}
