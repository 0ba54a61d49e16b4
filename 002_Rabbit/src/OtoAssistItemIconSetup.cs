/*
 * Sets up the visuals of an assist item icon from its id: it loads the item image into the view
 * and picks a label message by id. Every physics step, FixedUpdate copies the view sprite's alpha
 * onto the label, so the text fades together with the icon.
 */
using UnityEngine;

[RequireComponent(typeof(OtoAssistItemIcon))]
public class OtoAssistItemIconSetup : MonoBehaviour
{
	[SerializeField]
	GameImageView _view;

	[SerializeField]
	UILabel _label;

	public void Init(int assistItemId)
	{
		if(_view != null)
		{
			_view.LoadItemImage(assistItemId);
		}

		if(_label != null)
		{
			// Ids outside this switch leave the label text unchanged; ids 31 to 33 share one
			// message.
			switch(assistItemId)
			{
				case 21:
					UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.ASSIST_START);
					break;
				case 22:
					UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.ASSIST_CHORUS);
					break;
				case 23:
					UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.ASSIST_LANE);
					break;
				case 31:
				case 32:
				case 33:
					UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.ASSIST_CHANGE);
					break;
				case 11:
					UtilComponent.SetLabel(_label, MST_MESSAGE.LIVE.ASSIST_SCORE);
					break;
			}
		}
	}

	void FixedUpdate()
	{
		if(_view != null && _label != null)
		{
			// The as cast yields null when the view's renderer is not a SpriteRenderer, which
			// skips the alpha copy.
			SpriteRenderer sprite = _view.GetComponent<Renderer>() as SpriteRenderer;
			if(sprite != null)
			{
				_label.alpha = sprite.color.a;
			}
		}		
	}
}
