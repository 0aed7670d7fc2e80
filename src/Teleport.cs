using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject beacon;
    private Vector3 beaconPosition;

    // Start is called before the first frame update
    void Start()
    {
        
        // The beacon position is read once at Start, so moving the beacon later has no effect.
        beaconPosition = beacon.transform.position;
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other) {
        if(other.name == "FPSController") {
            other.transform.position = beaconPosition;
            // Requires a GameMaster instance with helpText assigned, since this reaches it through
            // the static gm.
            GameMaster.gm.helpText.text = "Goal reached, Thanks for playing! (Q to quit)";
            GameMaster.gm.helpText.color = new Color(255.0F, 255.0F, 255.0F, 100.0F);
        }
        }
    }
