/*
 * Public methods taking at most one int or string argument let outside callers trigger side
 * effects on this object. They can play sounds, instantiate or pool-spawn prefabs at this object's
 * position, and start or stop listed Animation components and particle systems. Other methods
 * forward a message and the action-start, impact and end signals to a DCObject on the same
 * GameObject. PrefabPop and PrefabSpawn ignore an index outside prefabObj.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using PathologicalGames;

[AddComponentMenu("ValtaLix/anim/Action in animation")]
public class DCActionInAnim : MonoBehaviour
{
	[System.Serializable]
	public class ObjectToAnimation
	{
		public GameObject obj;
		public string animName;
		/// <summary>
		/// A null or empty animName plays the component's default clip; otherwise the named clip
		/// plays.
		/// </summary>
		public void play(){
			if(string.IsNullOrEmpty(this.animName)){
				obj.GetComponent<Animation>().Play();
			}else{
				obj.GetComponent<Animation>().Play(this.animName);
			}
		}
		/// <summary>
		/// Stops every animation on obj's Animation component, not just animName.
		/// </summary>
		public void stop(){
			obj.GetComponent<Animation>().Stop();
		}
	}
	public ObjectToAnimation[] objAnim;
	public ParticleSystem[] particleObj;
	public string poolName;
	public GameObject[] prefabObj;
	public string spawnAnchorTag;


	public void SoundPop(string sound){
		DCUtility.soundPopAtOrigin(sound);
	}
	public void PrefabPop(int index){
		// The new instance has no parent and is placed at this object's world position.
		if(prefabObj!=null&&index>=0&&index<prefabObj.Length){
			GameObject obj=GameObject.Instantiate(prefabObj[index]);
			obj.transform.position=transform.position;
		}
	}
	public void PrefabSpawn(int index){
		if(prefabObj!=null&&index>=0&&index<prefabObj.Length){
			// The pool is created the first time anything is spawned under poolName.
			if(!PoolManager.Pools.ContainsKey(poolName)){
			    PoolManager.Pools.Create(poolName);
			}
			
			Transform tr;
			// With an anchor tag, the instance is parented under the GameObject found with that
			// tag; without one, it has no parent.
			if(string.IsNullOrEmpty(spawnAnchorTag))
				tr=PoolManager.Pools[poolName].Spawn(prefabObj[index]);
			else
				tr=PoolManager.Pools[poolName].Spawn(prefabObj[index],GameObject.FindGameObjectWithTag(spawnAnchorTag).transform);
			// Each spawn forces local scale to one and activates the object, then moves it to this
			// object's world position.
			tr.localScale=Vector3.one;
			tr.gameObject.SetActive(true);
			tr.position=transform.position;
		}
	}
	public void DespawnThisObj(){
		PoolManagerUtility.Despawn(poolName,transform);
	}
	public void playAnimOfObject(int index){
		if(objAnim!=null&&index<objAnim.Length){
			objAnim[index].play();
		}
	}
	public void particlePlay(int index){
		if(particleObj!=null&&index<particleObj.Length){
			particleObj[index].Play();
		}
	}
	
	public void particleStop(int index){
		if(particleObj!=null&&index<particleObj.Length){
			particleObj[index].Stop();
			particleObj[index].Clear();
		}
	}
	
	/// <summary>
	/// Each of the DCObject calls below looks the component up by name and does nothing if it is
	/// absent.
	/// </summary>
	public void mesageToObject(string msg){
		DCObject dcobj=(DCObject)gameObject.GetComponent("DCObject");
		if(dcobj!=null){
			dcobj.Message(msg);
		}
	}
	/// <summary>
	/// Runs the DCObject's OnActionStart action; impact and end below follow the same pattern with
	/// their own actions.
	/// </summary>
	public void sendActionStart(){
		DCObject dcobj=(DCObject)gameObject.GetComponent("DCObject");
		if(dcobj!=null){
			dcobj.OnActionStart.doAction();
		}
	}
	public void sendActionImpact(){
		DCObject dcobj=(DCObject)gameObject.GetComponent("DCObject");
		if(dcobj!=null){
			dcobj.OnActionImpact.doAction();
		}
	}
	public void sendActionEnd(){
		DCObject dcobj=(DCObject)gameObject.GetComponent("DCObject");
		if(dcobj!=null){
			dcobj.OnActionEnd.doAction();
		}
	}
}
