using UnityEngine;
using System.Collections;

/// <summary>
/// 演奏ゲーム内のコンポーネントの基底.
/// SetActivate で有効・無効を切り替え（activateType で対象を選ぶ）、isActive で状態を読む.
/// </summary>
public class OtoBehavior : UtilComponent
{
	/// <summary>
	/// SetActivate が切り替える対象.
	/// </summary>
	public enum ACTIVATE_TYPE
	{
		/// <summary>GameObject の active を切り替える</summary>
		ACTIVATE_SELF,
		/// <summary>同じ GameObject の Renderer と UIWidget の enabled を切り替える</summary>
		ACTIVATE_TARGET_COMPONENT,
	}

	public ACTIVATE_TYPE activateType = ACTIVATE_TYPE.ACTIVATE_SELF;

	private bool _isActive = true;

	/// <summary>
	/// 有効かどうか. 最初は有効.
	/// </summary>
	public virtual bool isActive
	{
		get { return _isActive; }
		set { _isActive = value; }
	}

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	/// <summary>
	/// isActive を設定し、activateType の対象を切り替える.
	/// </summary>
	public virtual void SetActivate(bool isActive)
	{
		this.isActive = isActive;
		switch (activateType)
		{
			case ACTIVATE_TYPE.ACTIVATE_SELF:
				gameObject.SetActive(isActive);
				break;
			case ACTIVATE_TYPE.ACTIVATE_TARGET_COMPONENT:
				Renderer myRenderer = GetComponent<Renderer>();
				if (myRenderer != null)
				{
					myRenderer.enabled = isActive;
				}
				UIWidget myWidget = GetComponent<UIWidget>();
				if (myWidget != null)
				{
					myWidget.enabled = isActive;
				}
				break;
		}
	}

	/// <summary>
	/// prefab を parent の子として複製する. 位置・回転・大きさは prefab のローカル値を引き継ぐ.
	/// </summary>
	public GameObject InstantiateObjects(GameObject prefab, Transform parent)
	{
		GameObject obj = (GameObject)Instantiate(prefab);
		obj.name = prefab.name;
		Transform objTransform = obj.transform;
		Transform prefabTransform = prefab.transform;
		objTransform.parent = parent;
		objTransform.localPosition = prefabTransform.localPosition;
		objTransform.localRotation = prefabTransform.localRotation;
		objTransform.localScale = prefabTransform.localScale;
		return obj;
	}

	/// <summary>
	/// Resources の path + name にある prefab を parent の子として複製する.
	/// </summary>
	public GameObject InstantiateObjects(string path, string name, Transform parent)
	{
		GameObject prefab = Resources.Load<GameObject>(path + name);
		return InstantiateObjects(prefab, parent);
	}

	/// <summary>
	/// 子のレンダラーのマテリアルのシェーダーを、実行環境にある同名のシェーダーに付け直す
	/// （アセットバンドルから読んだマテリアルのシェーダーが外れている場合のため）.
	/// </summary>
	protected void ResetAllShader()
	{
		foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(true))
		{
			foreach (Material material in childRenderer.sharedMaterials)
			{
				if (material == null || material.shader == null)
				{
					continue;
				}
				Shader shader = Shader.Find(material.shader.name);
				if (shader != null)
				{
					material.shader = shader;
				}
			}
		}
	}

	/// <summary>
	/// seconds 秒待ってから target の active を isActive にする.
	/// </summary>
	protected IEnumerator _WaitWithSetActive(GameObject target, bool isActive, float seconds)
	{
		if (seconds > 0f)
		{
			yield return new WaitForSeconds(seconds);
		}
		else
		{
			yield return null;
		}
		if (target != null)
		{
			target.SetActive(isActive);
		}
	}
}
