/*
 * Pushes a clamped field onto sibling components in LateUpdate, both in the editor and in play.
 * AnimatedCriVolume sets the volume of a movie controller and an audio source. AnimatedFillAmount
 * sets the fill amount of a UISprite and a UITexture.
 */
using UnityEngine;

namespace WelvoTo.NGUI
{
	[ExecuteInEditMode]
	public class AnimatedCriVolume : MonoBehaviour
	{
		[SerializeField] 
		private CriManaMovieController mCriManaPlayer = null;

		[SerializeField] 
		private CriAtomSource mCriAtomSource = null;

		[SerializeField, Range(0, 1)] private float volume = 1;

		void OnEnable()
		{
			// The serialized references are replaced by the components found on this GameObject,
			// and the value is applied at once.
			mCriManaPlayer = GetComponent<CriManaMovieController>();
			mCriAtomSource = GetComponent<CriAtomSource>();
			LateUpdate();
		}

		void LateUpdate(){
			if (mCriManaPlayer != null) {
				mCriManaPlayer.player.SetVolume (volume);
			}

			if (mCriAtomSource != null) {
				mCriAtomSource.volume = volume;
			}
		}
	}
	
	[ExecuteInEditMode]
	public class AnimatedFillAmount : MonoBehaviour
	{
		UISprite	sprite = null;
		UITexture	texture = null;

		[SerializeField, Range(0, 1)] private float fillAmount = 1f;

		public float FillAmount{
			// Clamps to 0..1; for example, 1.3 becomes 1 and -0.2 becomes 0.
			set{ 	if(value > 1f){	
					fillAmount = 1f;
				} else if(value < 0) {
					fillAmount = 0f;	
				} else  {
					fillAmount = value;
				}
			}
		}

		void OnEnable()
		{
			sprite = GetComponent<UISprite>();
			texture = GetComponent<UITexture>();
			LateUpdate();
		}

		void LateUpdate(){
			if (sprite != null) {
				sprite.fillAmount = fillAmount;
			}
			if (texture != null) {
				texture.fillAmount = fillAmount;
			}

		}
	}
}
