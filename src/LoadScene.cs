/*
 * Starts an asynchronous scene load and shows the loading canvas while it runs; Quit exits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {

	public Canvas loading;

	public void SceneLoad(string scene){
		AsyncOperation async = SceneManager.LoadSceneAsync(scene);
		if(!async.isDone){
			loading.gameObject.SetActive(true);
		}
	}
	public void Quit (){
		Application.Quit ();
	}

}
