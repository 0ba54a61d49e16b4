/*
 * Lists sample sets. Prep gives the presenter a fresh SampleSetListModel. One frame after the show
 * animation starts, the presenter is told it is prepared. Decide runs the decide action and closes
 * the dialog only while readEndObject is active.
 */
using Rabbit.Presenter.Hall.Shop;
using UniRx;
using UnityEngine;

public class HallSampleSetDialogController : BaseDialogController
{
    [Space] [SerializeField] private SampleSetListPresenter _sampleSetListPresenter = default;
    
    [SerializeField]
    private GameObject readEndObject;
    
    public override string Path { get { return "Prefabs/Dialog/Hall/HallSampleSetDialog"; } }

    protected override void ViewActionPrep()
    {
        Rabbit.Model.Hall.Shop.SampleSetListModel model = new Rabbit.Model.Hall.Shop.SampleSetListModel();
        _sampleSetListPresenter.Init(model);
        
        ViewPreped();
    }
    public override void PlayShowAnimation()
    {
        base.PlayShowAnimation();

        // Delayed by one frame so Preped runs after the base show animation has begun.
        CallbackWaitForFrame(()=>
        {
            _sampleSetListPresenter.Preped();
        }, 1);
    }
    public override void OnDecideButton()
    {
        // Ignored while the dialog is not showing.
        if (!IsShowing) { return; }

        if (decideAction != null)
        {
            decideAction();
        }
        if (readEndObject.activeSelf)
        {
            Hide();
        }
    }
}
