/*
 * Loading screen that, when isloadLevel is set, loads scene index 3 asynchronously, swaps the tip
 * every fChangeTime seconds by re-running OnEnable, and fades the dots in one by one, then out in
 * reverse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelLoading : MonoBehaviour {
	public List<UISprite> PointSpr = new List<UISprite>();
	public UILabel TipLab;
	private int pointIndex = 0;
	public string fontColor = "[ff7b5c]";
	public bool isloadLevel = true;
	public float fChangeTime = 3f;

	private float curTime;

	private AsyncOperation async;

	private bool isAdd = true;

	void Start () {
		if(isloadLevel)
		{
			StartCoroutine(loadScene());
		}
	}

	void OnEnable()
	{
		curTime = fChangeTime;

		if(TipLab) {
			TipLab.text = fontColor + TipsManager.GetInit().GetTip();
		}
	}

	IEnumerator loadScene()
	{
		// Waiting for the end of the frame lets the screen render before loading starts.
		yield return new WaitForEndOfFrame();
		async = Application.LoadLevelAsync(3);
		yield return async;
	}
	
	void Update () {
		curTime -= Time.deltaTime;
		if(curTime <= 0)
		{
			OnEnable();
		}

		if(isAdd)
		{
			// Alpha changes by 2 per second, so each dot takes about 0.5 s.
			PointSpr[pointIndex].alpha += Time.deltaTime * 2;
			if(PointSpr[pointIndex].alpha >= 1)
			{
				pointIndex ++;
				if(pointIndex >= PointSpr.Count) {
					pointIndex = PointSpr.Count - 1;
					isAdd = false;
				}
			}
		}
		else {
			PointSpr[pointIndex].alpha -= Time.deltaTime * 2;
			if(PointSpr[pointIndex].alpha <= 0)
			{
				pointIndex --;
				if(pointIndex < 0) {
					pointIndex = 0;
					isAdd = true;
				}
			}
		}
	}
}
