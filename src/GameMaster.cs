using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Animations;

public class GameMaster : MonoBehaviour
{

    public static GameMaster gm;
    public bool playerTouchingButton;
    private GameObject player;
    private GameObject rooms;
    private Vector3 playerOriginalPosition;
    private Transform roomsOriginalTransform;
    public static bool playerHasKey;

    public Image cursor;

    public Text helpText;

    void Awake()
    {
        // The first instance survives scene loads; any later instance destroys its own GameObject.
        if (gm != null)
        {
            if (gm != this)
            {
                Destroy(this.gameObject);
            }
        }
        else
        {
            gm = this;
            DontDestroyOnLoad(this);
        }

    }

    // Start is called before the first frame update
    void Start()
    {       
        player = GameObject.Find("FPSController");
        rooms = GameObject.Find("Rooms");
        // The respawn point is wherever the player stands when this Start runs.
        playerOriginalPosition = player.transform.position;
        // Static fields persist across scene loads, so the key flag is cleared here.
        playerHasKey = false;
    }

    // Update is called once per frame
    //If the player falls off, player restarts at the beginning and the rooms are reset
    void Update()
    {
        float playerHeight = player.transform.position.y;
      

         // Falling to y ≤ -100 respawns the player and resets Rooms to the rotation RotateRoom
         // stored in its Start.
         if(playerHeight <= -100.0F) {
            Debug.Log("Player Lost, respawning");
            player.transform.position = playerOriginalPosition;
            rooms.transform.rotation = RotateRoom.originalRotation;
        }
    }

}
