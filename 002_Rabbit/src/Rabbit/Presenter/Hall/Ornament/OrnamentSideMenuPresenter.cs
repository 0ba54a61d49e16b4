/*
 * Drives the ornament screen's side menu of category tabs from an OrnamentSideMenuModel. Init
 * caches the model and subscribes to its open state, category, sound, sort and sort-order streams.
 * It then calls the model's own Init and sets the tab label texts. Opening animates every row into
 * a vertical stack at full alpha. Closing moves every row to y 0 and fades out all but the
 * selected category. Tab and sort buttons only forward to the model, and the view changes come
 * back through the same streams.
 */
using DG.Tweening;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Ornament;
using Serialize;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Ornament
{
	/// <summary>
	/// サイドメニューのpresenter.
	/// </summary>
	public class OrnamentSideMenuPresenter : MonoBehaviour
	{
		/// <summary>
		/// 表示テーブル.
		/// </summary>
		[SerializeField]
		private List<SideMenuTable> _contents = null;

		/// <summary>
		/// 選択中のフィルター表示.
		/// </summary>
		[SerializeField]
		private UILabel _lblfilterText = null;

		/// <summary>
		/// ソートの昇順 or 降順トグルのTween.
		/// </summary>
		[SerializeField]
		private TweenRotation _tweenOrderToggle = null;

		/// <summary>
		/// 矢印の方向.
		/// </summary>
		[SerializeField]
		private Transform _trArrow = null;

		/// <summary>
		/// SideMenuのスクロールView.
		/// </summary>
		[SerializeField]
		private UIScrollView _scrollView = null;

		/// <summary>
		/// ステージアイテムのラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblStageItem = null;

		/// <summary>
		/// 背景のラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblBackground = null;

		/// <summary>
		/// 壁紙のラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblStageWall = null;

		/// <summary>
		/// 天井のラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblStageRoof = null;

		/// <summary>
		/// 個別枠のラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblFrame = null;

		/// <summary>
		/// エフェクトのラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblEffect = null;

		/// <summary>
		/// ステッカーのラベル
		/// </summary>
		[SerializeField]
		private UILabel _lblStageSticker = null;

		/// <summary>
		/// Modelのキャッシュ.
		/// </summary>
		private OrnamentSideMenuModel _sideMenuModel = null;

		/// <summary>
		/// 初期化処理.
		/// </summary>
		/// <param name="sideMenuModel">Model data.</param>
		public void Init(OrnamentSideMenuModel sideMenuModel)
		{
			// The cached model is used by ToggleOpen, CategorySort and every click handler, so
			// Init must run before any of them.
			_sideMenuModel = sideMenuModel;

			//サイドメニューのアニメーション
			_sideMenuModel
				.Open
				.Subscribe(e => { this.ToggleOpen(e); })
				.AddTo(this);

			//カテゴリー変更で閉じる
			_sideMenuModel
				.Category
				.Subscribe(_ =>
				{
					// Any emission of the category stream asks the model to close the menu.
					_sideMenuModel.ForceClose();
				})
				.AddTo(this);

			//効果音
			_sideMenuModel
				.ToggleSe
				.SkipLatestValueOnSubscribe()
				.Subscribe(e =>
				{
					// SkipLatestValueOnSubscribe drops the value held when subscribing, so only
					// later changes play a sound, using the emitted value as the sound ID.
					AppMgrs.audio.PlaySe(e);
				})
				.AddTo(this);

			//ソート
			_sideMenuModel
				.Sort
				.Subscribe(e =>
				{
					// The sort value is used as an index into HallConfing.SORT_NAME to get the
					// filter label text.
					_lblfilterText.text = HallConfing.SORT_NAME[e];
				})
				.AddTo(this);

			//ソート順
			_sideMenuModel
				.SortOrder
				.Subscribe(e =>
				{
					// Descending mirrors the arrow horizontally with an x scale of -1; any other
					// order restores scale 1.
					if (e == SORT_ORDER.Decending)
					{
						_trArrow.localScale = new Vector3(-1, 1, 1);
					}
					else
					{
						_trArrow.localScale = new Vector3(1, 1, 1);
					}
				})
				.AddTo(this);

			// The model's Init is called only after all the subscriptions above are attached.
			_sideMenuModel.Init();

			// サイドメニューのメッセージ設定
			_lblStageItem.text       = MST_MESSAGE.HALL.TAB_STAGEITEM;
			_lblBackground.text      = MST_MESSAGE.HALL.TAB_BACKGROUND;
			_lblStageWall.text       = MST_MESSAGE.HALL.TAB_STAGEWALL;
			_lblStageRoof.text       = MST_MESSAGE.HALL.TAB_STAGEROOF;
			_lblFrame.text           = MST_MESSAGE.HALL.TAB_FRAME;
			_lblEffect.text          = MST_MESSAGE.HALL.TAB_EFFECT;
			_lblStageSticker.text    = MST_MESSAGE.HALL.TAB_STICKER;

		}

		/// <summary>
		/// Reorders the rows so the given category comes first and the ones before it wrap to the
		/// end, then closes the menu. Keys at or below Idol all sort as Idol's value. For example,
		/// with 5 rows and a category value of 3, a key of 2 becomes 7 and a key of 4 stays 4, so
		/// the key of 4 sorts first.
		/// </summary>
		private void CategorySort(CATEGORY category)
		{
			_contents.Sort((a, b) =>
			{
				int optionA = a.Key <= CATEGORY.Idol ? (int)CATEGORY.Idol : (int)a.Key;
				int optionB = b.Key <= CATEGORY.Idol ? (int)CATEGORY.Idol : (int)b.Key;

				if (optionA < (int)category) optionA += _contents.Count;
				if (optionB < (int)category) optionB += _contents.Count;

				return optionA - optionB;
			});
			// After sorting, each widget's NGUI depth becomes its list index, so the first row
			// gets depth 0.
			_contents.ForEach(e => e.Value.depth = _contents.IndexOf(e));

			_sideMenuModel.ForceClose();
		}

		/// <summary>
		/// サイドメニューの開閉トグル処理.
		/// </summary>
		/// <param name="open">メニューを開くかどうか.</param>
		private void ToggleOpen(bool open)
		{
			//ここでScrollのResetを行わないと、メニューを閉じるときに、app内のdragが機能しなくなる時がある.
			_scrollView.ResetPosition();
			// The scroll view is only enabled while the menu is open.
			_scrollView.enabled = open;

			// Animating is set true when the sequence starts and false when it is killed, which
			// DOTween does after completion by default. On completion the scroll position is reset
			// again once the rows have settled.
			var seq = DOTween.Sequence().
				OnStart(() =>
				{
					_sideMenuModel.Animating.Value = true;
				}).
				OnComplete(_scrollView.ResetPosition).
				OnKill(() =>
				{
					_sideMenuModel.Animating.Value = false;
				});

			//テーブル数回す.
			for (int i = 0; i < _contents.Count; i++)
			{
				float alpha    = 0;
				float positionY = 0;
				//開くとき.
				if (open)
				{
					//開くなら選択されたカテゴリ.
					alpha    = 1;
					// When opening, row i moves to its height times i; for example, rows of height
					// 60 land at 0, 60 and 120.
					positionY = _contents[i].Value.height * i;
				}
				else
				{
					// When closing, every row keeps a target y of 0. Only the row matching the
					// model's current category stays at alpha 1, so the collapsed menu shows just
					// that tab.
					var category = _contents[i].Key;

					//選択されたカテゴリは残す.
					if (category == _sideMenuModel.Category.Value)
					{
						alpha    = 1.0f;
					}
				}

				// Copies i so that each lambda captures its own index rather than the shared loop
				// variable, which would hold its final value when the tween runs.
				var index = i;
				//アルファ値と座標をアニメーション.
				seq.Join(
					DOTween
					.ToAlpha(
					() => _contents[index].Value.color,
					color => _contents[index].Value.color = color,
					alpha,
					0.5f)
				).Join
				(_contents[index].Value.transform.DOLocalMoveY(positionY, 0.5f));
			}

			// All joined tweens run in parallel, so the whole open or close takes 0.5 seconds.
			seq.Play();
		}

		#region OnClick
		/// <summary>
		/// 全アイテムクリック時.
		/// </summary>
		public void OnClickAllItemTab()
		{
			// The all-items tab selects CATEGORY.None.
			_sideMenuModel.ChangeCategory(CATEGORY.None);
		}

		/// <summary>
		/// ステージアイテムクリック時.
		/// </summary>
		public void OnClickStageItemTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.StageItem);
		}

		/// <summary>
		/// 背景タブクリック時.
		/// </summary>
		public void OnClickBackgroundTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.Background);
		}

		/// <summary>
		/// 壁紙タブクリック時.
		/// </summary>
		public void OnClickStageWallTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.StageWall);
		}

		/// <summary>
		/// 天井タブクリック時.
		/// </summary>
		public void OnClickStageRoofTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.StageRoof);
		}

		/// <summary>
		/// フレームタブクリック時.
		/// </summary>
		public void OnClickFrameTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.Frame);
		}

		/// <summary>
		/// エフェクトタブを押した時の処理.
		/// </summary>
		public void OnClickEffectTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.Effect);
		}

		/// <summary>
		/// ステッカータブをクリック時.
		/// </summary>
		public void OnClickStageStickerTab()
		{
			_sideMenuModel.ChangeCategory(CATEGORY.StageSticker);
		}

		/// <summary>
		///	ソートボタンクリック時.
		/// </summary>
		public void OnSort()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			// The filter label and arrow update through the Sort and SortOrder subscriptions, not
			// here.
			_sideMenuModel.SwitchSort();
		}

		/// <summary>
		/// 並び替えボタンクリック時.
		/// </summary>
		public void OnSortOrder()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			_sideMenuModel.SwitchSortOrder();
		}
		/// <summary>
		/// アイドル の着せ替え画面に遷移
		/// </summary>
		public void OnNextBackStageIdol()
		{
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

			// 着せ替えパネルのオプション
			var costumePanelOption = new HallCostumePanelOption();
			// HallPageのOption
			var costumePageOption = new HallPageOption(costumePanelOption);
			// The costume panel option is wrapped in a page option, and both are passed to the
			// scene manager together.
			AppMgrs.scene.Next(costumePageOption, costumePanelOption, true);

		}

		#endregion OnClick

		/// <summary>
		/// SideMenuのTable.
		/// </summary>
		[System.Serializable]
		private class SideMenuTable : KeyAndValue<CATEGORY, UIWidget>
		{
			/// <summary>
			/// Pairs a category with its row widget, so the rows can be assigned in the inspector.
			/// </summary>
			public SideMenuTable(CATEGORY key, UIWidget value) : base(key, value) { }
		}

	}
}
