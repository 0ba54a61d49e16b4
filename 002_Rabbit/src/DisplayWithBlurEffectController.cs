/*
 * Pushes the inspector's blur amount and threshold ratio into a mesh renderer's material and
 * copies OrderInLayer to the renderer's sorting order every frame, in edit mode too. Cached copies
 * of the last values sent mean SetFloat is called only when a value changes.
 */
using UnityEngine;

[ExecuteInEditMode]

public class DisplayWithBlurEffectController : MonoBehaviour {
	public MeshRenderer TargetMeshRenderer;
	public int OrderInLayer;

	[SerializeField, Range(0, 1)]
	public float BlurAmount = 1;
	[SerializeField, Range(0, 1)]
	public float ThresholdRatio = 0.1f;

	/// <summary>
	/// -1 lies outside the inspector's 0 to 1 range, so the first SetParam sends both floats.
	/// </summary>
	float nowBlurAmount = -1;
	float nowThresholdRatio = -1;
	
	Material targetMaterial {
		get {
			if (TargetMeshRenderer != null) {
				// In play mode .material gives a per-renderer instance. In the editor
				// sharedMaterial is used, so changes there edit the material asset itself.
				if (Application.isPlaying == true) {
					return TargetMeshRenderer.material;
				} else {
					return TargetMeshRenderer.sharedMaterial;
				}
			}
			return null;
		}
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (targetMaterial == null) {
			return;
		}
		SetParam();
	}

	private void SetParam () {
		//ぼかし具合
		if (nowBlurAmount != BlurAmount) {
			targetMaterial.SetFloat("_BlurAmount",BlurAmount);
			nowBlurAmount = BlurAmount;
		}

		//しきい値
		if (nowThresholdRatio != ThresholdRatio) {
			targetMaterial.SetFloat("_ThresholdRatio",ThresholdRatio);
			nowThresholdRatio = ThresholdRatio;
		}
		
		//描画順更新
		TargetMeshRenderer.sortingOrder = OrderInLayer;
	}
}
