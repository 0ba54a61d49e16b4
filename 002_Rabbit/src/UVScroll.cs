using UnityEngine;

/// <summary>
/// テクスチャの UV 座標を取得し、スクロールさせるクラス.
/// Renderer がアタッチされていれば Material を、なければ UITexture を使用する.
/// </summary>
public class UVScroll : MonoBehaviour
{
    /// <summary> マテリアル.示された場合は Material情報とみなし、位置調整を行う </summary>
    private Material material;
    /// <summary> ローデータイメージ. </summary>
    private UITexture rawImage;
    /// <summary> 初期位置 </summary>
    private Vector2 defaultPosition;

    /// <summary> UVスクロール速度(X)/// </summary>
    public float scrollSpeedX = 0.1f;

    /// <summary> UVスクロール速度(Y)/// </summary>
    public float scrollSpeedY = 0.1f;

    /// <summary>
    /// Use this for initialization
    /// </summary>
    private void Awake()
    {
        if (null == material)
        {
            Renderer e = gameObject.GetComponent<Renderer>();
            if (null != e)
            {
                // sharedMaterial is changed, so every renderer using this material scrolls and the
                // offset persists on the asset.
                material = e.sharedMaterial;
            }
            else
            {
                rawImage = GetComponent<UITexture>();
            }
        }

        if (null != material)
        {
            // The material offset starts at zero; defaultPosition stays zero on this path.
            material.SetTextureOffset("_MainTex", Vector2.zero);
        }

        // 初期位置を設定
        if (null != rawImage)
        {
            defaultPosition = rawImage.uvRect.position;
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // XY両方の値から位置調整
        float x = Mathf.Repeat(Time.time * scrollSpeedX, 1) + defaultPosition.x;
        if (x > 1 && 0 < defaultPosition.x)
        {
            x--;
        }

        float y = Mathf.Repeat(Time.time * scrollSpeedY, 1) + defaultPosition.y;
        if (y > 1 && 0 < defaultPosition.y)
        {
            y--;
        }

        if (null != material) // Material変更
        {
            Vector2 offset = new Vector2(x, y);
            material.SetTextureOffset("_MainTex", offset);
        }
        else if (null != rawImage) // UVRect Offset 変更
        {
            if (null != rawImage.mainTexture && rawImage.mainTexture.wrapMode != TextureWrapMode.Repeat)
            {
                // The wrap mode is set to Repeat so UVs beyond 0–1 tile instead of stretching the
                // edge pixels.
                rawImage.mainTexture.wrapMode = TextureWrapMode.Repeat;
            }

            Rect uv = rawImage.uvRect;
            uv.x = x;
            uv.y = y;
            rawImage.uvRect = uv;
        }
    }
}
