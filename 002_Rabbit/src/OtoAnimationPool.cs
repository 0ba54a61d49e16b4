using UnityEngine;

/// @file OtoAnimationPool.cs
/// @brief アニメーションコンポーネントを管理するプール

/// @class OtoPoolableAnimation
/// @brief アニメーションコンポーネントが終了しているかチェックする.
[RequireComponent(typeof(Animation))]
public class OtoPoolableAnimation : OtoPoolableComponent<Animation>
{
	protected Animation _animation;

	public override void Awake()
	{
		base.Awake();
		_animation = GetComponent<Animation>();
	}
	
	/// @name OtoPoolableComponent ライフサイクルメソッド
	/// @{

	protected override bool _isExpired
	{
		get
		{
			// The animation is counted as expired as soon as nothing is playing.
			return !_animation.isPlaying;
		}
	}
}

/// @class OtoAnimationPool
/// @brief アニメーション管理用プール
public class OtoAnimationPool : OtoComponentPool<Animation>
{
	public OtoAnimationPool(Animation proto, int initialCapacity = 8) : base(proto, initialCapacity)
	{
		
	}
}
