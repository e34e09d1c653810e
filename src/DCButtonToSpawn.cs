/*
 * Spawns a prefab from a named PathologicalGames pool when the button acts, choosing where it
 * appears and whether it is parented. The parent is resolved on first use and cached in
 * parentTransform, so later presses reuse it.
 */
using PathologicalGames;
using UnityEngine;

public class DCButtonToSpawn : DCButtonToAction
{

  public string poolName;

  public GameObject prefabObj;

  public Transform parentTransform;

  public string parentTag;

  public bool dontBeChild;

  public enum PositionType { OwnerPos, ParentPos, Ignore };

  public PositionType positionType;

  public override void ButtonAct()
  {
    // Resolved only while unset: an object tagged parentTag must exist when that tag is set, since
    // its transform is read directly; otherwise this object's own transform becomes the parent.
    if (parentTransform == null)
    {
      if (!string.IsNullOrEmpty(parentTag))
      {
        parentTransform = GameObject.FindGameObjectWithTag(parentTag).transform;
      }
      else
      {
        parentTransform = transform;
      }
    }
    Transform spawnObj = null;
    // OwnerPos spawns at this button's position, ParentPos at the parent's, and Ignore passes no
    // position; in every case dontBeChild true skips parenting and rotation is identity where one
    // is passed.
    switch (positionType)
    {
      case PositionType.OwnerPos:
        spawnObj = (dontBeChild == false) ?
          PoolManager.Pools[poolName].Spawn(prefabObj, transform.position, Quaternion.identity, parentTransform) :
          PoolManager.Pools[poolName].Spawn(prefabObj, transform.position, Quaternion.identity);
        break;
      case PositionType.ParentPos:
        spawnObj = (dontBeChild == false) ?
          PoolManager.Pools[poolName].Spawn(prefabObj, parentTransform.position, Quaternion.identity, parentTransform) :
          PoolManager.Pools[poolName].Spawn(prefabObj, parentTransform.position, Quaternion.identity);
        break;
      case PositionType.Ignore:
        spawnObj = (dontBeChild == false) ?
          PoolManager.Pools[poolName].Spawn(prefabObj, parentTransform) :
          PoolManager.Pools[poolName].Spawn(prefabObj);
        break;
      default:
        break;
    }
    // Forces unit local scale; when the instance was parented, this is relative to
    // parentTransform.
    spawnObj.localScale = Vector3.one;
  }
}
