/*
 * Turns rotAnchor to face along the object's recent motion. A ring buffer keeps the last
 * frameCount positions, and each frame the anchor looks ahead of the current position by its
 * offset from the oldest one.
 */
using UnityEngine;

public class DCRotateToForward : MonoBehaviour {
	
	public Transform rotAnchor;
	public Vector3 upward;
	
	public int frameCount = 5;
	
	private Transform myTransform;
	
	private Vector3[] oldPos;
	private int readPoint = 0;
	
	public void Awake () {
		myTransform = transform;
		
		oldPos = new Vector3[frameCount];
		for(int i = 0; i < frameCount; i++)
			oldPos[i] = transform.position;
	}
	
	void OnEnable () {
		readPoint = 0;
		for(int i = 0; i < frameCount; i++)
			oldPos[i] = transform.position;
	}
	
	Vector3 GetOldPos (int count) {
		if(count < 0) count = 0;
		
		return oldPos[count % frameCount];
	}
	
	void SetOldPos (int count, Vector3 pos) {
		if(count < 0) count = 0;
		
		oldPos[count % frameCount] = pos;
	}
	
	void Update () {
		if(myTransform == null) return;
		
		// readPoint - frameCount + 1 is the oldest slot, so frameCount 5 and readPoint 7 reads
		// slot 3. In the first frames the index is negative and reads slot 0.
		Vector3 beforePos = GetOldPos(readPoint - frameCount + 1);
		
		// position*2 - old equals position + (position - old), a point ahead along the motion.
		rotAnchor.LookAt(myTransform.position * 2 - beforePos, upward);
		SetOldPos(readPoint, myTransform.position);
		readPoint++;
	}
}
