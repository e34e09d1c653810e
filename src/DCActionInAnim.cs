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
		/// An empty animName plays the component's default clip instead of a named one.
		/// </summary>
		public void play(){
			if(string.IsNullOrEmpty(this.animName)){
				obj.GetComponent<Animation>().Play();
			}else{
				obj.GetComponent<Animation>().Play(this.animName);
			}
		}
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
	public void PrefabPop(int num){
		// Out-of-range or negative indexes are ignored, so a bad event argument does nothing.
		if(prefabObj!=null&&num>=0&&num<prefabObj.Length){
			GameObject obj=GameObject.Instantiate(prefabObj[num]);
			obj.transform.position=transform.position;
		}
	}
	public void PrefabSpawn(int num){
		if(prefabObj!=null&&num>=0&&num<prefabObj.Length){
			// Creates the pool on first use, so no pool needs to exist in the scene beforehand.
			if(!PoolManager.Pools.ContainsKey(poolName)){
			    PoolManager.Pools.Create(poolName);
			}
			
			Transform tr;
			// With an anchor tag, the spawned object is parented under the first object carrying
			// that tag.
			if(string.IsNullOrEmpty(spawnAnchorTag))
				tr=PoolManager.Pools[poolName].Spawn(prefabObj[num]);
			else
				tr=PoolManager.Pools[poolName].Spawn(prefabObj[num],GameObject.FindGameObjectWithTag(spawnAnchorTag).transform);
			// Scale, active state and position are reset after spawning because a reused pooled
			// instance keeps whatever it had when it was despawned.
			tr.localScale=Vector3.one;
			tr.gameObject.SetActive(true);
			tr.position=transform.position;
		}
	}
	public void DespawnThisObj(){
		PoolManagerUtility.Despawn(poolName,transform);
	}
	public void playAnimOfObject(int num){
		// Only the upper bound is checked here; the index must not be negative.
		if(objAnim!=null&&num<objAnim.Length){
			objAnim[num].play();
		}
	}
	public void particlePlay(int num){
		if(particleObj!=null&&num<particleObj.Length){
			particleObj[num].Play();
		}
	}
	
	public void particleStop(int num){
		if(particleObj!=null&&num<particleObj.Length){
			particleObj[num].Stop();
			// Clear removes particles already emitted, so the effect vanishes at once instead of
			// dying out.
			particleObj[num].Clear();
		}
	}
	
	public void mesageToObject(string msg){
		DCObject dcobj=(DCObject)gameObject.GetComponent("DCObject");
		if(dcobj!=null){
			dcobj.Message(msg);
		}
	}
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
