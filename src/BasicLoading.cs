/*
 * Base loading coroutine. It shows the loading UI, waits for mLoadingState to reach
 * LoadingState_Loading_Start, swaps to the Loading or Empty scene, frees unused assets and
 * collects garbage. It then runs the subclass LoadResource, hides the UI, calls FinishLoading and
 * destroys itself and any kept loading bar.
 */
using UnityEngine;
using System.Collections;

public class BasicLoading :  MonoBehaviour
{
    public LoadingState mLoadingState;
	//flag to load loading bar
	public bool mHasLoadingBar = false;

	public int mLoadingMax = 1;
	

	public virtual void Update()
	{

	}
	public virtual void UpdateLoading()
	{

	}

	public virtual void FinishLoading()
	{
		Resources.UnloadUnusedAssets ();

	}

	public virtual IEnumerator StartLoading()
	{
		//prepare UI
		UIManager.GetSingleton ().ShowLoading (true);

		// Polls once per frame, so the coroutine stalls here until something else sets this state.
		while ( mLoadingState != LoadingState.LoadingState_Loading_Start )
		{
			yield return 1;
		}


		GameObject loadingObj = null;
		//load empty
		if (mHasLoadingBar) {
			Application.LoadLevel ("Loading");

			yield return 1;

			//fetch a pointer to the loading bar
			loadingObj = GameObject.Find ("LoadingRoot");
			DontDestroyOnLoad (loadingObj);

		} else {
			
			Application.LoadLevel ("Empty");
			yield return 1;
		}
		

		Resources.UnloadUnusedAssets();

		yield return 1;


		System.GC.Collect();

		yield return 1;
		//load resource
		yield return StartCoroutine(LoadResource());

		UIManager.GetSingleton().ShowLoading(false);

		FinishLoading ();

		yield return 1;

		// Destroy takes effect at the end of the frame, so the loading bar cleanup below still
		// runs.
		Destroy (gameObject);

		if (loadingObj != null) {
			Destroy (loadingObj);
			loadingObj = null;

		}

	}


	public virtual IEnumerator LoadResource()
	{
		yield return 0;
	}

	public virtual void DestroyLoading()
	{
		Destroy (gameObject);
	}

}
