/*
 * Builds the looping home banner carousel from cached info banners whose open period includes now.
 * Each banner is loaded as a prefab under the loop container and paired with its OnBanner handler.
 * When exactly two qualify, a second copy of each is appended. Repeated infoIds set the loop's
 * sameBannerFlg before the loop is initialised with the pointer prefab, and the left and right
 * buttons play a sound and step the loop.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HomeBannerComponent : ContentsBehaviour
{
	public Transform					trBannerParent;
	public LoopContents					loopContens;

	public Transform					trBnaaerPositonX;			// バナーを配置するおおもとの座標 .localPosition で指定

	public Transform					trSpecialEventBannerParent; //スペシャルイベントバナー配置箇所

    public GameObject objArrow;

	// ===============================================  public methods  ================================================ //
	public void CreateBannerInfoData( )
	{
		// 広告バナーの配置位置をここで設定する
		loopContens.transform.localPosition = new Vector3( trBnaaerPositonX.localPosition.x, loopContens.transform.localPosition.y, trBnaaerPositonX.localPosition.z );

        // 広告情報を取得する
        List<LoopContentInfo> adContentsInfo 				= new List<LoopContentInfo>();
		List<SysInfoBannerData> createBannerData 			= new List<SysInfoBannerData>( );
		foreach( KeyValuePair<int, SysInfoBannerData> data in Cache.sysinfo.infoBanner )
		{
			// Banners outside their open/close window are skipped entirely.
			if( AppDateTime.IsWithIn( data.Value.openDate, data.Value.closeDate ) )
			{
				// 常設配置用の広告バナーを先に配置しておく
				BannerDataView bannerView = PrefabBehaviour.Load<BannerDataView> (PREFAB_PATH.PARTS.BANNER.HOME_BANNER , loopContens.transform, data.Value.bannerId.ToString () );
				bannerView.Init( data.Value );
				bannerView.ViewWillApper();

				adContentsInfo.Add (new LoopContentInfo( bannerView.gameObject, bannerView.OnBanner ));

				// ソートをしたいので、需要のある広告だけ保存しておく
				createBannerData.Add( data.Value );
            }
		}

        // With exactly two banners A and B, both are loaded again in the same order, giving A, B,
        // A, B.
        if (adContentsInfo.Count == 2)
        {
            foreach (SysInfoBannerData data in createBannerData)
            {
                // 表示する広告を生成する
                BannerDataView bannerView = PrefabBehaviour.Load<BannerDataView>(PREFAB_PATH.PARTS.BANNER.HOME_BANNER, loopContens.transform, data.bannerId.ToString());
                bannerView.Init(data);
                bannerView.ViewWillApper();

                adContentsInfo.Add(new LoopContentInfo(bannerView.gameObject, bannerView.OnBanner));
            }
        }

        if (objArrow != null)
        {
            // The arrow is hidden only when exactly one banner exists; with zero or two or more it
            // is shown.
            UtilComponent.SetActive(objArrow, adContentsInfo.Count != 1);
        }

        // 広告をセットして 開始
        GameObject bannderPointer = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.CHARA.POINTER);
        // 同一広告帯の判定(このクラス内で広告コンテクストを生成したのち ループコンポーネントにセットするまでの間に行う必要があるためここの場所で生成する)
        {
            // Each infoId is recorded on first sight, and any later repeat marks the banner set as
            // containing the same banner.
            ArrayList adIds = new ArrayList(adContentsInfo.ToArray().Length);
            foreach (LoopContentInfo adContents in adContentsInfo.ToArray())
            {
                BannerDataView bannerView = adContents.contentObj.GetComponent<BannerDataView>();
                if (bannerView == null)
                {
                    break;
                }

                if (!adIds.Contains(bannerView.mInfoData.infoId))
                {
                    adIds.Add(bannerView.mInfoData.infoId);
                }
                else
                {
                    // The flag is only ever set to true here, so after the two-banner duplication
                    // above it is always set.
                    loopContens.sameBannerFlg = true;
                }

            }
        }

        loopContens.Init (adContentsInfo.ToArray(), bannderPointer);

    }

    public void OnBannerLeftButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

        // Steps the loop back by one; OnBannerRightButton steps it forward.
        loopContens.Preb();
    }

    public void OnBannerRightButton()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

        loopContens.Next();
    }
}
