/*
 * Lets the player choose how many pudding items to use. SetData gives the item, the owned count
 * and the maximum choice. ViewActionPrep fills the labels and sets up a stepped slider starting at
 * 1. ChangeSliderValue turns the slider position into _selectCount and recolors the buttons, and
 * OnDecideButton passes that count to decideAction before hiding. With a maximum of 1, the slider
 * jumps to the end, is disabled and all buttons turn gray.
 */
using System;
using UnityEngine;

public class PuddingItemCountSelectDialogController : BaseDialogController
{
	public override string Path { get { return "Prefabs/Dialog/PuddingItemCountSelectDialog"; } }

	[Space(10f)]
	[SerializeField]
	private UILabel _messageLabel;

	[SerializeField]
	private UILabel _haveLabel;

	[SerializeField]
	private UILabel _selectCountLabel;

	[SerializeField]
	private UILabel _stockCountLabel;

	[SerializeField]
	private UILabel _doneLabel;

	[SerializeField]
	private UISlider _slider;

	[SerializeField]
	private PuddingItemDataView _puddingItemDataView;

	[SerializeField]
	private UISprite _leftButton;

	[SerializeField]
	private UISprite _rightButton;

	[SerializeField]
	private UISprite _maxButton;

	/// <summary>
	/// GAUGE_LEFT disables only the left arrow at the minimum; GAUGE_RIGHT disables the right arrow
	/// and max at the maximum.
	/// </summary>
	enum STATUS
	{
		ACTIVE,
		INACTIVE,
		GAUGE_LEFT,
		GAUGE_RIGHT,
	}

	private int _selectCount;
	/// <summary>
	/// Slider distance for one item, 1 / (maxSelectCount - 1).
	/// </summary>
	private float _addValue;

	MstPuddingItemData mstPuddingItemData;
	int count;
	int maxSelectCount;

	public override DialogController SetData(params object[] args)
	{
		mstPuddingItemData = this.GetArgs<MstPuddingItemData>(0, args);
		count = this.GetArgs<int>(1, args);
		maxSelectCount = this.GetArgs<int>(2, args);

		return this;
	}

	protected override void ViewActionPrep()
	{
		_selectCount = 1;
		UtilComponent.SetLabel(_messageLabel, MST_MESSAGE.CHARA.PUDDING_ITEM_SELECT_MESSAGE);
		UtilComponent.SetLabel(_haveLabel, MST_MESSAGE.CHARA.HAVE_PUDDING_ITEM);
		UtilComponent.SetLabel(_stockCountLabel, string.Format(MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_PUDDING_ITEM, count.ToString()));
		UtilComponent.SetLabel(_doneLabel, MESSAGE_DEFINE.BUTTON.DONE);

		_puddingItemDataView.Init(mstPuddingItemData, count);

		InitSlider();
		
		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		if (maxSelectCount == 1)
		{
			OnMax();
			_slider.enabled = false;
			SetButtonActive(STATUS.INACTIVE);
		}

		base.ViewActionWillApper();
	}

	private void SetButtonActive(STATUS status)
	{
		switch (status)
		{
			case STATUS.ACTIVE:
				SetButtonActive(_leftButton, true);
				SetButtonActive(_rightButton, true);
				SetButtonActive(_maxButton, true);
				break;

			case STATUS.INACTIVE:
				SetButtonActive(_leftButton, false);
				SetButtonActive(_rightButton, false);
				SetButtonActive(_maxButton, false);
				break;

			case STATUS.GAUGE_LEFT:
				SetButtonActive(_leftButton, false);
				SetButtonActive(_rightButton, true);
				SetButtonActive(_maxButton, true);
				break;

			case STATUS.GAUGE_RIGHT:
				SetButtonActive(_leftButton, true);
				SetButtonActive(_rightButton, false);
				SetButtonActive(_maxButton, false);
				break;

			default:
				break;
		}
	}

	private void SetButtonActive(UISprite sprite, bool isActive)
	{
		if (isActive)
		{
			UtilComponent.SetSprite(sprite, "btn_corner_pink");
		}
		else
		{
			UtilComponent.SetSprite(sprite, "btn_corner_gray");
		}

		// The collider follows the color, so a gray button cannot be tapped. A sprite without a
		// BoxCollider only changes color.
		var boxCollider = sprite.GetComponent<BoxCollider>();
		if (boxCollider != null)
		{
			boxCollider.enabled = isActive;
		}
	}

	private void InitSlider()
	{
		// Example: maxSelectCount 5 gives 5 steps and _addValue 0.25, so the values 0, 0.25, 0.5,
		// 0.75 and 1 stand for counts 1 to 5.
		_slider.numberOfSteps = maxSelectCount;
		_addValue = 1.0f / (maxSelectCount - 1);
		_slider.value = 0.0f;
	}

	/// <summary>
	/// スライダーの値を変更
	/// </summary>
	public void ChangeSliderValue()
	{
		// Example with step 0.25: value 0.75 gives 3, or 2.9999 or 3.0001 from float error.
		// Rounding to 3 decimals turns these into 3 before CeilToInt, so the result is 3 + 1 = 4
		// and not 5.
		_selectCount = Mathf.CeilToInt((float)Math.Round((float)_slider.value / _addValue, 3)) + 1;
		UtilComponent.SetLabel(_selectCountLabel, string.Format(MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_PUDDING_ITEM, _selectCount));

		if (_selectCount == 1)
		{
			SetButtonActive(STATUS.GAUGE_LEFT);
		}
		else if (_selectCount == maxSelectCount)
		{
			SetButtonActive(STATUS.GAUGE_RIGHT);
		}
		else
		{
			SetButtonActive(STATUS.ACTIVE);
		}
	}

	/// <summary>
	/// >の矢印押下
	/// </summary>
	public void OnArrowRight()
	{
		// Moves the slider one item to the right; OnArrowLeft moves it one item back.
		_slider.value += _addValue;
	}

	/// <summary>
	/// <の矢印押下
	/// </summary>
	public void OnArrowLeft()
	{
		_slider.value -= _addValue;
	}

	/// <summary>
	/// 決定ボタン
	/// </summary>
	public override void OnDecideButton()
	{
		if (this.IsShowing != true)
		{
			return;
		}

		if (this.decideAction != null)
		{
			// The chosen count is the action's argument.
			this.decideAction(_selectCount);
		}

		this.Hide();
	}

	/// <summary>
	/// maxボタン
	/// </summary>
	public void OnMax()
	{
		_slider.value = 1.0f;
	}

}
