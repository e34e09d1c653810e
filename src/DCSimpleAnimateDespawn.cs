using UnityEngine;

//if destroyTime is 0, despawn right after end of animation
public class DCSimpleAnimateDespawn : DCAnimateDespawn {
	
	public float destroyTime;
	
	float endTime;
	
	bool isQuit;
	
	/// <summary>
	/// destroyTime 0 sets isQuit at once, so Update never quits; the animation end handles it.
	/// </summary>
	public void OnEnable () {
		if(destroyTime != 0)
		{
			endTime = Time.time + destroyTime;
			isQuit = false;
		}
		else
		{
			isQuit = true;
		}
	}
	
	void Update () {
		if(Time.time > endTime && !isQuit)
		{
			isQuit = true;
			Quit ();
		}
	}
}
