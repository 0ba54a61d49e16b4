/*
 * Serializable wrapper for a SpriteRenderer array, so groups of renderers can be nested in
 * Unity-serialized fields.
 */
using UnityEngine;
using System;

[Serializable]
public class SpriteRendererPlual
{
    public SpriteRenderer[] sprites;
}
