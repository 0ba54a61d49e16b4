using UnityEngine;
using Rabbit.Presenter.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;

/// <summary>
/// ホールアバタープリセットSave用Dialog
/// </summary>
public class HallSlotSaveDialogController : BaseDialogController
{
	[Space]
	[SerializeField] private SlotSavePresenter _slotSavePresenter;

	/// <summary>
	/// データがあるスロット番号
	/// </summary>
	private int slotNumber;

	/// <summary>
	/// スロット保存用
	/// </summary>
	private IObserver<Tuple<int, string, Texture2D>> onSaveAvatarSetObserver;

	/// <summary>
	/// 変更前のプリセット名
	/// </summary>
	private string oldName;

	/// <summary>
	/// 変更後のプリセット名
	/// </summary>
	private string newName;

	/// <summary>
	/// Pathを返却
	/// </summary>
	/// <value>The path.</value>
	public override string Path { get { return "Prefabs/Dialog/Hall/HallSlotSaveDialog"; } }

	/// <summary>
	/// viewに渡したいデータを振り分け、初期化する
	/// </summary>
	/// <param name="args">Arguments.</param>
	public override DialogController SetData(params object[] args)
	{
		// Same argument order as the rename dialog: slot, old name, new name, then the save
		// observer.
		slotNumber = this.GetArgs<int>(0, args);
		oldName = this.GetArgs<string>(1, args);
		newName = this.GetArgs<string>(2, args);
		onSaveAvatarSetObserver = this.GetArgs<IObserver<Tuple<int, string, Texture2D>>>(3, args);
		return this;
	}

	/// <summary>
	/// 見た目の準備
	/// </summary>
	protected override void ViewActionPrep()
	{
		// The presenter receives the observer inside the model and reports the saved slot, name
		// and texture back through it.
		var model = new SlotSaveModel(slotNumber, oldName, newName, onSaveAvatarSetObserver);
		_slotSavePresenter.Init(model);
		ViewPreped();
	}

	/// <summary>
	/// Androids the back button.
	/// </summary>
	public override void OnAndroidBackButton()
	{
		// The back button cancels through the presenter, with the same effect as the cancel
		// button.
		_slotSavePresenter.OnClickCancelButton();
	}
}
