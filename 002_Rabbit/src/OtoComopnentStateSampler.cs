/*
 * Base component whose public methods each run a subclass hook and then call the abstract Reflect
 * immediately afterwards.
 */
using UnityEngine;

public abstract class OtoComopnentStateSampler : MonoBehaviour {
	protected abstract void _sampleNeutralState();
	protected abstract void _neutralize();

	public void SampleNeutralState() {
		_sampleNeutralState();
		Reflect();
	}

	public void Neutralize() {
		_neutralize();
		Reflect();
	}
	
	public void SampleAt(int time) {
		_sampleAt(time);
		Reflect();
	}

	/// <summary>
	/// Empty by default, so SampleAt only calls Reflect unless a subclass overrides this.
	/// </summary>
	protected virtual void _sampleAt(int time) {}
	
	public abstract void Reflect();
}
