using UnityEngine;

public class PlateTimer : MonoBehaviour
{
    //a function that counts the amount of activated plates
    public GameObject[] plates;
    public static int platesTriggered;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {      
       // The counter is shared by all PlateTrigger instances; this logs every frame while all
       // plates are pressed.
       if(plates.Length == platesTriggered) {
            Debug.Log("TRIGGERÖITY");
       }
    }
}
