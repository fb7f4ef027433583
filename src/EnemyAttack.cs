using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	
	public bool IsAttack;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Nothing here resets IsAttack, so once set it stays true.
	/// </summary>
	void EnemiesAttack()
	{
		IsAttack = true;
	}
}
