/*
 * Fills a grid cell's reward detail panel from an IGridRewardModel. The panel has three groups:
 * image rewards (image plus description), status-up rewards (cell sprite, value, before and after
 * status, description, attribute icon) and profile rewards (icon plus comment). Each group is
 * shown or hidden by its own boolean stream. Text, sprite and image streams skip null or empty
 * values, so an empty update leaves earlier content in place. All subscriptions are made before
 * rewardModel.Initialize and are disposed with this GameObject.
 */
using Rabbit.Data.RabbitNote;
using Rabbit.Model.RabbitNote.Map;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Map
{
	/// <summary>
	/// グリッド・報酬のプレゼンター.
	/// </summary>
	public class GridRewardPresenter : MonoBehaviour
	{
		// 共通
		[Header("共通")]
		[SerializeField]
		private UILabel lblRewardTitle;

		// 報酬（ホーム背景・ラビチャ背景・ホールアイテム）専用
		[Header("ホーム背景、ラビチャ背景、ホールアイテム共通")]
		[SerializeField]
		private UILabel lblRewardDescription;

		[SerializeField]
		private GameImageView imgReward;

		/// <summary>
		/// The Scaler stream's vector is applied to this transform's localScale as-is.
		/// </summary>
		[SerializeField]
		private Transform trScaler;

		// ステータスUP専用
		[Header("ステータスUP専用")]
		[SerializeField]
		private UISprite sprStatusUpGrid;

		[SerializeField]
		private UILabel lblStatusUpGrid;

		[SerializeField]
		private UILabel lblCurrentUpStatus;

		[SerializeField]
		private UILabel lblAfterUpStatus;

		[SerializeField]
		private UILabel lblStatusUpDescription;

		[SerializeField]
		private UISprite sprAttributeIcon;

		// 表現プロフィール専用
		[Header("プロフィール専用")]
		[SerializeField]
		private GameObject objProfileIcon;

		[SerializeField]
		private UILabel lblProfile;

		private IGridRewardModel rewardModel;

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize(IGridRewardModel rewardModel)
		{
			this.rewardModel = rewardModel;

			// The three group flags arrive separately, so which groups are visible depends only on
			// what the model publishes on each flag.
			this.rewardModel.IsEnableImageView
				.Subscribe(isActive =>
					{
						ActivateReward(isActive);
					})
				.AddTo(this.gameObject);

			this.rewardModel.IsEnableStatusUp
				.Subscribe(isActive =>
					{
						ActivateStatusUp(isActive);
					})
				.AddTo(this.gameObject);

			this.rewardModel.IsEnableProfile
				.Subscribe(isActive =>
					{
						ActivateProfile(isActive);
					})
				.AddTo(this.gameObject);

			this.rewardModel.RewardTitle
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblRewardTitle, s);
					})
					.AddTo(this.gameObject);

			this.rewardModel.RewardDescription
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblRewardDescription, s);
					})
				.AddTo(this.gameObject);

			// The image is loaded by name through GameImageView only for a non-empty path; an
			// empty path keeps the previous image.
			this.rewardModel.RewardImagePath
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						SetRewardImage(s);
					})
				.AddTo(this.gameObject);

			this.rewardModel.Scaler
				.Subscribe(scale =>
					{
						trScaler.localScale = scale;
					})
				.AddTo(this.gameObject);

			this.rewardModel.StatusUpGridSpriteName
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						sprStatusUpGrid.spriteName = s;
					})
					.AddTo(this.gameObject);

			this.rewardModel.StatusUpGridValue
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblStatusUpGrid, s);
					})
				.AddTo(this.gameObject);

			this.rewardModel.StatusUpDescription
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblStatusUpDescription, s);
					})
				.AddTo(this.gameObject);

			this.rewardModel.CurrentUpStatus
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblCurrentUpStatus, s);
					})
				.AddTo(this.gameObject);

			this.rewardModel.AfterUpStatus
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblAfterUpStatus, s);
					})
				.AddTo(this.gameObject);

			this.rewardModel.Attribute
				.Subscribe(attr =>
					{
						SetAttribute(attr);
					})
				.AddTo(this.gameObject);

			// objProfileIcon is also toggled by ActivateProfile, so whichever of the two streams
			// fires last decides its visibility.
			this.rewardModel.IsDisplayProfileIcon
				.Subscribe(isActive =>
					{
						UtilComponent.SetActive(objProfileIcon, isActive);
					})
				.AddTo(this.gameObject);

			this.rewardModel.ProfileComment
				.Where(s => !string.IsNullOrEmpty(s))
				.Subscribe(s =>
					{
						UtilComponent.SetLabel(lblProfile, s);
					})
				.AddTo(this.gameObject);

			// The model is initialized last, after every subscription exists, so any values it
			// publishes reach the labels.
			this.rewardModel.Initialize();
		}

		/// <summary>
		/// 報酬の有無.
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		private void ActivateReward(bool isActive)
		{
			// Image and description share one flag, so they always appear and disappear together.
			UtilComponent.SetActive(imgReward, isActive);
			UtilComponent.SetActive(lblRewardDescription, isActive);
		}

		/// <summary>
		/// ステータスアップ報酬の有無.
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		private void ActivateStatusUp(bool isActive)
		{
			UtilComponent.SetActive(sprStatusUpGrid, isActive);
			UtilComponent.SetActive(lblStatusUpGrid, isActive);
			UtilComponent.SetActive(lblCurrentUpStatus, isActive);
			UtilComponent.SetActive(lblAfterUpStatus, isActive);
			UtilComponent.SetActive(lblStatusUpDescription, isActive);
			UtilComponent.SetActive(sprAttributeIcon, isActive);
		}

		/// <summary>
		/// プロフィール報酬の有無.
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		private void ActivateProfile(bool isActive)
		{
			UtilComponent.SetActive(objProfileIcon, isActive);
			UtilComponent.SetActive(lblProfile, isActive);
		}

		/// <summary>
		/// 報酬の画像を適用
		/// </summary>
		/// <param name="path">Path.</param>
		private void SetRewardImage(string path)
		{
			this.imgReward.LoadImageName(path, false);
		}

		/// <summary>
		/// ステータスの属性による文字の色とアイコンの変更
		/// </summary>
		/// <param name="attribute">Attribute.</param>
		private void SetAttribute(APP_DEFINE.CARD.ATTRIBUTE attribute)
		{
			// Each of the three attributes sets both the icon sprite and the text colour of
			// lblCurrentUpStatus, while lblAfterUpStatus keeps its colour. Any other attribute
			// value matches no case and leaves both unchanged.
			switch (attribute)
			{
				case APP_DEFINE.CARD.ATTRIBUTE.RED: // 赤
					sprAttributeIcon.spriteName = "s";	// アイコン
					lblCurrentUpStatus.color = Util.ConvertColor(255, 99, 68); // 文字色
					break;

				case APP_DEFINE.CARD.ATTRIBUTE.GREEN: // 緑
					sprAttributeIcon.spriteName = "b";
					lblCurrentUpStatus.color = Util.ConvertColor(58, 186, 0);
					break;

				case APP_DEFINE.CARD.ATTRIBUTE.BULE: // 青
					sprAttributeIcon.spriteName = "m";
					lblCurrentUpStatus.color = Util.ConvertColor(0, 160, 238);
					break;
			}
		}
	}
}
