/*
 * One selectable character card. InitCardOne stores the card data, type and selection callback,
 * loads the character image into the card and shadow views, starts the black overlay transparent,
 * and sizes the BoxCollider to the card texture. OnClick reports the type to the callback. Each
 * frame, Update moves the overlay toward 0 while active and toward maxBlackAlpha after
 * SetActivate(false).
 */
using UnityEngine;
using System;

public class TutorialCharactorSelectCardOne : ContentsBehaviour
{
    public GameImageView myCard;

    public GameImageView myShadow;

    public MstCharaData cardData
    {
        get;
        private set;
    }

    public int charaType
    {
        get;
        private set;
    }

    private BoxCollider myColider;

    // カードを選択できないようにする為の黒半透明
    public GameObject blackObject;
    private UIWidget blackWidget;
    public float maxBlackAlpha = 0.5f;

    private bool isActive;

    private Action<int> selectAction;
	
	public void InitCardOne(MstCharaData cardData, int charaType, Action<int> selectAction)
    {
		this.cardData = cardData;
        this.charaType = charaType;
		this.selectAction = selectAction;
		
		if (myCard != null)
        {
            // Anchors the card texture to the main camera before the image loads.
            myCard.texture.SetAnchor(Camera.main.gameObject);
            myCard.LoadCharaImage(cardData.charaId);
        }

		if (myShadow != null)
        {
            myShadow.LoadCharaImage(cardData.charaId);
        }

        // 黒半透明の初期化
		UtilComponent.SetActive(blackObject, true);

		if (blackObject != null) {
			blackWidget = blackObject.GetComponent<UIWidget>();
		}

		// isActive starts true only when the overlay widget exists; without the widget, Update
		// returns at once.
		if (blackWidget != null) {
            blackWidget.alpha = 0f;
            isActive = true;
		}

        InitColider();
    }

    private void InitColider()
    {
		myColider = GetComponent<BoxCollider>();

		// If the collider, the card or its texture is missing, the collider size is left
		// unchanged.
		if (myColider == null || myCard == null || myCard.texture == null)
		{
			return;
		}

		Vector2 targetSize = myCard.texture.localSize;

		myColider.size = new Vector3(targetSize.x, targetSize.y, 1);
    }

	public void OnClick()
    {
        if (selectAction == null)
        {
            return;
        }

        selectAction(charaType);
    }

    public void SetActivate(bool isActive)
    {
        this.isActive = isActive;
    }

	new public void Update()
    {
        if (blackWidget == null)
        {
            return;
        }

        float nowAlpha = blackWidget.alpha;

        if (isActive)
        {
            if (nowAlpha > 0)
            {
                // Fades at one alpha unit per second, so clearing from the default 0.5 takes half
                // a second.
                nowAlpha -= Time.deltaTime;

                if (nowAlpha <= 0)
                {
                    nowAlpha = 0;
                }
                blackWidget.alpha = nowAlpha;
            }
        }
        else
        {
            // Deactivated cards darken up to maxBlackAlpha and stop there.
            if (nowAlpha < maxBlackAlpha)
            {
                nowAlpha += Time.deltaTime;

                if (nowAlpha >= maxBlackAlpha)
                {
                    nowAlpha = maxBlackAlpha;
                }

                blackWidget.alpha = nowAlpha;
            }
        }
    }
}
