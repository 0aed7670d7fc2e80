/*
 * Counts this plate in the static PlateTimer.platesTriggered while it is pressed. The
 * FPSController entering sets triggered, animates the plate and adds one to the count. Then
 * disable reverses all three.
 */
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
        if(other.name == "FPSController" && !triggered) {
            triggered = true;
            Debug.Log("Player hit the pressure plate");
            _animator.SetBool("triggered", triggered);
            // Schedules the disable after 5 s; until then, re-entering neither counts nor times
            // this plate again.
            Invoke("disable", 5.0F);
            PlateTimer.platesTriggered++;
        }
    }

    private void disable() {
        Debug.Log("Pressure plate disabled");
        triggered = false;
        _animator.SetBool("triggered", triggered);
        // Takes back the count added on entry, so the shared total only covers plates pressed in
        // the last five seconds.
        PlateTimer.platesTriggered--;        
    }
    
}
