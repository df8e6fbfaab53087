/*
 * Loader for returning from battle; its resource step only waits one frame before the base
 * cleanup.
 */
using UnityEngine;
using System.Collections;
public class BattleBackLoading : BasicLoading {

	private bool needReloadUISave=false;

	public override IEnumerator LoadResource()
	{

		yield return 1;
	}


	public override void FinishLoading()
	{

		base.FinishLoading ();
	}
}
