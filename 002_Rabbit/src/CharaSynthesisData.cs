/*
 * Holds the state of one character synthesis flow of type POWERUP, AROUSAL, OVERLIMIT or
 * FORMATION: the base character, the chosen materials, the needed items and the server result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharaSynthesisData
{
	// 合成の種類
	public enum SYNTHESIS_TYPE
	{
		NONE,
		POWERUP,
		AROUSAL,
		OVERLIMIT,
		FORMATION
	};

	// 合成で現在のキャラタイプ
	public SYNTHESIS_TYPE synthesisType;

	// 選択したキャラ
	public UserCharaData selectedBaseChara;

	// 素材キャラ
	public List<SelectCharaData> selectionMatChara = new List<SelectCharaData>();

	// 素材キャラの数
	public int selectionMatCharaCount = 0;

	// 素材アイテム
	public List<MstArousalItemData> selectionMatItem = new List<MstArousalItemData>();

	// 必要素材キャラ
	public AppData needMatItem;

	// 必要アイテム指定Dic
	public IDictionary<SelectCharaData, int> selectionMatCharaNo;

	// 合成結果
	public AppData resultData;

	// 通信サービス
	public ServerAccess serverAccess;

	// 一時お気に入り記憶場所
	public string saveFavoriteChara;

	// アビリティ画面で一時保存させておく場所
	public IDictionary<int, string> tmpGroupDict;

	// 編成にて送る時のフラグ
	public bool isFormationSetFlg = false;

	// ユーザーのアイテムの情報を持っておく箇所
	public IDictionary<int, int> userItemDataDic;

	/// <summary>
	/// Clears the selection for a new flow. The lists are emptied in place and saveFavoriteChara
	/// becomes empty, not null, while serverAccess, isFormationSetFlg and userItemDataDic keep
	/// their values.
	/// </summary>
	public void Reset() {
		synthesisType = SYNTHESIS_TYPE.NONE;
		selectedBaseChara = null;
		selectionMatChara.Clear();
		selectionMatCharaCount = 0;
		selectionMatCharaNo = null;
		selectionMatItem.Clear();
		needMatItem = null;
		resultData = null;
		saveFavoriteChara = string.Empty;
		tmpGroupDict = null;
	}
}
