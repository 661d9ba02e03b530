/*
 * Public methods for UI button clicks, each replacing the current scene with one named demo scene;
 * those scenes must be in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneOnClick : MonoBehaviour {
	public void LoadSceneDemo1(){
		SceneManager.LoadScene ("SparklesDemo1"); 
	}

	public void LoadSceneDemo2(){
		SceneManager.LoadScene ("SparklesDemo2"); 
	}

	public void LoadSceneDemo3(){
		SceneManager.LoadScene ("SparklesDemo3"); 
	}

	public void LoadSceneDemo4(){
		SceneManager.LoadScene ("SparklesDemo4"); 
	}
}
