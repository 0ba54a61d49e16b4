/*
 * Keeps the UIRoot's manualHeight fitted to the device screen. Update compares the screen size
 * with the size seen last frame. On any change it picks a content scale, computed from the width
 * and height ranges when BestScalingForMobile is set, and divides the screen height by it. It caps
 * that height at ContentHeightMax and widens every camera in _cameraList by the overflow ratio.
 * Awake must run first, since it fetches the UIRoot and records each camera's starting size and
 * field of view.
 */
using System.Xml.Serialization;
using UnityEngine;

[RequireComponent(typeof(UIRoot))]
public class OtoScreenScaler : MonoBehaviour
{

	/// <summary>
	/// When true, Update overwrites ContentScale with BestScaleForMobile on every screen size
	/// change; when false, the ContentScale set by hand is used.
	/// </summary>
	public bool BestScalingForMobile	= true;
	
	public	float	ContentScale		= 1f;
	public	float	ContentScaleMin		= 0.5f;
	
	public	int		ContentWidthMin 	= 640;
	public	int		ContentWidthMax 	= 768;
	
	public	int		ContentHeightMin	= 960;
	public	int		ContentHeightMax	= 1136;
	
	//16:9
	public const float ASPECT_RATIO_X9_Y16	= 0.5625f;
	//3:2
	public const float ASPECT_RATIO_X2_Y3	= 0.66666666666667f;
	//4:3
	public const float ASPECT_RATIO_X3_Y4	= 0.75f;
	
	//-1の場合は不正値
	protected const int _INVALID = -1;
	
	protected UIRoot _uiRoot = null;
	
	//前フレームのスクリーン情報。
	protected int	_prevScreenHeight	= _INVALID;
	/// <summary>
	/// Starting both at -1 makes the first Update see a change and run the scaling.
	/// </summary>
	protected int	_prevScreenWidth	= _INVALID;
	
	//手動で設定されているカメラ達。
	public Camera[]	_cameraList;
	
	//カメラのサイズを一時的に保持するもの。
	private float[] _cameraSizes;
	/// <summary>
	/// The zoom always multiplies these recorded starting values, so repeated resizes do not
	/// compound.
	/// </summary>
	private float[] _cameraViews;
	
	public void Awake()
	{
		_uiRoot			= GetComponent<UIRoot>();
		
		_prevScreenHeight	= _INVALID;
		_prevScreenWidth	= _INVALID;
		
		//カメラの初期値情報を取得します。
		_cameraSizes	= new float[this._cameraList.Length];
		_cameraViews	= new float[this._cameraList.Length];
		for(int i = 0; i < this._cameraList.Length; i++) {
			_cameraSizes[i]	= this._cameraList[i].orthographicSize;
			_cameraViews[i]	= this._cameraList[i].fieldOfView;
		}
	}
	
	//最もキリの良いスケールを計算します。
	public float BestScaleForMobile()
	{
		// Example for a 1080x1920 screen: width gives 1080/640 = 1.6875 with fraction 0.6875, so
		// 1.5; height gives 1920/960 = 2.0 with fraction 0, so 2; the smaller, 1.5, is returned.
		float	byWidth		= this.BestScaleForAxis(Screen.width,	this.ContentWidthMin,	this.ContentWidthMax);
		float	byHeight	= this.BestScaleForAxis(Screen.height,	this.ContentHeightMin,	this.ContentHeightMax);
		
		//アスペクト比的に狭い側を基準に採用します。
		return(Mathf.Min(byWidth, byHeight));
	}
	
	//指定の軸で最もキリの良いスケールを計算します。
	public float BestScaleForAxis(int screenExtent, int contentExtentLower, int contentExtentUpper)
	{
		//初期値。
		float bestScale	= 1f;
		
		//端末の解像度を、デザインの解像度で割る。
		//上限、下限に収まって無ければ採用できない。
		float scaleLower	= (float)screenExtent / (float)contentExtentLower;
		float scaleUpper	= (float)screenExtent / (float)contentExtentUpper;
		
		//小数点の値を計算しておく。
		float scaleLowerMod	= scaleLower - Mathf.Floor(scaleLower);
		// The lower-bound scale is snapped down to a whole or half step, so 1.3 becomes 1 and 1.7
		// becomes 1.5; below 1 the raw value is kept, and at or below ContentScaleMin the minimum
		// is used.
		float scaleUpperMod	= scaleUpper - Mathf.Floor(scaleUpper);
		
		//下限と比較して、狭いなら。
		if(scaleLower <= this.ContentScaleMin) {
			//下限スケールを採用する。
			
		
			bestScale	= this.ContentScaleMin;
		}
		else if(scaleLower < 1f) {
			//下限設定でもあふれるなら。
			
			
			
			bestScale	= scaleLower;
		}
		//小数点による採用の仕方。
		//下限に対して手前の値で収まるなら。
		else if(scaleLowerMod < 0.5f) {
			//小数点表記なので、Floorを採用する。
			
			bestScale	= Mathf.Floor(scaleLower);
		}
		//下限に対して半端に収まるなら。
		else if(scaleLowerMod >= 0.5f) {
			//Floor + 0.5f を採用する。
			
			bestScale	= Mathf.Floor(scaleLower) + 0.5f;
		}
		//上限に対して手前の値で収まるなら。
		else if(scaleUpperMod < 0.5f) {
			//小数点表記なので、Floorを採用する。
			
			bestScale	= Mathf.Floor(scaleUpper);
		}
		//上限に対して半端に収まるなら。
		else if(scaleUpperMod >= 0.5f) {
			//Floor + 0.5f を採用する。
			
			bestScale	= Mathf.Floor(scaleUpper) + 0.5f;
		}
		
		
		// A zero scale would make Update divide by zero, so it falls back to 1.
		if(Mathf.Approximately(bestScale, 0f)) {
			bestScale	= 1f;
		}
		
		return(bestScale);
	}
	
	public void SetViewPort()
	{
		Camera camera	= Camera.main;
		if(camera) {
			this.SetViewPort(camera);
			return;
		}
	}
	
	public void SetViewPort(Camera camera)
	{
		//未実装。
		//実装しないでも、そこそこ低解像度で済ませられる気がする。
		
		return;
	}
	
	public void Update()
	{
		if(this._prevScreenHeight != Screen.height || this._prevScreenWidth != Screen.width) {
			this._prevScreenHeight	= Screen.height;
			this._prevScreenWidth	= Screen.width;
			
			
			if(this.BestScalingForMobile) {
				//最適なスケールを計算する。
				this.ContentScale	= this.BestScaleForMobile();
			}
			
			// Guards against a hand-set ContentScale of 0 before it is used as a divisor below.
			if(Mathf.Approximately(this.ContentScale, 0f)) {
				this.ContentScale	= 1f;
			}
			
			//端末の解像度をスケールで割って、最適解像度を決めます。
			//浮動だとオートで補正入りそうなので、一度Intにして解像度とします。
			int bestHeight	= (int)((float)Screen.height / this.ContentScale);
			
			//解像度の上限を阻止。
			if(bestHeight > this.ContentHeightMax) {
				//カメラをズームさせて、流出した表示範囲を補う。
				float zoom	= (float)bestHeight / (float)this.ContentHeightMax;
				
				//カメラのサイズを広げる事で、流出しないようにします。
				for(int i = 0; i < this._cameraList.Length; i++) {
					// Continuing the 1080x1920 example at scale 1.5: height 1280 exceeds 1136, so
					// zoom is about 1.127. Field of view and orthographic size both grow by it,
					// covering either projection, while manualHeight is capped at 1136.
					this._cameraList[i].fieldOfView		= this._cameraViews[i] * zoom;
					this._cameraList[i].orthographicSize	= this._cameraSizes[i] * zoom;
				}
				
				bestHeight	= this.ContentHeightMax;
			}
			
			this._uiRoot.manualHeight = bestHeight;
		}
	}
}
