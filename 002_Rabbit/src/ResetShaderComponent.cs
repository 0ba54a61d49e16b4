/*
 * Reassigns the shader of a renderer's material, or of all its materials, by looking up a shader
 * with the same name through Shader.Find on Start. The mode field selects one material or all of
 * them, and useSharedMaterial chooses between the shared assets and the renderer's own instances.
 */
using UnityEngine;
using System.Linq;

public class ResetShaderComponent : MonoBehaviour {
	[SerializeField]private ResetMode resetMode = ResetMode.None;
	[SerializeField]private bool useSharedMaterial = false;
	[SerializeField]private Renderer targetRenderer;
	void Start () {
		if (targetRenderer == null) {
			// Falls back to a renderer on this object; without one nothing is done.
			targetRenderer = GetComponent<Renderer>();
		}
		if (targetRenderer == null) {
			return;
		}
		switch (resetMode) {
			case ResetMode.Single:
				// Unity's material and materials properties give per-renderer instances, while the
				// shared variants change the asset used by every renderer that shares it.
				if (useSharedMaterial) {
					ResetShader(targetRenderer.sharedMaterial);
				} else {
					ResetShader(targetRenderer.material);
				}
				break;
			case ResetMode.Multiple:
				if (useSharedMaterial) {
					ResetShaders(targetRenderer.sharedMaterials);
				} else {
					ResetShaders(targetRenderer.materials);
				}
				break;
		}
    	
	}

	void ResetShaders(Material[] mats) {
		if (mats == null) {
			return;
		}
		mats.Foreach(ResetShader);
	}
	void ResetShader(Material mat) {
		if (mat == null) {
			return;
		}
		mat.shader = Shader.Find(mat.shader.name);
	}
	public enum ResetMode {
		None,
		Single,
		Multiple
	}
}
