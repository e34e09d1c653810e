using System.Collections;
using System.Collections.Generic;
using UnityEngine; 

public class TrailRenderOpt : MonoBehaviour
{
    private TrailRenderer trailRender;

    private float mTime;

    void Awake()
    {
      trailRender = gameObject.GetComponent<TrailRenderer>();
      // The inspector trail time, restored after each reset.
      mTime = trailRender.time;
    }

    void OnEnable()
    {
        if(trailRender != null)
        {
            StartCoroutine(ResetTrails());
        }
    }
    
    public void TrailReset()
    {
        if(trailRender != null)
        {
            StartCoroutine(ResetTrails());
        }
    }

    IEnumerator ResetTrails()
    {
        // A zero time clears existing points, so a re-enabled object does not streak from its old
        // position; the length returns at frame end.
        trailRender.time = 0;
        
        yield return new WaitForEndOfFrame();
        trailRender.time = mTime;
    }
}
