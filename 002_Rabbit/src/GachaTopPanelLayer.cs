/*
 * Holds the gacha top panel's inspector-assigned UI references. It also holds the state
 * GachaTopPanelController shares between its API callbacks, Update and button handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class GachaTopPanelLayer : PanelController {
	//--- UnityEngine -----------------------------------
	public UIGrid gachaListParent;
	public ScrollPointComponent scrollPoint;
	public SpriteSwitchingComponent scrollItemBase;
	public UICenterOnChild centerOnChild;
	public UIScrollView scrollView;
	public TweenAlpha twProbButton;
	public UIWidget widgetProbButton;
	public BoxCollider boxColliderProbButton;
	public GameObject leftArrow;
	public GameObject rightArrow;
	// 以下複数がアクティブになるのを防ぐためにボックスでくくってる
	[Header("Kinako")]
	public GameObject objKinako;
	public UISprite spKinakoEye;
	public UILabel lblBoardText;
	public Transform trParent;
	public LoopContents loopContents;
	public Transform trPositonX;
	public ItemDataComponent boardBase;
	public TweenHeight twBoardHeight;
	public TweenPosition twBoardPosition;
	public TweenScale twBoardScale;
	public TweenHeight twBoardTextHeight;
	[Header("purin")]
	public GameObject objPurine;
	public UILabel lblSP;
	//--- protected -------------------------------------
	protected UICenterOnChild gachaListCenterOnChild;
	protected GameObject activeObj;
	/// <summary>
	/// Display index of the centered view; set by Update and stepped by OnArrow.
	/// </summary>
	protected int activeGachaGroupDataViewIndex;
	protected GachaGroupDataView activeGachaGroupDataView;
	protected bool isOpenEventGacha;
	protected List<GachaData> eventGachaGroupList;
	/// <summary>
	/// Maps gacha group id to its entries; filled by the Add methods before any view is built.
	/// </summary>
	protected IDictionary<int, List<GachaData>> gachaGroupList = new Dictionary<int, List<GachaData>>();
	/// <summary>
	/// Maps display index to the view built for it in CreateGachaGroup.
	/// </summary>
	protected IDictionary<int, GachaGroupDataView> gachaGroupDict = new Dictionary<int, GachaGroupDataView>();
	/// <summary>
	/// Timer for the event board rotation, read and reset under the name "eventBoard".
	/// </summary>
	protected TimeMeasurement timeMeasurement = new TimeMeasurement();
}
