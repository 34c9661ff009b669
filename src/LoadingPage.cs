/*
 * Runs a loading screen: on start it requests a blank-page ad when the config instance exists and
 * empties the progress bar, then waits two seconds before loading the scene named in
 * StaticVariables asynchronously, while Update mirrors that load's progress in the bar and
 * percentage text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingPage : MonoBehaviour {

	public Image _progressBar;
	public Text _LoadingText;
	private AsyncOperation _AsyncProcess;

	public GameObject car;
	public Image[] _FootArray;
	public Sprite _enabledSpr;
	public float loadingTime;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		if(GirlGameConfigs.mee)GirlGameConfigs.mee.showRotationAds(1,AdsPageType.BlankPage,false);

		GameObject iTweenGameObj = new GameObject();

		iTween.MoveTo(iTweenGameObj,iTween.Hash("x",10,"time",1.0f));

		if(_progressBar)
			_progressBar.fillAmount = 0;


		StartCoroutine(ChangeSceneWithDelay(2.0f));
	}
	
	IEnumerator ChangeSceneWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);

		_AsyncProcess = SceneManager.LoadSceneAsync(StaticVariables.sv_sLoadScene);
		_AsyncProcess.allowSceneActivation = true;
	}

	// Update is called once per frame
	void Update () {
		// The operation stays null during the two-second delay, so the bar is untouched until
		// loading begins.
		if (_AsyncProcess != null && _progressBar.fillAmount <= 1f)
		{
			// Unity reports async progress up to 0.9 before activation, so 0.45 gives a fill of
			// 0.5 and "50 %".
			_progressBar.fillAmount = _AsyncProcess.progress / 0.9f;

			_LoadingText.text = "Loading... " + Mathf.FloorToInt(_AsyncProcess.progress / 0.9f * 100).ToString() + " %";
		}

	}
}
