/*
 * Controls an enemy soldier that idles in a random animation until the player first fires
 * (BtnController.isAttack), then shows its muzzle spark, turns to face the player and drains
 * player health every frame. On level 4 or higher the enemy is static and only reacts while the
 * player is within 75 units. Otherwise it is kept snapped to the terrain surface each frame and
 * reacts at any distance.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class EnemyAI : MonoBehaviour {
	public GameObject Spark;                  // For enemy fire
	public Transform Myself;
	public Transform Player;
	public AudioClip FiringSound;

	private bool PlayerinRange ;   			
					// if player comes in firing range
	
	public int index;
	public string randomAnim;
	
	private bool isFiring;
	
	private bool EnemyStatic;
	
	private bool isGameover;
	// Use this for initialization
	void Start () {
		
		// The int overload excludes the upper bound, so index is 0 to 3 and each case is
		// reachable.
		index = Random.Range(0,4);
		switch(index)
		{
		case 0:
		default:
			randomAnim = "Combat_mode";
			break;
		case 1:
			randomAnim = "IDLE";
			break;
		case 2:
			randomAnim = "LookingAround_Squat";
			break;
			case 3:
			randomAnim = "Pointing_standing"; 
			break;
		}
		
		Myself.animation.Play(randomAnim);
		Spark.SetActive(false);
		// Arms a one-time trigger so this enemy sends EnemyFiring only once.
		isFiring = true;
		
		if(PlayerPrefs.GetInt("Level Number")>= 4)
		{
			EnemyStatic = true;
		}
	}

	// Update is called once per frame
	void Update () {
		
		if(Player)
		{
					
			float distance = Vector3.Distance(Myself.position, Player.transform.position);
			
			
			if(!EnemyStatic)
			{
				Vector3 temp = Myself.position;
				// SampleHeight is relative to the terrain object, so the terrain's own y is added
				// to get a world-space height.
				temp.y = Terrain.activeTerrain.SampleHeight(Myself.position)+Terrain.activeTerrain.transform.position.y;
				transform.position = temp;
			}
			if(!EnemyStatic)
				RayCasting();
			else if(EnemyStatic)
			{
				if(distance < 75)
				{	
					RayCasting();
				}
				Debug.Log("Distance=="+distance);
			}
		}
		
	}
	
	void RayCasting()
	{
		float distance = Vector3.Distance(Myself.position, Player.transform.position);
		
		if(BtnController.isAttack)
				{
					
					Spark.SetActive(true);
					Myself.animation.Play("Fire_standing");
					PlayerinRange = true;
					if(isFiring)
					{
					GameObject.Find("EnemyFire").SendMessage("EnemyFiring",SendMessageOptions.DontRequireReceiver);
					isFiring = false;
					}
					
					Myself.rotation = Quaternion.Slerp(Myself.rotation, Quaternion.LookRotation(Player.position- Myself.position), 1*Time.deltaTime);
					// LookAt replaces the slerped rotation, so the enemy ends each frame facing
					// the player exactly.
					Myself.LookAt(Player);
					
					// Sent every frame, so damage depends on frame rate: at 60 fps each attacking
					// enemy sends 0.6 per second.
					GameObject.Find("Game Manager").SendMessage("CalculatePlayerHealth",0.01f);
					
				}
				else
				{
					Spark.SetActive(false);
					Myself.animation.Play(randomAnim);
					audio.Stop();
				}
				
				if(distance > 100)
				{
					if(isGameover)
						return;
					else
					Debug.Log("Game Over");
				}
	}
}
