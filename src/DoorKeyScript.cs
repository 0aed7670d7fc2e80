using UnityEngine;

/// <summary>
/// Holds only an Animator cached from the same GameObject.
/// </summary>
public class DoorKeyScript : MonoBehaviour
{
    // Start is called before the first frame update
    private Animator _animator;
    void Start()
    {
        _animator = GetComponent<Animator>();
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
