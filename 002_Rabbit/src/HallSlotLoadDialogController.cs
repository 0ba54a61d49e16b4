using UnityEngine;
using Rabbit.Presenter.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;

/// <summary>
/// ホールアバタープリセット Load用Dialog
/// </summary>
public class HallSlotLoadDialogController : BaseDialogController
{
	[Space]
	[SerializeField] private SlotLoadPresenter _slotLoadPresenter;

	/// <summary>
	/// データがあるスロット番号
	/// </summary>
	private int slotNumber;

	/// <summary>
	/// プリセット情報同期用
	/// </summary>
	private IObserver<int> onLoadAvatarSetObserver;

	/// <summary>
	/// Pathを返却
	/// </summary>
	/// <value>The path.</value>
	public override string Path { get { return "Prefabs/Dialog/Hall/HallSlotLoadDialog"; } }

	/// <summary>
	/// viewに渡したいデータを振り分け、初期化する
	/// </summary>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args)
	{
		// Arguments are positional: slot number first, then the observer that is told which slot
		// to load.
		slotNumber = this.GetArgs<int>(0, args);
		onLoadAvatarSetObserver = this.GetArgs<IObserver<int>>(1, args); ;
		return this;
	}

	/// <summary>
	/// 見た目の準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		var model = new SlotLoadModel(slotNumber, onLoadAvatarSetObserver);
		// The model is built here, not in SetData, so the presenter only sees values after SetData
		// has run.
		_slotLoadPresenter.Init(model);
		ViewPreped();
	}

	/// <summary>
	/// Androids the back button.
	/// </summary>
	public override void OnAndroidBackButton()
	{
		// The back button acts as cancel through the presenter, so it follows the same path as the
		// cancel button.
		_slotLoadPresenter.OnClickCancelButton();
	}
}
