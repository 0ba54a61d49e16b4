/*
 * Opens the hall slot menu. HallSlotModalDisplayOption carries the avatar-set list from the hall
 * top response plus two UniRx subjects. The caller subscribes to their observable sides, and the
 * dialog hands their observer sides to SlotMenuModel so save and load requests flow back out.
 * ViewActionPrep builds one SlotModel per slot presenter from that list, skipping entry 0. The
 * back key goes through the menu presenter's close handler.
 */
using System.Collections.Generic;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;

public class HallSlotModalDisplayOption : ModalDisplayOption
{
    private readonly List<UserHallTopIndexResponse.AvatarSet> _avatarSetResponses;
    public List<UserHallTopIndexResponse.AvatarSet> AvatarSetResponses { get { return _avatarSetResponses; } }

    /// <summary>
    /// One Subject serves as both the observable and the observer for save requests, each carrying
    /// an int, a string and a texture.
    /// </summary>
    private readonly UniRx.Subject<UniRx.Tuple<int, string, Texture2D>> _onSaveAvatarSet = new UniRx.Subject<UniRx.Tuple<int, string, Texture2D>>();

    public UniRx.IObservable<UniRx.Tuple<int, string, Texture2D>> OnSaveAvatarSetAsObservable { get { return _onSaveAvatarSet; } }
    public UniRx.IObserver<UniRx.Tuple<int, string, Texture2D>> OnSaveAvatarSetAsObserver { get { return _onSaveAvatarSet; } }

    /// <summary>
    /// Load requests carry only an int through the same kind of two-sided Subject.
    /// </summary>
    private readonly UniRx.Subject<int> _onLoadAvatarSet = new UniRx.Subject<int>();
    
    public UniRx.IObservable<int> OnLoadAvatarSetAsObservable { get { return _onLoadAvatarSet; } }
    public UniRx.IObserver<int> OnLoadAvatarSetAsObserver { get { return _onLoadAvatarSet; } }
    
    public HallSlotModalDisplayOption(string path, List<UserHallTopIndexResponse.AvatarSet> avatarSetResponses) : base(path)
    {
        _avatarSetResponses = avatarSetResponses;
    }
}

public class HallSlotDialogController : BaseDialogController
{
    [Space] [SerializeField] private SlotMenuPresenter _slotMenuPresenter = default;
    [SerializeField] private SlotPresenter[] _slotPresenters = default;

    private HallSlotModalDisplayOption option;
    
    public override string Path { get { return "Prefabs/Dialog/Hall/HallSlotDialog"; } }

    public override DialogController SetData(params object[] args)
    {
        // The option object is expected as args[0].
        option = this.GetArgs<HallSlotModalDisplayOption>(0, args);
        return this;
    }
    
    protected override void ViewActionPrep()
    {
        lblTitle.SetLabel(MST_MESSAGE.HALL.SLOT_MENU_TITLE);

        var slotModels = option.AvatarSetResponses;

        var onSaveAvatarSet = option.OnSaveAvatarSetAsObserver;
        var onLoadAvatarSet = option.OnLoadAvatarSetAsObserver;

        var models = new List<SlotModel>();
        // [注意]
        // スロットはIDが 1オリジン(0がアバター)
        // Avatarとは異なるので、ここで添字調整(Presenter内でやると混乱が予想されるためここでやる)
        for (int i = 0; i < _slotPresenters.Length; i++)
        {
            // Presenter i gets list entry i+1, so the list needs at least the presenter count plus
            // one entries; for example, 3 presenters read entries 1 to 3.
            var model = new SlotModel(slotModels[i + 1].SlotNumber, slotModels[i + 1].NewFlg, slotModels[i + 1].Name,
                slotModels[i + 1].UpdateDate);
            models.Add(model);
            _slotPresenters[i].Init(model);
        }
        // The menu receives the models in presenter order, along with the observers that send save
        // and load requests back to the caller.
        _slotMenuPresenter.Init(new SlotMenuModel(models, onSaveAvatarSet, onLoadAvatarSet));
        
        ViewPreped();
    }

    public override void OnAndroidBackButton()
    {
        // The back key uses the menu's close handler so it behaves the same as the close button.
        _slotMenuPresenter.OnClickCloseButton();
    }
}
