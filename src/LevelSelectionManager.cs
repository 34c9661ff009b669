using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour {
	public static LevelSelectionManager staticscript;
	public int levelCount;		//Level buttons on this screen.

	void Awake () {
		staticscript = this;
		// First run: one character a level, only level 1 open, stored before any level button reads it in Start.
		if (!PlayerPrefs.HasKey (StaticVariables.sv_LevelSelectionArray))
			PlayerPrefs.SetString (StaticVariables.sv_LevelSelectionArray, "1".PadRight (levelCount, '0'));
	}

	public void ThemeLoad () {
		StaticVariables.sv_sLoadScene = "GamePlay";
		SceneManager.LoadScene ("Loading");
	}
}
