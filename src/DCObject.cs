/*
 * Base component for objects driven through a common Startup, Quit and Kill lifecycle. Its hooks
 * for messages, pause, resume and value lookup are overridable and do nothing here. Three DCAction
 * slots are fired by ActionStart, ActionImpact and ActionEnd.
 */
using UnityEngine;
using System.Collections;

public class DCObject : MonoBehaviour
{
    public DCAction OnActionStart;
    public DCAction OnActionImpact;
    public DCAction OnActionEnd;
    public bool isQuitUsingCoroutine = false;
	
    public virtual void Startup()
    {
        enabled = true;
        gameObject.SetActive(true);
    }

    public virtual void Startup(System.Object arg)
    {
        Startup();
    }

    public virtual void Quit()
    {
        // With isQuitUsingCoroutine set, the object is deactivated at the end of the current frame
        // instead of immediately.
        if (isQuitUsingCoroutine)
        {
            StartCoroutine(QuitCoroutine());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Kill()
    {
        // While time is running, destruction is scheduled a moment later. With timeScale at 0 or
        // below, the object is destroyed without a delay.
        if (Time.timeScale > 0)
            Destroy(this.gameObject, 0.001f);
        else
            Destroy(this.gameObject);
    }

    public virtual IEnumerator StartupCoroutine()
    {
        yield return new WaitForEndOfFrame();
        this.gameObject.SetActive(false);
    }

    public virtual IEnumerator QuitCoroutine()
    {
        yield return new WaitForEndOfFrame();
        this.gameObject.SetActive(false);
    }

    public virtual void Message(string msg)
    {
    }

    public virtual void Pause()
    {
    }

    public virtual void Resume()
    {
    }

    /// <summary>
    /// Returns default(T) here (null, 0 or false) for any argument.
    /// </summary>
    public virtual T GetValue<T>(string arg)
    {
        return default(T);
    }

    
    public void ActionStart()
    {
        // Each Action method needs its DCAction field assigned before it is called.
        OnActionStart.doAction();
    }
    public void ActionImpact()
    {
        OnActionImpact.doAction();
    }
    public void ActionEnd()
    {
        OnActionEnd.doAction();
    }
}
