using UnityEngine;

public class PlateTrigger : MonoBehaviour
{
    public bool triggered;
    private Animator _animator;

    void Start()
    {
        _animator = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider other) {
        if(other.name == "FPSController") {
            triggered = true;
            Debug.Log("Player hit the pressure plate");
            _animator.SetBool("triggered", triggered);
            // Each entry schedules its own disable after 5 s. Re-entering before then counts this
            // plate twice until both timers fire.
            Invoke("disable", 5.0F);
            PlateTimer.platesTriggered++;
        }
    }

    private void disable() {
        Debug.Log("Pressure plate disabled");
        triggered = false;
        _animator.SetBool("triggered", triggered);
        PlateTimer.platesTriggered--;        
    }
    
}
