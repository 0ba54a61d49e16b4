/*
 * Shows the note map's header: three stat labels (shout, beat, melody), each formatted through
 * FORMAT_ADD_VALUE, plus the note title and an info button whose visibility follows the model.
 * Subscriptions are made before model.Initialize, and the status-detail caption is set from a
 * fixed message afterwards.
 */
using System;
using Rabbit.Model.RabbitNote.Map;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.RabbitNote.Map
{
	/// <summary>
	/// ヘッダーのプレゼンター.
	/// </summary>
	public class HeaderPresenter : MonoBehaviour
	{
		[SerializeField]
		private UILabel lblShout;

		[SerializeField]
		private UILabel lblBeat;

		[SerializeField]
		private UILabel lblMelody;

		[SerializeField]
		private UILabel lblNoteTitle;

		[SerializeField]
		private UILabel lblStatusDetail;

		[SerializeField]
		private UISprite sprInfoButton;

		[SerializeField]
		private BoxCollider boxCollider;

		/// <summary>
		/// Kept so that OnInfoButton can read the model's dictionary after Initialize.
		/// </summary>
		private IHeaderModel model;

		public void Initialize(IHeaderModel model)
		{
			this.model = model;

			model.Shout
				.Subscribe(shout => 
					{
						// The same format string is used for all three stats, so each label shows
						// its value in the same style.
						lblShout.text = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_ADD_VALUE, shout);
					})
					.AddTo(this.gameObject);

			model.Beat
				.Subscribe(beat => 
					{
						lblBeat.text = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_ADD_VALUE, beat);
					})
					.AddTo(this.gameObject);

			model.Melody
				.Subscribe(melody => 
					{
						lblMelody.text = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_ADD_VALUE, melody);
					})
					.AddTo(this.gameObject);

			model.DisplayInfoButton
				.Subscribe(isActive => 
					{
						sprInfoButton.gameObject.SetActive(isActive);
					})
					.AddTo(this.gameObject);

			model.NoteTitle
				.Subscribe(title => 
					{
						lblNoteTitle.text = title;
					})
					.AddTo(this.gameObject);

			model.Initialize();

			lblStatusDetail.text = MST_MESSAGE.RABBIT_NOTE.STATUS_DETAIL;
		}

		public void OnInfoButton()
		{
			// The button is ignored while the scene manager reports a process in progress.
			// Otherwise it plays the DONE sound effect and opens UpStatusCheckDialogController
			// with the model's dictionary.
			if (AppMgrs.scene.IsProcess())
				return;

			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
			DialogManager.Show<UpStatusCheckDialogController>().SetData(this.model.GetDictionary());
		}
	}
}
