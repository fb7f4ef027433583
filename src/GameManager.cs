using UnityEngine;

public class GameManager : MonoBehaviour {
	public float PlayerHealth = 100.0f;
	
	private bool isOver;
	
	void Update () {
		if(!isOver && !GameObject.FindGameObjectWithTag("Enemy"))
		{
			// Levels below "Level Complete" are playable, so the next one opens.
			int next = PlayerPrefs.GetInt("Level Number") + 2;
			if(PlayerPrefs.GetInt("Level Complete") < next)
			{
				PlayerPrefs.SetInt("Level Complete", next);
			}
			EndLevel(4);
		}
	}
	
	// Nothing is lost while time stands still.
	void CalculatePlayerHealth (float damage) {
		if(isOver || Time.timeScale == 0)
			return;
		PlayerHealth -= damage;
		if(PlayerHealth <= 0)
		{
			PlayerHealth = 0;
			EndLevel(3);
		}
	}
	
	void EndLevel (int menu) {
		isOver = true;
		GameObject.Find("Menu Manager").SendMessage("LoadMenu", menu);
		Time.timeScale = 0.0f;
	}
}
