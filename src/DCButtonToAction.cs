/*
 * On Awake, registers ButtonAct with a Button on the same object; subclasses override ButtonAct.
 */
using UnityEngine;
using UnityEngine.UI;
public class DCButtonToAction : MonoBehaviour
{
	Button btn;
	void Awake(){
		btn=GetComponent<Button>();
		if(btn!=null){
			btn.onClick.AddListener(()=>ButtonAct());
		}
	}
	public virtual void ButtonAct(){
		
	}
}
