using UnityEngine;

public class OtoDisplayFPS : OtoBehavior {

	// 計測間隔(単位は秒)
	public float addTime = 1;
	
	// 計測中に数えたフレーム数
	int frameCount = 0;

	// デバッグ表示用のラベル
	public UILabel fpsLabel;
	
	// 次に計測する時間
	float nextTime;
	
	// Use this for initialization
	protected override void Start ()
	{
		base.Start();

		// 現在の時間を取得し、そこにプラスする時間を加算する
		nextTime = Time.realtimeSinceStartup + addTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		frameCount++;

		// 現在の時間が次に計測する時間以上であればラベルの更新を行なう
		if( Time.realtimeSinceStartup >= nextTime ){
			
			// ラベルの表示を変更する(定期的にラベルへ表示させる回数)
			if (fpsLabel != null)
            {
                // Shows frames counted per interval, which equals FPS only when addTime is 1.
                fpsLabel.text = frameCount.ToString();
            }
			
			// カウントを初期化する
			frameCount = 0;
			
			// 次にラベルの更新する時間を取得し、そこにプラスする時間を加算する
			nextTime = Time.realtimeSinceStartup + addTime;
		}
	}
}
