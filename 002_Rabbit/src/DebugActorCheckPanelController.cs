/*
 * Lets a debug user enter an actor id, downloads and binds that actor's CPK archive, then builds
 * one face preview for each face entry the master cache holds for that actor and starts their eye
 * and mouth animations. OnSearchButton clears the old previews and calls ActorImageDownLoad, whose
 * downloader callback starts the CreateActorImage coroutine. The dl field is shared between them:
 * CreateActorImage waits on the downloader that ActorImageDownLoad created, so it can only run
 * after that call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DebugActorCheckPanelController : PanelController
{
	public Transform trActorParent;
	public UIGrid gridActor;
	public UIInput inputSearchActorId;

	/// <summary>
	/// Set by ActorImageDownLoad and read by CreateActorImage; each new search replaces it.
	/// </summary>
	ResourceDownLoad dl = null;

	public void OnSearchButton()
	{
		// The label text must parse as an int for int.Parse; an id of 0 is treated as no search.
		int searchActorId = int.Parse(inputSearchActorId.label.text);

		if (searchActorId == 0) {
			return;
		}

		// Old previews are destroyed before the new download so results from two searches don't
		// mix in the grid.
		OnDelete();

		ActorImageDownLoad(searchActorId);

	}

	void ActorImageDownLoad (int searchActorId)
	{

		string cpkFileName = string.Format(APP_DEFINE.FILE.FORMAT_CPK_CHARA_ACTOR,searchActorId);

		// The first delegate, given to the downloader, binds the CPK as TEMP and only then starts
		// the coroutine, so the archive is bound before any preview is built.
		dl = new ResourceDownLoad (delegate(AccessKeeper accessKeeper) {
			AppMgrs.fileCri.BindCpk(cpkFileName,delegate {StartCoroutine(CreateActorImage(searchActorId));}, null, CriFileManager.BIND_TYPE.TEMP);
		},delegate(Access access) {});

		dl.AddCpk(cpkFileName, CriFileManager.BIND_TYPE.TEMP);

		AppMgrs.access.AccessKeeperSet(dl, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	IEnumerator CreateActorImage (int searchActorId)
	{
		APP_DEFINE.FILE.RESOURCE_TYPE[] resourceTypes = new APP_DEFINE.FILE.RESOURCE_TYPE[] {
			APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACF,
			APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB,
			APP_DEFINE.FILE.RESOURCE_TYPE.CRI_CPK,
		};

		// Waits until the background reads of ACF, ACB and CPK resources on dl have finished.
		yield return StartCoroutine(dl.WaitForReadBackground(resourceTypes));

		List<DebugActorCharaDataView> viewActorDic = new List<DebugActorCharaDataView>();

		foreach (KeyValuePair<int, Dictionary<int, MstCharaFaceData>> kvpFace in Cache.mst.charaFace) {
			// Only the entry keyed by the searched actor id is used; an actor with three face
			// entries gets three previews.
			if (kvpFace.Key != searchActorId) {
				continue;
			}

			foreach (KeyValuePair<int, MstCharaFaceData> kvpPart in kvpFace.Value) {

				DebugActorCharaDataView actorChara;
				actorChara = PrefabBehaviour.Load<DebugActorCharaDataView>(PREFAB_PATH.PARTS.DEBUG.DEBUG_ACTOR_CHARA,trActorParent);

				actorChara.Init(searchActorId, kvpPart.Value.faceType);

				actorChara.eyeAnimation.Init(searchActorId, kvpPart.Value.faceType);
				actorChara.mouthAnimation.Init(searchActorId, kvpPart.Value.faceType);
				viewActorDic.Add(actorChara);

				actorChara.ViewWillApper();


			}
		}
		// One frame passes so the new children exist before the grid lays them out, and another
		// passes after Reposition before the animations play.
		yield return null;

		gridActor.Reposition();
		yield return null;

		foreach (DebugActorCharaDataView actorChara in viewActorDic) {
			actorChara.eyeAnimation.Play ();
			actorChara.mouthAnimation.Play ();
		}
	}

	public void OnDelete()
	{
		UtilComponent.DestroyChildren(trActorParent);
	}

}
