using UnityEngine;

public class customActions : MonoBehaviour
{
    // Start is called before the first frame update
    // Allows the user to quit application with "q"

    private bool hittingObject;

    public GameObject uiKeyImage;
    void Start()
    {
        hittingObject = false;
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame the key is held; Application.Quit has no effect in the
        // editor.
        if(Input.GetKey(KeyCode.Q)) {
            //quit
            Debug.Log("Quitting!");
            Application.Quit();
        }

    }

      void OnTriggerEnter(Collider other) {
        if(other.name == "Key") {
            hittingObject = true;
            Debug.Log("You hit object: " + other.name);
            // This flag is static and read by DoorHandler; GameMaster resets it in its Start.
            GameMaster.playerHasKey = true;
            // Destroying the key means it can be picked up only once.
            Destroy(other.gameObject);
            uiKeyImage.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other) {
        hittingObject = false;
        Debug.Log("Not hitting object: " + other.name + " anymore");
    }

    void interactWithObject() {
        Debug.Log("Pressed left click.");
    }
}
