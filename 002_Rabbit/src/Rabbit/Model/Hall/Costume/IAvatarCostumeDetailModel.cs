using UnityEngine;
using Rabbit.Helper.Hall;
using UniRx;
using DG.Tweening;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// 衣装の詳細モデルのインターフェイス.
	/// </summary>
	public interface IAvatarCostumeDetailModel
	{
		/// <summary>
		/// 切り替え中か
		/// </summary>
		bool IsChanging { get; set; }

		/// <summary>
		/// 衣装の名前.
		/// </summary>
		IReadOnlyReactiveProperty<string> CostumeName { get; }

		/// <summary>
		/// 衣装の説明文.
		/// </summary>
		IReadOnlyReactiveProperty<string> CostumeDescription { get; }

		/// <summary>
		/// 属性リスト.
		/// </summary>
		IReadOnlyReactiveCollection<string> AttributeList { get; }

		/// <summary>
		/// 現在のレベル/レベル上限.
		/// </summary>
		IReadOnlyReactiveProperty<UniRx.Tuple<int, int>> Level { get; }

		/// <summary>
		/// 経験値.
		/// </summary>
		IReadOnlyReactiveProperty<float> Exp { get; }

		/// <summary>
		/// 次のレベルまでに必要な経験値.
		/// </summary>
		IReadOnlyReactiveProperty<string> ExpToNextLevel { get; }

		/// <summary>
		/// スキル名
		/// </summary>
		IReadOnlyReactiveProperty<string> SkillName { get; }

		/// <summary>
		/// スキル説明文
		/// </summary>
		IReadOnlyReactiveProperty<string> SkillDescription { get; }

		/// <summary>
		/// アバタースキルレベルデータ
		/// </summary>
		IReadOnlyReactiveCollection<AvatarSkillLvData> AvatarSkillLvData { get; }

		/// <summary>
		/// レアリティ.
		/// </summary>
		IReadOnlyReactiveProperty<int> Rare { get; }

		/// <summary>
		/// 属性を作成完了.
		/// </summary>
		IObservable<Unit> OnCompleteCreateAttribute { get; }

		/// <summary>
		/// レアリティを作成完了.
		/// </summary>
		IObservable<Unit> OnCompleteCreateRare { get; }

		/// <summary>
		/// レアリティをリセット.
		/// </summary>
		IObservable<Unit> OnResetRare { get; }
	}
}
