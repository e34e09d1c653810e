using UnityEngine;

//set the update method of the particle system attached to be "manual"

public class UnscaledTimeParticle : MonoBehaviour
{
    void Update()
    {
        // Stepping by real time keeps particles moving while Time.timeScale is zero.
        GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
    }
}
