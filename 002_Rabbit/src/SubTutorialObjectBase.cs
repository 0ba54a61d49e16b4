/*
 * Shared fade and close lifecycle for sub-tutorial pages. When an AnimatedAlpha is attached,
 * InitPage starts it at zero in APEAR, and Update raises the alpha until the state returns to
 * STAY. OnClosePage switches to HIDE, which lowers the alpha to END. END calls EndHide, which runs
 * the stored callback and destroys the GameObject. Without an AnimatedAlpha, closing calls EndHide
 * at once.
 */
using UnityEngine;

public class SubTutorialObjectBase : PrefabBehaviour
{
	public enum STATE
	{
		STAY,
		APEAR,
		HIDE,
		END,
	}

	protected STATE state = STATE.STAY;

	public float apearSpeed = 2f;
	public float endSpeed = 2f;

	public AnimatedAlpha animatedAlpha;

	protected System.Action endAction = null;

    //--------------------------------------------
    // 公開メソッド
    //--------------------------------------------
	public void InitPage(System.Action endAction)
	{
		if (animatedAlpha != null)
		{
            animatedAlpha.alpha = 0f;
            state = STATE.APEAR;
		}

        this.endAction = endAction;
    }

    /// <summary>
    /// Hides the inherited Update. Subclasses override this method and must call base.Update to
    /// keep the page fade and close running.
    /// </summary>
    new public virtual void Update()
    {
        UpdateImageAlpha(animatedAlpha);
    }
    
    protected void UpdateImageAlpha(AnimatedAlpha animAlpha)
    {
		if (animAlpha == null)
		{
			return;
		}

		float nowAlpha = animAlpha.alpha;

        switch (state)
        {
            case STATE.APEAR:
                if (nowAlpha < 1f)
                {
                    // With apearSpeed 2, a fade from 0 takes about half a second.
                    nowAlpha += Time.deltaTime * apearSpeed;

                    if (nowAlpha >= 1f)
                    {
                        state = STATE.STAY;
                        nowAlpha = 1f;
                    }
					animAlpha.alpha = nowAlpha;
                }
                break;

            case STATE.STAY:
                break;

            case STATE.HIDE:
                if (nowAlpha > 0)
                {
                    nowAlpha -= Time.deltaTime * endSpeed;

                    if (nowAlpha <= 0)
                    {
                        state = STATE.END;
                        nowAlpha = 0f;
                    }
					animAlpha.alpha = nowAlpha;
                }
                else
                {
                    // Already transparent, so the end runs on the next frame without fading.
                    state = STATE.END;
                }
                break;

            case STATE.END:
                EndHide();
                // Returning to STAY keeps EndHide from running again on later frames before the
                // deferred Destroy takes effect.
                state = STATE.STAY;
                break;
        }
    }
    
	public void OnClosePage()
	{
		if (animatedAlpha != null)
		{
			state = STATE.HIDE;
		}
		else
		{
            // With no alpha to fade, the callback runs and the object is destroyed immediately.
            EndHide();
		}
	}

	protected virtual void EndHide()
	{
        if (endAction != null)
        {
            endAction();
        }
        Destroy(gameObject);
	}
}
