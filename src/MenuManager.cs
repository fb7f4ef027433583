using UnityEngine;

public class MenuManager : MonoBehaviour {
	// Indexed as the messages send them: 2 PauseMenu, 3 GameOver, 4 LevelComplete.
	public GameObject[] Menus;
	
	void LoadMenu (int index) {
		Menus[index].SetActive(true);
	}
	
	void UnLoadMenu (int index) {
		Menus[index].SetActive(false);
	}
}
