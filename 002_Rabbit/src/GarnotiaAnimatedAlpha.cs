/*
 * Keeps one attached target's alpha at alpha × fade, recomputed every frame and also in the
 * editor. Awake picks the targets once; Reflect writes to the first usable one in widget, sprite,
 * material order and skips the write when the value already matches.
 */
using UnityEngine;

/// <summary>
/// Applies alpha * fade to the attached widget, sprite or material.
/// </summary>

[ExecuteInEditMode]
public class OtoAnimatedAlpha : MonoBehaviour
{
	protected UIWidget _widget;
	protected Material _material;
	protected SpriteRenderer _sprite;

	public float alpha = 1f;
	public float fade = 1f;

	bool useWidget = false;
	bool useMaterial = false;
	bool useSprite = false;

	public void Awake()
	{
		_widget = GetComponent<UIWidget>();
		useWidget = _widget != null;
		_sprite = GetComponent<SpriteRenderer>();
		useSprite = _sprite != null;

		if (!useSprite && GetComponent<Renderer>() !=null)
		{
			// This is reached only when there is no SpriteRenderer; Renderer.material gives this
			// object its own material instance.
			_material = GetComponent<Renderer>().material;
		}
		useMaterial = _material != null;
	}

	public void Start()
	{
		Reflect();
	}

	public void Update()
	{
		Reflect();
	}

	public void Reflect()
	{
		float v = alpha * fade;

		if (useWidget && _widget.alpha != v)
		{
			_widget.alpha = v;
		}
		else if (useSprite)
		{
			if (_sprite.color.a != v)
			{
				var color = _sprite.color;
				color.a = v;
				_sprite.color = color;
			}
		}
		else if (useMaterial)
		{
			if (_material.color.a != v)
			{
				var color = _material.color;
				color.a = v;
				_material.color = color;
			}
		}
        
	}
}
