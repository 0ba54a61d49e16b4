using UnityEngine;

/// @file OtoParticlePool.cs
/// @brief パーティクルを配布するプールです

/// @class OtoPoolableParticle
/// @brief パーティクルを管理するプール
[RequireComponent(typeof(ParticleSystem))]
public class OtoPoolableParticle : OtoPoolableComponent<ParticleSystem>
{
	protected ParticleSystem _particleSystem;
	
	public override void Awake()
	{
		base.Awake();
		_particleSystem = GetComponent<ParticleSystem>();
	}

	/// @name PoolableComponent ライフサイクルメソッド
	/// @{

	protected override bool _isExpired
	{
		get
		{
			// IsAlive covers particles still alive after emission stops, so the pool waits for the
			// last particle.
			return !_particleSystem.IsAlive();
		}
	}
}

/// @class OtoParticlePool
/// @brief パーティクル管理配布用プール
public class OtoParticlePool : OtoComponentPool<ParticleSystem>
{
	public OtoParticlePool(ParticleSystem proto, int initialCapacity = 8) : base(proto, initialCapacity)
	{
		
	}
}
