/*
 * Fills the detail panel for non-idol avatars from its model. Init subscribes to name,
 * description, attributes and rarity, and each subscription skips the first value, so only later
 * changes redraw. Each subscription lasts as long as this component. Attribute rows and rarity
 * stars are rebuilt in coroutines: children go back to their pools, a frame passes, new entries
 * are rented, and the container is hidden for one frame before it is shown again and flagged for
 * layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Helper.Hall.TopAndPreview;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
	public class NormalAvatarDetailPresenter : MonoBehaviour
	{
		#region Field
		[SerializeField]
		private UILabel _name = null;

		[SerializeField]
		private UITable _attributeTable = null;

		[SerializeField]
		private UIGrid _rareGrid = null;

		[SerializeField]
		private UILabel _description = null;

		[SerializeField]
		private AttributePool _attributePool = null;

		[SerializeField]
		private RarePool _rarePool = null;

		private NormalAvatarDetailMdoel _normalAvatarDetailModel = null;
		#endregion

		#region Method
		public void Init(NormalAvatarDetailMdoel normalAvatarDetailModel)
		{	
			_normalAvatarDetailModel = normalAvatarDetailModel;

			_normalAvatarDetailModel.Name.Skip(1).Subscribe(e => 
			{
				_name.text = e;
			}).AddTo(this);

			_normalAvatarDetailModel.Description.Skip(1).Subscribe(e =>
			{
				_description.text = e;
			}).AddTo(this);

			_normalAvatarDetailModel.AttributeDataList.Skip(1).Subscribe(e => 
			{
				StartCoroutine(OnAttributeChangedCoroutine(e));
			}).AddTo(this);

			_normalAvatarDetailModel.Rare.Skip(1).Subscribe(e => 
			{
				StartCoroutine(OnRareChangedCoroutine(e));
			}).AddTo(this);
		}

		private IEnumerator OnAttributeChangedCoroutine(List<AttributeData> attributeDataList)
		{
			// Old rows are handed straight back to the pool. Unlike the rare grid below,
			// RemoveChild is not called on them first.
			_attributeTable.GetChildList().ForEach(_attributePool.Return);
			yield return null;

			attributeDataList.ForEach(e =>
			{
				var attribute = _attributePool.Rent(e);
				attribute.SetParent(_attributeTable.transform, false);
				attribute.localScale = Vector3.one;
				_attributeTable.Reposition();
			});

			_attributeTable.gameObject.SetActive(false);
			yield return null;

			_attributeTable.gameObject.SetActive(true);
			// Setting repositionNow leaves the layout to the table's next update instead of doing
			// it here.
			_attributeTable.repositionNow = true;
		}

		private IEnumerator OnRareChangedCoroutine(int rare)
		{
			_rareGrid.GetChildList().ForEach(e => 
			{
				_rareGrid.RemoveChild(e);
				_rarePool.Return(e);
			});
			yield return null;

		
			// One star per rarity point: rare 3 rents three icons, and rare 0 or below leaves the
			// grid empty.
			for(var i = 0; i < rare; i++)
			{
				var rareIcon = _rarePool.Rent();
				_rareGrid.AddChild(rareIcon);
				rareIcon.localScale = Vector3.one;
			}

			_rareGrid.gameObject.SetActive(false);
			yield return null;

			_rareGrid.gameObject.SetActive(true);
			_rareGrid.repositionNow = true;
		}
		#endregion
	}
}
