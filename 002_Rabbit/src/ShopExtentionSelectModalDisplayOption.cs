/*
 * Display option carrying the two tap actions for the extension selector. Its only constructor
 * passes false as the base's second argument.
 */
using UnityEngine;
using System;

public class ShopExtentionSelectModalDisplayOption : ModalDisplayOption {
	public Action onTapMember;
	public Action onTapMaterialStorage;

	public ShopExtentionSelectModalDisplayOption( string prefabPath, Action onTapMember, Action onTapMaterialStorage) : base(prefabPath, false ){
		this.onTapMember = onTapMember;
		this.onTapMaterialStorage = onTapMaterialStorage;
	}
}
