/*
 * Toggles between two layer objects; the first assignment always applies, and later ones apply
 * only when the value changes.
 */
using UnityEngine;

public class BannerPosition : PrefabBehaviour
{
	public GameObject activeLayer;
	public GameObject inactiveLayer;

	private bool _isActive = false;
	public bool isActive
	{
		get { return _isActive;}
		set
		{
			if( isFirst==false ) if( _isActive==value ) return;
			this.isFirst=false;

			this.activeLayer.SetActive(value);
			this.inactiveLayer.SetActive(!value);
			_isActive = value;
		}
	}

	private bool isFirst=true;
};
