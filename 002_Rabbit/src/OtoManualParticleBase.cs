/*
 * Drives a set of particle chips by hand. EmitBurst starts idle chips up to a count, Update
 * advances each active chip and ends it at its maxProgress, and the end callback fires once no
 * chip remains active. Chips come from the inspector or, with getFromChild, from children and
 * grandchildren. Update feeds EmitBurst from three triggers: the window set by EmitTime, emitRate
 * chips per interval, and the testEmit flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtoManualParticleBase : OtoBehavior {

	[Header("Use Common")]
	public int effectLevel;

	public OtoParticleChipBase[] particleChips;
	public bool getFromChild;

	private List<int> activeChipIndex;

	public int onceProcessCount = 4;

	private System.Action<OtoManualParticleBase> endAction;

	public OtoColorAttribute[] changeColors;

	protected override void Awake()
	{
		// The flag lets InitParticleChips call Awake before Unity does. Any later run returns at
		// once, so the chips are collected only once.
		if (awaked) {
			return;
		}
		awaked = true;


		base.Awake();

		// onceProcessCount is capped at maxOnesEmitCount, which is 5.
		if (onceProcessCount > maxOnesEmitCount) {
			onceProcessCount = maxOnesEmitCount;	
		}

		activeChipIndex = new List<int>(16);
		if (getFromChild) {

			List<OtoParticleChipBase> chip = new List<OtoParticleChipBase> ();

			foreach (Transform effectTransform in transform) {
				
				OtoParticleChipBase comp = effectTransform.GetComponent<OtoParticleChipBase> ();
				if (comp != null) {
					chip.Add (comp);
				}

				// Only two levels are searched, so chips nested deeper than grandchildren are not
				// picked up.
				foreach (Transform chipTransform in effectTransform) {

					comp = chipTransform.GetComponent<OtoParticleChipBase> ();
					if (comp != null) {
						chip.Add (comp);
					}
				}
			}

			particleChips = chip.ToArray ();
		}
	}

	public void InitParticleChips()
	{

		Awake ();
		for (int i = 0; i < particleChips.Length; i++) {

			particleChips [i].InitChip (1, basePosition, null);

		}
	}


	public virtual void ChangeAttribute(OtoAttribute.ATTRIB attribute)
	{

		for (int i = 0; i < changeColors.Length; i++) {
			var colorAttributes = changeColors[i];
		
			if (colorAttributes == null) {
				continue;
			}
			colorAttributes.ChangeAttributeColor (attribute);
		}

	}

	public void EmitBurst(System.Action<OtoManualParticleBase> endAction = null)
	{
		for (int i = 0; i < particleChips.Length; i++) {
			OtoParticleChipBase chip = particleChips [i];

			if (chip == null) {
				continue;
			}

			// Playing chips are ended and removed from the active list, so the call below finds
			// every chip idle and restarts all of them.
			if (chip.isPlaying) {
				chip.EndChip ();
				activeChipIndex.Remove (i);
			}
		}


		EmitBurst (particleChips.Length, endAction);
	}

	public virtual void EmitBurst(int count , System.Action<OtoManualParticleBase> endAction = null)
	{
		// Each call replaces the stored callback, so only the latest caller is notified when
		// emission ends.
		this.endAction = endAction;

		int chipCounter = 0;

		isPlaying = true;

		if (activeChipIndex == null) {
			activeChipIndex = new List<int> ();
		}

		// Chips are taken in array order, skipping null and playing ones. For example, count 2
		// with chip 1 playing starts chips 0 and 2.
		for (int i = 0; i < particleChips.Length && chipCounter < count; i++) {

			if (particleChips [i] != null && !particleChips [i].isPlaying ) {

				EmitBurstOne (particleChips [i]);
				activeChipIndex.Add (i);

				chipCounter++;
				if (chipCounter >= count) {
					break;
				}
			}
		}

	}
	protected virtual void EmitBurstOne(OtoParticleChipBase chip)
	{
		chip.progress = 0;
		chip.InitChip (effectLevel, basePosition, null);
	}

	public virtual void EmitTime(float time, System.Action<OtoManualParticleBase> endAction = null)
	{
		this.endAction = endAction;

		// This only opens the window. Update does the emitting, calling EmitBurst with
		// emitOnceCount whenever the accumulator passes emitInterval.
		emitContinueTime = time;
		nowTime = 0;
		timeForEmit = 0;
	}

	private const int maxOnesEmitCount = 5;

	// Update is called once per frame
	protected virtual void Update ()
	{
		if (nowTime < emitContinueTime) {
			//継続出力
			nowTime += Time.deltaTime;

			timeForEmit += Time.deltaTime;
			// The accumulator resets to zero instead of subtracting the interval, so leftover time
			// is dropped each burst.
			if (timeForEmit > emitInterval ) {
				EmitBurst (emitOnceCount,endAction);
				timeForEmit = 0f;
			}
		}

		for (int i = 0; i < activeChipIndex.Count; i++) {

			OtoParticleChipBase target = particleChips [activeChipIndex [i]];

			if (target == null) {
				activeChipIndex.RemoveAt (i);
				continue;
			}


			target.UpdateChip ();

			if (target.progress >= target.maxProgress) {
				target.EndChip ();

				if (activeChipIndex.Count == 1) {
					activeChipIndex.Clear ();
				} else {
					activeChipIndex.RemoveAt (i);
				}
			}
		}

		// EmitBurst sets isPlaying and this clears it, so EndAllEmition runs once per stretch of
		// activity, on the first frame the active list is empty.
		if (isPlaying && activeChipIndex.Count == 0) {
			isPlaying = false;
			EndAllEmition ();
		}

		//EmitRateの消化
		if (emitRate > 0) {

			emitRateNowTime += Time.deltaTime;

			// For example, emitRate 3 with the default interval starts up to 3 chips roughly every
			// 1/30 s.
			if (emitRateNowTime > emitRateInterval) {
				emitRateNowTime = 0f;

				EmitBurst (emitRate, endAction);
			}
		}

		// The test forces red colors and a full restarting burst, then clears itself.
		if (testEmit) {
			ChangeAttribute (OtoAttribute.ATTRIB.RED);
			EmitBurst ();
			testEmit = false;
		}
	}

	private float timeForEmit;
	private float emitContinueTime;
	private float nowTime;

	[Header("Use Only EmitTime")]
	public float emitInterval = 0.1f;
	public int emitOnceCount = 1;


	protected virtual void EndAllEmition()
	{
		if (endAction != null) {
			endAction (this);
		}
	}

	[Header("For EmittRate")]
	public int emitRate;
	private float emitRateNowTime;
	public float emitRateInterval = 1f/30f;

	/// <summary>
	/// Passed to every chip when it is initialised. The subclasses shown here set it, for example
	/// Burst in its Awake.
	/// </summary>
	protected Vector3 basePosition;

	[Header("Burst Test")]
	public bool testEmit;

	private bool isPlaying;

	public override void SetActivate (bool isActive)
	{
		for (int i = 0; i < particleChips.Length; i++) {
			// Chips are switched before the base object itself.
			particleChips[i].SetActivate (isActive);
		}

		base.SetActivate (isActive);
	}

	private bool awaked;
}
