/*
 * Returns this object to a pool after a delay, waited out in a coroutine on this component.
 */
using UnityEngine;
using System.Collections;

public class DCDelayedDespawn : MonoBehaviour
{

  public string poolName;

  public float delayTime;

  /// <summary>
  /// A null or empty poolName, or a negative time, keeps the value already in the field; the
  /// default -1 means delayTime is used.
  /// </summary>
  public virtual void DelayedQuit(string poolName, float time = -1f)
  {
    Quit(poolName, time);
  }

  private void Quit(string poolName, float time)
  {
    // Coroutines can't be started on an inactive object, so the call does nothing then.
    if (gameObject.activeSelf == true)
    {
      if (!string.IsNullOrEmpty(poolName))
      {
        this.poolName = poolName;
      }

      if (time >= 0f)
      {
        delayTime = time;
      }

      StartCoroutine(QuitDelayed());
    }
  }

  IEnumerator QuitDelayed()
  {
    yield return new WaitForSeconds(delayTime);

    PoolManagerUtility.Despawn(poolName, transform, false);
  }
}
