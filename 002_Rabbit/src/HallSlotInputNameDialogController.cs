using UnityEngine;
using UniRx;
using Rabbit.Presenter.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;

/// <summary>
/// ホールアバタープリセット 名前変更Dialogの制御
/// </summary>
public class HallSlotInputNameDialogController : BaseDialogController
{
	[Space]
	[SerializeField] private SlotInputNamePresenter _slotInputNamePresenter;

	/// <summary>
	/// スロット番号
	/// </summary>
	private int slotNumber;

	/// <summary>
	/// 変更前のプリセット名
	/// </summary>
	private string oldName;

	/// <summary>
	/// 変更後のプリセット名
	/// </summary>
	private string newName;

	/// <summary>
	/// プリセット名変更観察
	/// </summary>
	private IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetAsObserver;

	/// <summary>
	/// Pathを返却
	/// </summary>
	/// <value>The path.</value>
	public override string Path { get { return "Prefabs/Dialog/Hall/HallSlotInputNameDialog"; } }

	/// <summary>
	/// viewに渡したいデータを振り分け、初期化する
	/// </summary>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args)
	{
		// Arguments are positional: slot number, old name, new name, then the observer that
		// receives the saved slot, name and texture. The caller must pass them in this order.
		slotNumber = this.GetArgs<int>(0, args);
		oldName = this.GetArgs<string>(1, args);
		newName = this.GetArgs<string>(2, args);
		onSaveAvatarSetAsObserver = this.GetArgs<IObserver<Tuple<int, string, Texture2D>>>(3, args);

		return this;
	}

	/// <summary>
	/// 見た目の準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		lblTitle.SetLabel(MST_MESSAGE.HALL.SLOT_INPUT_TITLE);

		var model = new SlotInputNameModel(slotNumber, oldName, newName, onSaveAvatarSetAsObserver);
		// The presenter gets one model built from every SetData value, so SetData must run before
		// the view is prepared.
		_slotInputNamePresenter.Init(model);

		ViewPreped();
	}

	/// <summary>
	/// Androids the back button.
	/// </summary>
	public override void OnAndroidBackButton()
	{
		// The Android back button closes through the presenter, the same path as the close button.
		_slotInputNamePresenter.OnClickClose();
	}
}
