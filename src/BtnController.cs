/*
 * Drives the game's UI buttons across the MainMenu, LevelSelection and GamePlay scenes, branching
 * on the loaded scene name. Settings and progress live in PlayerPrefs ("Music", "Sound", "Level
 * Number", "Level Complete") so every scene's instances read the same values. Pause, game-over and
 * level-complete overlays are opened and closed by sending LoadMenu/UnLoadMenu with menu ids 2, 3
 * and 4 to "Menu Manager". The static isAttack flag is shared with EnemyAI: the first Firing call
 * sets it and enemies start shooting back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BtnController : MonoBehaviour {
	

	public Toggle btnMusic;
	GunHanddle gunHanddle;
	public Toggle btnSound;

	public AudioClip btnClick;
	
	public bool IsSwitch = true;
	
	public bool IsFire;
	
	public Text LevelWarning;
	
	private Button LevelButton;
	
	private int levelNumber; 
	
/// <summary>
/// Reset to false in Start on GamePlay; after the first shot it stays true for the rest of the
/// level.
/// </summary>
public static bool isAttack;
	void Awake()
	{
		// GetInt returns 0 for a missing key, so first launch seeds level 1 and marks levels below
		// 2 as unlocked.
		if(PlayerPrefs.GetInt("Level Number") == 0)
		{
			PlayerPrefs.SetInt("Level Number",1);
		}
		if(PlayerPrefs.GetInt("Level Complete") == 0)
		{
			PlayerPrefs.SetInt("Level Complete",2);
		}
		
		if(Application.loadedLevelName == "LevelSelection")
		{
			if(gameObject.GetComponent<Button>())
			{
				LevelButton = GetComponent<Button>();
				// The level button's GameObject name must be a plain integer such as "3",
				// otherwise int.Parse throws a FormatException.
				levelNumber = int.Parse(LevelButton.name);
			}
		}
		
	}
    // Use this for initialization
    void Start () {
		if(Application.loadedLevelName == "MainMenu")
		{
			// Values other than 0 or 1 leave the toggle in its scene default state, while for
			// Sound anything but 1 turns it off.
			if(PlayerPrefs.GetInt("Music") == 1)
			{
				btnMusic.isOn = true;
			}
			else if(PlayerPrefs.GetInt("Music") == 0)
			{
				btnMusic.isOn = false;
			}
			if(PlayerPrefs.GetInt("Sound") == 1)
			{
				btnSound.isOn = true;
			}
			else{
				btnSound.isOn = false;
			}
		}
		if(Application.loadedLevelName == "LevelSelection")
		{
			if(LevelButton)
			{
				// Strict less-than: with the default "Level Complete" of 2, button "1" is
				// clickable and button "2" is locked.
				if(levelNumber < PlayerPrefs.GetInt("Level Complete"))
				{
					LevelButton.interactable = true;
				}
				else{
					LevelButton.interactable = false;
				}
			}
		}
		
		if(Application.loadedLevelName == "GamePlay")
		{
			gunHanddle = GameObject.Find("Player").GetComponent<GunHanddle>();
			isAttack = false;
		}
    }
    // Update is called once per frame
    void Update () {
		
		if(Application.loadedLevelName == "MainMenu")
		{
			// GetKey is true on every frame the key is held, not just the frame it is pressed.
			if(Input.GetKey(KeyCode.Escape))
			{
				Application.Quit();
			}
		}
		else if(Application.loadedLevelName == "LevelSelection")
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				
				Application.LoadLevel("MainMenu");
			}
		}
		
    }
	
	
	/// <summary>
	/// Branches are checked in order and the first overlay found in the scene decides how
	/// ButtonName is read, so the same name ("Retry", "Menu") acts differently per overlay.
	/// </summary>
	public void ButtonControls(string ButtonName)
	{
		if(GameObject.Find("PauseMenu"))
		{
			if(ButtonName == "Resume")
			{
				Click();
				
				GameObject.Find("HoodControl").SendMessage("Show",SendMessageOptions.DontRequireReceiver);
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 2);

				// Time.timeScale is global and survives scene loads, so each exit path restores 1
				// before loading or the next scene would start frozen.
				Time.timeScale = 1.0f;   // Resume
			}
			else if(ButtonName == "Retry")
			{   
				
				Click();
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 2);
				
				Time.timeScale = 1.0f; 
				
				Application.LoadLevel(Application.loadedLevel);
			}
			else if(ButtonName == "Menu")
			{   
				Click();
				Time.timeScale = 1.0f; 
				Application.LoadLevel(0);
			    
			}
		}
		else if(GameObject.Find("GameOver"))
		{
			if(ButtonName == "Retry")
			{   
				Click();
				Time.timeScale = 1.0f;
				 
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu", 3);
				Application.LoadLevel(Application.loadedLevel);
			}  
			else if(ButtonName == "Menu")
			{   
				Click();
				Time.timeScale = 1.0f;
				
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu",3);
			    Application.LoadLevel(0);
			}
		}
		else if(GameObject.Find("LevelComplete"))
		{
			if(ButtonName == "Next")
			{
				Click();
				Time.timeScale = 1.0f;
				
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu",4);
				
				// Advances the stored level before the loading scene runs, so that scene sees the
				// new number.
				PlayerPrefs.SetInt("Level Number",PlayerPrefs.GetInt("Level Number")+1);
				
				Application.LoadLevel("LoadingScene 4");
				
			}
			else if(ButtonName == "Retry")
			{
				Click();
				
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu",4);
				
				Time.timeScale = 1.0f;

				Application.LoadLevel(Application.loadedLevel);
				
			}
			else if(ButtonName == "Menu")
			{
				Click();
				
				GameObject.Find("Menu Manager").SendMessage("UnLoadMenu",4);
				
				Time.timeScale = 1.0f;
				
				Application.LoadLevel(0);
			}
		}
		else if(GameObject.Find("MainMenu"))
		{
			if(ButtonName == "Play")
			{
				Click();
				
				Application.LoadLevel("LevelSelection");
			}
			else if(ButtonName == "Rate")
			{
				Click();
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.velbeno.army.navy.warship.battle");
			}
			else if(ButtonName == "More")
			{
				Click();
				
				Application.OpenURL("https://play.google.com/store/apps/developer?id=VelbeNo");
			}
		}
		else if(ButtonName == "Pause")
		{  
			GameObject.Find("HoodControl").SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
			
			Click();
			
			if(GameObject.Find("PauseMenu") || GameObject.Find("GameOver") || GameObject.Find("LevelComplete"))
		    {
			
				return;
		    }
			
			GameObject.Find("Menu Manager").SendMessage("LoadMenu", 2);
			// Zero timeScale freezes time-scaled movement until a Resume, Retry or Menu branch
			// sets it back to 1.
			Time.timeScale = 0.0f;  
		}
		
	}
	
	public void ToggleMusic()
	{
	    if(btnMusic.isOn)
		{
			Click();
			
			PlayerPrefs.SetInt("Music",1);
			// SendMessage without DontRequireReceiver logs an error if "MainMenu Music" has no
			// MusicOn/MusicOff handler.
			GameObject.Find("MainMenu Music").SendMessage("MusicOn");
		}
		else
		{
			Click();
			
			PlayerPrefs.SetInt("Music",0);
			GameObject.Find("MainMenu Music").SendMessage("MusicOff");
		}

	}
	public void ToggleSound()
	{
	    if(btnSound.isOn)
		{
			Click();
			
			PlayerPrefs.SetInt("Sound",1);
			
		}
		else
		{
			
			PlayerPrefs.SetInt("Sound",0);
		}

	}
	public void Click()
	{
		// Plays through the component's AudioSource only when "Sound" is 1, so an AudioSource must
		// be attached.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			audio.PlayOneShot(btnClick);
		}
		else if(PlayerPrefs.GetInt("Sound") == 0)
		{
			
		}
	}
	
	
	public void OnPointerDown (BaseEventData eventData)
	{
		
	}
	 
	public void OnPointerUp (BaseEventData eventData)
	{
		IsFire = false;
	}
	
	public void LevelSetting(int Level)
	{
		Click();
		
		PlayerPrefs.SetInt("Level Number", Level);
		
		Application.LoadLevel("LoadingScene 4");
	}
	public void Firing()
	{
		// Shoots every call; only the first call in a level flips isAttack, which wakes all
		// EnemyAI instances.
		gunHanddle.Shoot();
		if(isAttack)
			return;
		else
			isAttack = true;
	}
	
	public void Zooming()
	{
		gunHanddle.Zoom();
	}
}
