/*
 * Drives an NGUI slider and label from LoadAssetsBundle progress and shows a stage caption by
 * progress band. The object deactivates itself when loading ends or bundle loading is off.
 */
using UnityEngine;

public class LoadingAssets : MonoBehaviour 
{
	private UISlider _uiSlider = null;
	private UILabel _label=null;
	void Start()
	{
		_uiSlider = gameObject.GetComponentInChildren<UISlider>();
		_label=GetComponentInChildren<UILabel>();
		_uiSlider.value = 0;
	}
	void Update()
	{
		//判断组件是否成功加载
		if(_uiSlider != null)
		{
			//获取LoadAssetsBundle实例，如果没有勾选Is Load Assets 则直接隐藏
			if(LoadAssetsBundle.instance.GetLoadAssetsFlag())
			{
				_uiSlider.value = LoadAssetsBundle.instance.LoadPro();
				if(_label!=null)
				{
					if(!LoadAssetsBundle.instance.LoadAssetsOver)
					{
						// Bands are tested from lowest up, so 0.25 shows the monster caption. At 1
						// or above, the caption stays as it was.
						if(_uiSlider.value<0.1f)
							_label.text=" 正在装配人物";
						else if(_uiSlider.value<0.3f)
							_label.text=" 正在装配怪物";
						else if(_uiSlider.value<0.5f)
							_label.text=" 正在装配障碍";
						else if(_uiSlider.value<0.8f)
							_label.text=" 正在装配道路";
						else if(_uiSlider.value<1f)
							_label.text=" 正在生成地图";
					}else
						gameObject.SetActive(false);
				}
			}else
					gameObject.SetActive(false);

		}
	}
}
