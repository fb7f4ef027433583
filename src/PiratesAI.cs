/*
 * Moves this object straight ahead toward target while more than 30 units away, turning its
 * forward toward the target at up to 10 radians per second.
 */
using UnityEngine;

public class PiratesAI : MonoBehaviour {
	
	public Transform target;
	public Transform myTransform;
	
	private float moveSpeed = 8.0f;
	private float rotationSpeed = 10.0f;
	
	void Awake()
	{
		myTransform = transform;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
			// Runs only while a Player-tagged object exists, and target must be assigned.
			if(GameObject.FindGameObjectWithTag("Player"))
			{
				float distance = Vector3.Distance(myTransform.position, target.position);
				if(distance > 30)
				{
					myTransform.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
				}
				Vector3 targetDirection = (target.position - myTransform.position).normalized;
				
	    		myTransform.forward = Vector3.RotateTowards(myTransform.forward, targetDirection, rotationSpeed*Time.deltaTime, 0.0f);
			}
	}
}
