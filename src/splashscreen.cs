/*
 * Plays a splash movie, then after one second loads a scene. On the first launch it sets the
 * "Shown" preference, sets Global.Level to 1 and loads SchoolSceneDay behind a loading bar. Later
 * launches go to MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class splashscreen : MonoBehaviour {
	public string sceneName;
	public Image loadingFillBar;
	public GameObject Loading;
	
	public float time = 1;

	private void Start() 
	{
		Handheld.PlayFullScreenMovie ("DSSSPLASH.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		StartCoroutine(SplashRoutine(1f));
	}

    IEnumerator SplashRoutine(float wait)
    {
        yield return new WaitForSeconds(wait);

        LoadLevel();
    }

	private void LoadLevel()
	{
		StopAllCoroutines();
		if(PlayerPrefs.HasKey("Shown"))
		{
			StartCoroutine(LoadLevel("MainMenu"));
		}
		else 
		{
			PlayerPrefs.SetString("Shown", "Set");
			Global.Level = 1;
			Loading.SetActive(true);
			StartCoroutine(LoadLevel("SchoolSceneDay"));
		}
	}
	
	
	private IEnumerator LoadLevel(string levelName) 
	{
		AsyncOperation async = Application.LoadLevelAsync(levelName);
		while (!async.isDone)
		{	
			// The bar fill follows the load's progress fraction directly.
			loadingFillBar.fillAmount = async.progress;
			yield return null;
		}
	}
}
