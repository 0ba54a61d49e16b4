/*
 * Fills one staff roll entry from master data. Init starts a coroutine that sets the text and
 * shows or hides the image. It then waits for the image to load plus half a second, repositions
 * the table, and adds the label and image heights to objHight before setting isActive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RollItemObject : PrefabBehaviour
{
	//表示文章label
	public UILabel lblText;
	//画像
	public GameImageView imageView;
	
	public UITable tableItem;

	//マスタ
	public MstEndingStaffRollData mEndingStaffRoll;

	//アクティブかどうか
	public bool isActive;
	
	//オブジェクトの高さ
	public int objHight;
	

	public void Init( MstEndingStaffRollData mEndingStaffRoll )
	{
		this.mEndingStaffRoll = mEndingStaffRoll;
		
		StartCoroutine( SetRollObject() );
	}
	
	IEnumerator SetRollObject()
	{
		UtilComponent.SetLabel(lblText,mEndingStaffRoll.text);

		   
		// An empty or null image name hides the image and leaves its height out of objHight.
		if( mEndingStaffRoll.imageName != "" && mEndingStaffRoll.imageName != null )
		{
		UtilComponent.SetActive( imageView.gameObject, true );
		    // aspectType 0 stretches the image to fit; any other value keeps both aspects without
		    // fitting.
		    bool b = (mEndingStaffRoll.aspectType == 0)? true : false;
		    if(b == true){
			imageView.keepAspect = ImageComponent.KEEP_ASPECT.NONE;
		        imageView.isFitSize = true;
		    }else{
			imageView.keepAspect = ImageComponent.KEEP_ASPECT.BOTH;
			imageView.isFitSize = false;

		    }

		    //縦長か横長
		    imageView.LoadImageName( mEndingStaffRoll.imageName );
		}
		else
		{
		    UtilComponent.SetActive( imageView.gameObject, false );
		}
		   

		
		List<ImageComponent> imgComps = new List<ImageComponent>();
		imgComps.Add(imageView);
		
		// The list holds only imageView, even when it is hidden.
		yield return ImageComponent.WaitForImageLoading( imgComps.ToArray() );

		//一応タフタスメモリオーバー対策
		yield return new WaitForSeconds(0.5f);
		tableItem.Reposition();
		
		
		// Adds to the existing value, so a nonzero inspector value carries into the total.
		objHight += lblText.height;
		
		if( mEndingStaffRoll.imageName != "" && mEndingStaffRoll.imageName != null )
		{
			objHight += imageView.texture.height;
		}
		   
		// Set only after the heights are added, so a reader polling it sees objHight complete.
		isActive = true;


		
	}
	//テーブル位置を調整するタイプのため
	IEnumerator SetTextType()
	{
		yield return null;
		
		switch( mEndingStaffRoll.rollType )
		{
		case 1:
			AppDebug.LogError("1");
			break;
		case 2:
			AppDebug.LogError("2");
			
			lblText.pivot = UIWidget.Pivot.Left;
			lblText.width = 450;
			tableItem.pivot = UIWidget.Pivot.Left;
			
			break;
		case 3:
			AppDebug.LogError("3");
			
			lblText.pivot = UIWidget.Pivot.Right;
			lblText.width = 450;
			tableItem.pivot = UIWidget.Pivot.Right;			
			break;
		}
	}
}
