using UnityEngine;
using System;
using System.Collections.Generic;

public class PinsMarkDataView : BaseDataView
{
	/// <summary>
	/// ピンボタンコンポーネント
	/// </summary>
	public ButtonComponent buttonComponent;
	
	/// <summary>
	/// ピンの画像が入っているImageコンポーネント
	/// </summary>
	public GameImageView pinsImage;

	/// <summary>
	/// ピンシャドウの画像が入っているImageコンポーネント
	/// </summary>
	public GameImageView pinsMaskShadowImage;

	/// <summary>
	/// ピンコリぜっこんポーネント（UIButtonコンポーネントを付けると、何故かUIButtonColorのSetStateが呼ばれ、ボタンの色変わるので、取得しない機能はコリダーのみ自分で用意）
	/// </summary>
	public BoxCollider pinsCollider;

	/// <summary>
	/// ピンのステータス
	/// </summary>
	public UISprite spStatusIcon;

	/// <summary>
	/// 新着
	/// </summary>
	public UISprite spNewIcon;

	/// <summary>
	/// ピンの枠
	/// </summary>
	public UISprite spPinsWaku;

	/// <summary>
	/// ピンの枠を選んだタイミングで表示するスプライト
	/// </summary>
	public UISprite spSelectEffect;

	/// <summary>
	/// ピンない用のラベル
	/// </summary>
	public UILabel lblNoPins;

	/// <summary>
	/// ピンのデータ
	/// </summary>
	public MstPinsData pinsData { get; private set; }

	/// <summary>
	/// 入手したピンなのか
	/// </summary>
	public bool isGet { get; private set; }

	/// <summary>
	/// 処理終了高等
	/// </summary>
	private Action endCallback;
	
	/// <summary>
	/// ピンの情報を初期化
	/// </summary>
	public void InitPinsInfo(MstPinsData data, List<int> getPinsList)
	{
		// pinsData is set only here; cells built through InitNoPins keep it null.
		pinsData = data;
		pinsImage.LoadItemImage(pinsData.pinsId);
		pinsMaskShadowImage.LoadItemImage(pinsData.pinsId);
		
		// ピンステータスアイコン表示非表示
		UtilComponent.SetActive(spStatusIcon.gameObject, Cache.user.param.pinsId == pinsData.pinsId);

		// ピンの枠アイコン
		if(Cache.user.param.pinsId == pinsData.pinsId)
		{
			UtilComponent.SetSprite(spPinsWaku, string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, 3));
		}else{
			UtilComponent.SetSprite(spPinsWaku, string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, 1));
		}

		// 取得判定
		isGet = data.IsGet(getPinsList);
		// シャドウ表示非表示
		UtilComponent.SetActive(pinsMaskShadowImage.gameObject, !isGet);
		// No Humanラベル非表示
		UtilComponent.SetActive(lblNoPins, false);
	}
	
	/// <summary>
	/// ピンなしの表示
	/// </summary>
	public void InitNoPins()
	{
		// ピンの枠アイコン
		
		UtilComponent.SetSprite(spPinsWaku, string.Format(APP_DEFINE.PINS.PINS_BACK_EFFECT_NAME, 0));

		// No Humanラベル表示
		UtilComponent.SetActive(lblNoPins, true);
		// コリジョンを切る
		UtilComponent.SetBoxCollider(pinsCollider, false);
	}
	
	/// <summary>
	/// Call after InitPinsInfo; it overrides the shadow state that method sets.
	/// </summary>
	public void NewPins()
	{
		UtilComponent.SetActive(spNewIcon.gameObject, true);
		UtilComponent.SetActive(pinsMaskShadowImage.gameObject, false);
	}
}
