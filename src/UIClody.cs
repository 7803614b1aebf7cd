/*
 * Runs a two-texture cloud transition with TweenPosition. Open slides both textures from a shared
 * point out to opposite corners, then destroys the object when the second tween finishes. Close
 * slides them back to that point, and when the first one arrives it starts loading the "UILoading"
 * scene asynchronously. Index 0 and 1 follow the child order returned by GetComponentsInChildren,
 * so each needs a TweenPosition.
 */
using UnityEngine;
using System.Collections;
using SonicBloom.Koreo;

/// <summary>
/// 是于处理载入与载出的colty场景
/// </summary>
public class UIClody : MonoBehaviour {

	/// <summary>
	/// Colty贴图
	/// </summary>
	private UITexture[] clodys = new UITexture[2];

	// Use this for initialization
	void Start () {

		clodys = GetComponentsInChildren<UITexture>();
	}
	
	/// <summary>
	/// 载入场景函数
	/// </summary>
	public void Open(){
		//初始化
		clodys = GetComponentsInChildren<UITexture>();

		clodys[0].gameObject.GetComponent<TweenPosition>().from = new Vector3(-43,58,0);
		clodys[0].gameObject.GetComponent<TweenPosition>().to = new Vector3(577,-434,0);
		clodys[1].gameObject.GetComponent<TweenPosition>().from = new Vector3(-43,58,0);
		clodys[1].gameObject.GetComponent<TweenPosition>().to = new Vector3(-586,533,0);
		clodys[0].gameObject.GetComponent<TweenPosition>().PlayForward();
		clodys[1].gameObject.GetComponent<TweenPosition>().PlayForward();

		//绑定回调
		clodys[1].gameObject.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"DesIt"));
	}

	/// <summary>
	/// 销毁方法
	/// </summary>
	private void DesIt()
	{
		Destroy(gameObject);
	}
	
	/// <summary>
	/// 场景加载后的关闭方法
	/// </summary>
	public void Close(){
		clodys[0].gameObject.GetComponent<TweenPosition>().from = new Vector3(577,-434,0);
		clodys[0].gameObject.GetComponent<TweenPosition>().to = new Vector3(-43,58,0);
		clodys[1].gameObject.GetComponent<TweenPosition>().from = new Vector3(-586,533,0);
		clodys[1].gameObject.GetComponent<TweenPosition>().to = new Vector3(-43,58,0);
		// Close restarts the tweens by enabling them with the reversed endpoints set just above.
		clodys[1].gameObject.GetComponent<TweenPosition>().enabled = true;
		clodys[0].gameObject.GetComponent<TweenPosition>().enabled = true;
		clodys[0].gameObject.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"StartLoading"));
	}

	private void StartLoading(){
		// Clears the callback first, so a later finish of this tween cannot start a second load.
		clodys[0].gameObject.GetComponent<TweenPosition>().onFinished.Clear();
		StartCoroutine ("Loading");
	}
	
	/// <summary>
	///加载场景的方法
	/// </summary>
	protected IEnumerator Loading()
	{
		yield return Application.LoadLevelAsync("UILoading");
	}
}
