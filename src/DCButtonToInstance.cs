/*
 * On click, asks PrefabProvider, or DCResourceProvider when loadResource is set, to instance a
 * prefab. It calls once with the prefab reference and once with the prefab name.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DCButtonToInstance:DCButtonToAction
{
	public GameObject prefabObj;
	public string prefabName;
	public string arg ;
	public string parentTag;
	public bool loadResource=false;
	
	public override void ButtonAct(){
		
		if(!loadResource){
			// Empty arg and parentTag are passed as null.
			PrefabProvider.Instance.InstancePrefab(prefabObj,!string.IsNullOrEmpty(arg)?arg:null,!string.IsNullOrEmpty(parentTag)?parentTag:null);
			PrefabProvider.Instance.InstancePrefab(prefabName,!string.IsNullOrEmpty(arg)?arg:null,!string.IsNullOrEmpty(parentTag)?parentTag:null);
		}else{
			DCResourceProvider.InstancePrefab(prefabObj,!string.IsNullOrEmpty(arg)?arg:null,!string.IsNullOrEmpty(parentTag)?parentTag:null);
			DCResourceProvider.InstancePrefab(prefabName,!string.IsNullOrEmpty(arg)?arg:null,!string.IsNullOrEmpty(parentTag)?parentTag:null);
		}
	}
}
