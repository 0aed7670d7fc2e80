using UnityEngine;

public class RotateRoom : MonoBehaviour
{
    /// <summary>
    /// This is static, so one value is shared by every RotateRoom, and with several instances the
    /// last Start to run sets it.
    /// </summary>
    public static Quaternion originalRotation;
    public string wayOfRotation;
    public int rotationSpeed;
    private bool rotating;
    public float targetRotation;
    public float rotationX;

    void Start()
    {
        originalRotation = gameObject.transform.localRotation;
        
        targetRotation = 88.0F;

    }

    // Update is called once per frame
    void Update()
    {
        
        // The key checks are independent. Holding two keys in one frame applies two rotation
        // steps, and P held after L keeps turning up.
        if (Input.GetKey(KeyCode.P)) {
            roomRotation(wayOfRotation);
 
        }
   
        if (Input.GetKey(KeyCode.L)) {
            wayOfRotation = "up";
            roomRotation(wayOfRotation);
        }

        if (Input.GetKey(KeyCode.J)) {
            wayOfRotation = "down";
            roomRotation(wayOfRotation);

        }
 
        if (Input.GetKey(KeyCode.K)) {
            wayOfRotation = "left";
            roomRotation(wayOfRotation);
        }

        if (Input.GetKey(KeyCode.I)) {
            wayOfRotation = "right";
            roomRotation(wayOfRotation);
        }
      
    }

    void roomRotation(string direction) {
        bool isRotating = true;

        Quaternion rotation = transform.localRotation;
        // Each case turns the room around an axis through transform.localPosition by rotationSpeed
        // times Time.deltaTime degrees, so the speed is per second. For example, rotationSpeed 45
        // with a 0.02 s frame gives 0.9 degrees.
        switch (direction)
          {

              case "left":
                  if (isRotating == true)
                  {
                      Debug.Log("Rotating room until angle: " + transform.eulerAngles.x + "/" + (-targetRotation));

                      // rotate around the maze center
                      transform.RotateAround(transform.localPosition, Vector3.left, rotationSpeed * Time.deltaTime);                                         
                  }
                  else
                  {
                      Debug.Log("Target rotation achieved!");
                  }
                  break;
              case "right":
                  if (isRotating == true)
                  {
                      Debug.Log("Rotating room until angle: " + transform.eulerAngles.x + "/" + targetRotation);                                         

                      // rotate around the maze center
                      transform.RotateAround(transform.localPosition, Vector3.right, rotationSpeed * Time.deltaTime);                                         
                  }
                  else
                  {
                      Debug.Log("Target rotation achieved!");
                  }
                  break;
              // Up and down turn about the Z axis (forward and back), while left and right use the
              // X axis.
              case "up":
                  if (isRotating == true)
                  {
                      Debug.Log("Rotating room until angle: " + transform.eulerAngles.x + "/" + (-targetRotation));                                          

                      // rotate around the maze center
                      transform.RotateAround(transform.localPosition, Vector3.forward, rotationSpeed * Time.deltaTime);
                  }
                  else
                  {
                      Debug.Log("Target rotation achieved!");
                  }
                  break;
              case "down":
                  if (isRotating == true)
                  {
                      Debug.Log("Rotating room until angle: " + transform.eulerAngles.x + "/" + (-targetRotation));

                      // rotate around the maze center
                      transform.RotateAround(transform.localPosition, Vector3.back, rotationSpeed * Time.deltaTime);
                  }
                  else
                  {
                      Debug.Log("Target rotation achieved!");
                  }
                  break;
              // Runs when wayOfRotation holds any other value, such as when P is held before a
              // direction key has set it.
              default:
                  Debug.LogError("DIRECTION NOT DEFINED!");
                  break;
          }
    }

    void OnDrawGizmosSelected()
    {
        // yellow sphere to see Maze center
        Gizmos.color = Color.yellow;
        // Draws only while the object is selected in the editor, showing a sphere of radius 5 at
        // transform.position.
        Gizmos.DrawSphere(transform.position, 5.0f);
    }


}
