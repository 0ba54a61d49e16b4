/*
 * Turns one catalog row of AppData into display settings, keeping each layout value only when its
 * key is present so callers supply their own defaults through the Get methods. Items come from
 * item_data, one ItemApiData per element; without that key the row itself is parsed as the single
 * item. Name and color fall back to the first item, and color can also come from the character
 * master in Cache.mst.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MstCatalogItemData
{
	readonly List<ItemApiData> _itemData = null;
	
	readonly float? _imageWidth = null;
	readonly int? _bottomPosition = null;
	readonly int? _topPosition = null;
	readonly float? _marginRate = null;
	readonly float? _imageAspect = null;
	readonly string _itemName = null;
	readonly Color? _color = null;
	readonly string _imageName = null;
	readonly int? _modalImageWidth = null;
	readonly int? _modalImageHeight = null;
	
	/// <summary>
	/// Only positionRate has a built-in default; position_rate overrides it when present.
	/// </summary>
	readonly float _positionRate = 0.5f;
	
	public MstCatalogItemData (AppData appData)
	{
		if (appData.ContainsKey ("position_rate")) {
			_positionRate = (float)appData ["position_rate"];
		}

		if (appData.ContainsKey ("image_width")) {
			_imageWidth = (float)appData ["image_width"];
		}

		if (appData.ContainsKey ("bottom_position")) {
			_bottomPosition = (int)appData ["bottom_position"];
		}
		
		if (appData.ContainsKey ("top_position")) {
			_topPosition = (int)appData ["top_position"];
		}

		if (appData.ContainsKey ("margin_rate")) {
			_marginRate = (float)appData ["margin_rate"];
		}

		if (appData.ContainsKey ("image_aspect")) {
			_imageAspect = (float)appData ["image_aspect"];
		}

		if (appData.ContainsKey ("item_name")) {
			_itemName = (string)appData ["item_name"];
		}

		if (appData.ContainsKey ("color")) {
			AppData appColor = appData ["color"];
			_color = Util.ConvertColor ((int)appColor ["r"], (int)appColor ["g"], (int)appColor ["b"]);
		}

		if (appData.ContainsKey ("image_name")) {
			_imageName = (string)appData ["image_name"];
		}

		if (appData.ContainsKey ("modal_image_width")) {
			_modalImageWidth = (int)appData ["modal_image_width"];
		}
		
		if (appData.ContainsKey ("modal_image_height")) {
			_modalImageHeight = (int)appData ["modal_image_height"];
		}

		_itemData = new List<ItemApiData> ();

		// With item_data the list gets one entry per element; without it the same row is read as
		// the only item, so in that case the list is never empty for the First calls below.
		if (appData.ContainsKey ("item_data")) {
			AppData appItemData = appData ["item_data"];
			foreach (AppData appItemDataLine in appItemData) {
				ItemApiData itemApiData = new ItemApiData (appItemDataLine);
				_itemData.Add (itemApiData);
			}
		} else {
			ItemApiData itemApiData = new ItemApiData (appData);
			_itemData.Add (itemApiData);
		}
	}

	public List<ItemApiData> ItemData
	{
		get {
			return _itemData;
		}
	}

	public float PositionRate
	{
		get {
			return _positionRate;
		}
	}

	/// <summary>
	/// True only when item_data supplied two or more items; a row without item_data always yields
	/// one item and so is never a set.
	/// </summary>
	public bool IsSetItem
	{
		get {
			return (_itemData.Count > 1);
		}
	}

	public string ImageName
	{
		get{
			return _imageName;
		}
	}
	
	public int? ModalImageWidth
	{
		get{
			return _modalImageWidth;
		}
	}
	 
	public int? ModalImageHeight
	{
		get{
			return _modalImageHeight;
		}
	}

	public ItemApiData GetItemData()
	{
		return _itemData.First ();
	}
	
	public string GetItemName()
	{
		// An empty item_name counts as unset, so the first item's name is used instead.
		return (!string.IsNullOrEmpty(_itemName)) ? _itemName : _itemData.First ().itemName;
	}

	public float GetImageWidth(float defaultValue) 
	{
		return _imageWidth != null ? _imageWidth.Value : defaultValue;
	}
	
	public int GetBottomPosition(int defaultValue) 
	{
		return _bottomPosition != null ? _bottomPosition.Value : defaultValue;
	}
	
	public int GetTopPosition(int defaultValue) 
	{
		return _topPosition != null ? _topPosition.Value : defaultValue;
	}
	
	/// <summary>
	/// Scales with width: width 640 and margin_rate 0.05 give RoundToInt(32.0) = 32; with no
	/// margin_rate the width is ignored.
	/// </summary>
	public int GetMarginPosition(int defaultValue, int width) 
	{
		return _marginRate != null ? Mathf.RoundToInt((float)width * _marginRate.Value) : defaultValue;
	}

	public float GetImageAspect(float defaultValue) 
	{
		return _imageAspect != null ? _imageAspect.Value : defaultValue;
	}

	/// <summary>
	/// Order: the row's own color, then the main profile color for a single eligible character,
	/// else gray.
	/// </summary>
	public Color GetColor()
	{
		Color returnColor;

		if (_color != null) {
			returnColor = _color.Value;
		} else if (IsTargetChara ()) {
			ItemApiData itemApiData = _itemData.First ();
			returnColor = Cache.mst.chara [itemApiData.itemId].mstProfile.mainCol;
		} else {
			returnColor = Color.gray;
		}
		return returnColor;
	}

	/// <summary>
	/// True only for a lone item that is a CHARA or SECRET_CHARA drop whose profile charaType is 1;
	/// the &amp;&amp; skips the Cache.mst.chara lookup for other drop types.
	/// </summary>
	private bool IsTargetChara()
	{
		bool isTargetChara = false;

		if (_itemData.Count <= 1) {
			ItemApiData itemApiData = _itemData.First ();
			APP_DEFINE.DROP_TYPE drop_type = (APP_DEFINE.DROP_TYPE)itemApiData.itemType;
			isTargetChara = (drop_type == APP_DEFINE.DROP_TYPE.CHARA || drop_type == APP_DEFINE.DROP_TYPE.SECRET_CHARA) && Cache.mst.chara [itemApiData.itemId].mstProfile.charaType == 1;
		}
		return isTargetChara;
	}
}
