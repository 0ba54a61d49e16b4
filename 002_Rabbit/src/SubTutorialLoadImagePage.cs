/*
 * Shows one image page from master data. It loads the image named by filePath, starts the base
 * fade-in with the end callback, and plays the sound effect whose id is stored under the "se"
 * param key when that key is present.
 */
using UnityEngine;

public class SubTutorialLoadImagePage : SubTutorialObjectBase
{
	//画像を乗せる瓶
	public GameImageView gameImageview = null;

	//--------------------------------------------
    // 公開メソッド
    //--------------------------------------------
	public void InitLoadImage(MstSubTutorialData subTutorialData, System.Action endAction)
	{
        string imageName = subTutorialData.filePath;
        gameImageview.LoadImageName(imageName, false);
        InitPage(endAction);
        
        if (subTutorialData.param.ContainsKey("se"))
        {
            int id = (int)subTutorialData.param["se"];
            AppDebug.Log("playSe:" + id);
            AppMgrs.audio.PlaySe(id);
        }
    }
}
