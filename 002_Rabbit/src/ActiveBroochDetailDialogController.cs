/*
 * Shows a dialog listing the brooches whose ids arrive through SetData. Before it appears, the
 * dialog hides the debug button and sets the title. It then shows either an empty message or one
 * view per id, sorted by ascending id, under the table. Finally it lays out the table and resets
 * the scroll position.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ActiveBroochDetailDialogController : BaseDialogController
{
	[SerializeField] UIScrollView scrollView;
	[SerializeField] UITable table;
	[SerializeField] UILabel emptyLabel;
	[SerializeField] GameObject debugButton;

	IEnumerable<int> activeBroochIds;

	public override string Path { get { return "Prefabs/Dialog/Live/ActiveBroochDetailDialog"; } }

	public override DialogController SetData(params object[] args)
	{
		activeBroochIds = GetArgs<IEnumerable<int>>(0, args);

		return this;
	}

	protected override void ViewActionWillApper()
	{
		debugButton.SafeActive(false);

		lblTitle.SetLabel(MST_MESSAGE.LIVE.BROOCH_ACTIVE_DETAIL_TITLE);
		// A null id set and an empty one both take the empty-message path, so CreateElement never
		// sees them.
		if (activeBroochIds == null || !activeBroochIds.Any())
		{
			emptyLabel.SetLabel(MST_MESSAGE.LIVE.BROOCH_ACTIVE_DETAIL_EMPTY);
		}
		else
		{
			CreateElement();
		}

		Reposition();

		base.ViewActionWillApper();
	}

	void CreateElement()
	{
		activeBroochIds
			.OrderBy(e => e)
			.Select(e => Cache.mst.Brooch[e])
			.Select(e => new { Id = e.BroochId, Skill = Cache.mst.GetSkillViewData(e) } )
			.Foreach(e => {
				var view = PrefabBehaviour.Load<ActiveBroochDataView>(PREFAB_PATH.PARTS.LIVE.ACTIVE_BROOCH, table.transform);
				view.Init(e.Id, e.Skill);
				view.ViewWillApper();
			});

		Reposition();
	}

	void Reposition()
	{
		table.Reposition();
		scrollView.ResetPosition();
	}

	public void OnShowStatusUpValue()
	{
		// UIにないので処理しない
	}
}
