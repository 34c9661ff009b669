/*
 * Each level button takes its level number from its object name, checks that level's character in
 * a stored string of flags, and either enables its collider or greys out its child button. A click
 * shrinks the child, waits half a second, then loads the level if the stored highest level has
 * reached it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedLevel : MonoBehaviour {
	int CurrentLevel;
	bool isClicked;
	Transform selectBtn;
	string Temporary;
	 public GameObject VideoButton;
	RaycastHit hit;

	void OnMouseDown(){
		iTween.ScaleTo(transform.GetChild(0).gameObject, iTween.Hash("x", 0.25f, "y", 0.25f)); 
		Invoke ("Check",0.5f);
	}

	void Check(){
		isClicked = true;
		if(PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) >= CurrentLevel && isClicked)
		{
		StaticVariables.sv_iInitialLevel = CurrentLevel;
		LevelSelectionManager.staticscript.ThemeLoad();
		}
	}

	public void ValidationOfUnlock()
	{
		string[] splitCharacter = gameObject.name.Split ('_');
		// The number after the first underscore, so a name like "Level_3" gives 3, which reads
		// flag index 2.
		CurrentLevel = int.Parse (splitCharacter [1]);
		iTween.ScaleFrom (gameObject,iTween.Hash("x",0,"y",0,"time",0.5f,"delay",0.2f,"easetype",iTween.EaseType.easeOutBack));
		Temporary = PlayerPrefs.GetString (StaticVariables.sv_LevelSelectionArray);
		if (Temporary [CurrentLevel-1] == '1') {
			VideoButton.SetActive (false);
			gameObject.GetComponent<BoxCollider>().enabled = true;		
				// Lifts the stored highest level up to this level when it is unlocked.
				if(CurrentLevel>=PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels))
					PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels,CurrentLevel);
				
		} else {
			gameObject.GetComponent<BoxCollider>().enabled = false;
			selectBtn.gameObject.GetComponent<SpriteRenderer>().color = new Color(0,0,0,0);
			selectBtn.transform.GetChild (0).GetComponent<TextMesh>().color = new Color(0.5f,0.5f,0.5f,1);
		}
	}

	void OnMouseExit(){
	}

	void Awake () {
		// Set in Awake so the child exists before Start's check recolours it.
		selectBtn = gameObject.transform.GetChild(0);
	}

	void Start () {
		ValidationOfUnlock();

	}

	public void UnLockThisLevel(){
		if(CurrentLevel>PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels))
			PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels,CurrentLevel);
		// Swaps this level's one character for '1', keeping the string's length.
		PlayerPrefs.SetString (StaticVariables.sv_LevelSelectionArray, PlayerPrefs.GetString (StaticVariables.sv_LevelSelectionArray).Remove (CurrentLevel-1, 1).Insert (CurrentLevel-1, "1"));
		ValidationOfUnlock();
	}

	public int CurrentLevelIs(){
		return CurrentLevel;
	}
}
