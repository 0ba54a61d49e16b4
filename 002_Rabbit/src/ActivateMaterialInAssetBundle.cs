/*
 * Once at start, re-resolves the renderer's material shader by name through Shader.Find and, if it
 * is found, assigns it to either the shared material or a per-renderer material instance,
 * optionally overriding the render queue as well.
 */
using UnityEngine;

public class ActivateMaterialInAssetBundle : ContentsBehaviour
{
	void Start()
	{
		renderer = GetComponent<Renderer>();
		
		var shaderName = renderer.sharedMaterial.shader.name;
		var shader = Shader.Find(shaderName);
		if(shader == null)
			return;
			
		if(isSharedMaterial)
		{
			renderer.sharedMaterial.shader = shader;
		}
		else
		{
			renderer.material.shader = shader;
		}
		if (overrideRQueue)
		{
			if (isSharedMaterial)
			{
				renderer.sharedMaterial.renderQueue = rQueue;
			}
			else
			{
				renderer.material.renderQueue = rQueue;
			}
		}
	}
	
	[SerializeField]
	private bool isSharedMaterial = true;

	[SerializeField]
	private bool overrideRQueue = false;

	[SerializeField]
	private int rQueue = 0;

	private Renderer renderer = null;
}
