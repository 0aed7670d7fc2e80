/*
 * Changes the scale of the GameObject this script is on when the mouse is clicked. A left click
 * sets a fixed scale of 1 by 2 by 0.3, and a right click restores the saved scale.
 */
using UnityEngine;

public class DoorFunctions : MonoBehaviour
{
    private GameObject door;
    private Vector3 originalScale;


    void Awake()
    {
        door = this.gameObject;
        // The scale is saved in Awake, before any Update can change it.
        originalScale = door.transform.localScale;
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            openDoor();

        if (Input.GetMouseButtonDown(1))
            closeDoor();    
    }

    void openDoor() {
        door.transform.localScale = new Vector3(1.0F, 2.0F, 0.3F); 
    }

    void closeDoor() {
        door.transform.localScale = originalScale;
    }
}
