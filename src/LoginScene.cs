/*
 * Shows three logo objects in turn over 2.5 seconds while the UIGameEnter scene loads in the
 * background. It also widens the camera view on screens narrower than the reference aspect.
 */
using UnityEngine;
using System.Collections;

public class LoginScene : MonoBehaviour {

	AsyncOperation async;
	int displayProgress = 0;
	
	[SerializeField]
	private GameObject obj_fennerel;
	[SerializeField]
	private GameObject obj_my;
	[SerializeField]
	private GameObject obj_ip;
	// Use this for initialization
	void Start () {
		
		UmengAnalytics.Instance.inital();
		float ratio = ( float )Screen.width/( float )Screen.height;
		// A ratio below 1 means a narrower screen. For 720×1440, 0.5 / 0.5625 ≈ 0.889, so
		// orthographicSize grows by about 12.5% and the view keeps its width.
		ratio /= 0.5625f;
		if(ratio < 1 && ratio > 0)
		{
			Camera.main.orthographicSize = Camera.main.orthographicSize / ratio;
		}

		obj_my.SetActive(true);
		obj_fennerel.SetActive(false);
		obj_ip.SetActive(false);
		//预加载EnterGame,如果背景图很大的话，不能播放动画；必须先显示logo；
		StartCoroutine(EnterUIGameEnter());
	}
	IEnumerator EnterUIGameEnter()
	{
		async=Application.LoadLevelAsync("UIGameEnter");
		// The scene loads but is held back until the last logo shows, so the logo sequence can
		// play first.
		async.allowSceneActivation=false;
		yield return new WaitForSeconds(1f);
		obj_my.SetActive(false);
		obj_ip.SetActive(true);
		obj_fennerel.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		obj_my.SetActive(false);
		obj_ip.SetActive(false);
		obj_fennerel.SetActive(true);
		async.allowSceneActivation=true;

	}
}
