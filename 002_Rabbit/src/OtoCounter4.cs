/*
 * Renders the integer Value as a row of digit sprites, with one holder per decimal place under the
 * UIGrid. Each shown digit can have a previous-digit companion used for shift-out/shift-in
 * animations, and a sub digit with its own alpha and rainbow tint. Initialize must run first: it
 * builds holders and sprites and sets _initialized, which Update, FadeDigitAlphas and
 * RepositionWithOffset check before doing anything. Each frame, Update compares Value, Alpha, the
 * sub-alpha timer, the rainbow flag and the forced color against the _prev/pre/was fields and acts
 * only on changes. Layout is recomputed lazily whenever _repositioned is cleared.
 */
using OtoUtil;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Works like UI Label
/// But instead of displaying test, it displays sprites in a fixed
/// way.
/// </summary>
public class OtoCounter4 : OtoBeatSyncBehaviour
{
	/// <summary>
	/// One decimal place's renderer plus its optional fade and animation components; AnimatedAlpha
	/// and Kicker stay null when the clone lacks them or animation is off.
	/// </summary>
	protected struct Digit
	{
		public SpriteRenderer Sprite;
		public OtoAnimatedAlpha AnimatedAlpha;
		public OtoAnimationKicker Kicker;
	}

	/// <summary>
	/// IMMEDIATE swaps sprites without animating, ALL_DIGITS replays the shift animations on every
	/// place when Value changes, and UPDATED_DIGITS_ONLY animates only the places whose digit
	/// differs.
	/// </summary>
	public enum TRANSITION_STYLE
	{
		IMMEDIATE,
		ALL_DIGITS,
		UPDATED_DIGITS_ONLY,
	}

	/// <summary>
	/// Overall opacity, reapplied through FadeDigitAlphas whenever it differs from preAlpha; it
	/// also scales the sub-digit alpha.
	/// </summary>
	public float Alpha;
	private float preAlpha;
	private Color preColor;
	public bool upateColor;
	public int Value;
	/// <summary>
	/// Count of places left visible by hideExtraDigit, used only for top-left alignment; stays
	/// _numDigits when hideExtraDigit is off.
	/// </summary>
	private int activeCount;
	public SpriteRenderer[] DigitPrefabs;
	public SpriteRenderer[] SubDigitPrefabs;
	protected int _animShiftIn;
	protected int _animShiftOut;
	protected int _prevValue;
	public UIGrid _grid;
	protected bool _initialized;
	protected bool _repositioned;
	protected Sprite[] _digitSprites;
	protected Sprite[] _subSprites;
	/// <summary>
	/// Last digit written for each place, where index 0 is the ones place; it starts all zero,
	/// matching the digit-0 clones made in Initialize.
	/// </summary>
	protected int[] _currentDigits;
	protected Transform[] _digitHolders;
	protected Digit[] _shownDigits;
	protected Digit[] _prevDigits;
	protected Digit[] _subDigits;
	public AnimatedAlpha[] subItemAlphaList;
	public AnimatedAlpha[] rainbowItemAlphaList;
	protected Vector2[] _pixelPerfectScales;
	public bool useSubDigits;
	/// <summary>
	/// Multiplier on Alpha for the sub digits; the subAlphaEndTime countdown in Update drives it
	/// down.
	/// </summary>
	public float displaySubAlphaRate;
	private float preDisplaySubAlpha;
	/// <summary>
	/// Seconds left before the sub digits fade away; a value of zero or below leaves
	/// displaySubAlphaRate as it was set.
	/// </summary>
	private float subAlphaEndTime;
	public Color[] rainbowColors;
	public bool isRainbowColor;
	private bool wasRainbowColor;
	private List<SpriteRenderer> subSpriteRenderers;
	public bool isUpdateDigits;
	/// <summary>
	/// Number of places shown when isUpdateDigits is on, never below startDigits; otherwise it
	/// equals _numDigits.
	/// </summary>
	private int currentDigitNum;
	/// <summary>
	/// Counts down from changeForceColorInterval to zero and sets the blend weight between the main
	/// color and forcedColor.
	/// </summary>
	private float forceTime;
	private Color forcedColor;
	private bool isForcedColor;
	public SpriteRenderer[] colorChangeObjects;
	public bool hideExtraDigit;
	public bool isTopLeft;
	public TRANSITION_STYLE TransitionStyle = TRANSITION_STYLE.UPDATED_DIGITS_ONLY;
	public string ShiftInAnimationName = "Digit.ShiftIn";
	public string ShiftOutAnimationName = "Digit.ShiftOut";
	public Color mainColor = Color.white;
	public Color mainColorRainbow = Color.white;
	public int defaultDepth = 60;
	public bool useAnimation = true;
	public bool usePrevdigits = true;
	public Color subMainColor = Color.white;
	public int startDigits = 3;
	public float changeForceColorInterval = 0.5f;

	/// <summary>
	/// The place count comes from the grid's maxPerLine, so _grid must be assigned or found in
	/// Awake before anything reads it.
	/// </summary>
	protected int _numDigits
	{
		get { return _grid.maxPerLine; }
	}

	/// <summary>
	/// Without previous digits, both requests return the same shown Digit, so the "previous" and
	/// "shown" writes land on one renderer.
	/// </summary>
	protected Digit _digit(bool shownDigit, int digitPlace)
	{
		if (shownDigit)
		{
			return _shownDigits[digitPlace];
		}
		if (usePrevdigits)
		{
			return _prevDigits[digitPlace];
		}
		return _shownDigits[digitPlace];
	}

	/// <summary>
	/// Reparenting keeps the world scale, so the clone's local scale is saved and restored to keep
	/// its prefab size under a scaled holder. An out-of-range digit is logged with the object name,
	/// the digit and the prefab count.
	/// </summary>
	protected SpriteRenderer CloneSprite(string name, Transform parent, SpriteRenderer[] prefabs, int digit)
	{
		if (digit < 0 || digit >= prefabs.Length)
		{
			Debug.LogError("error:" + gameObject.name + ":" + digit + ":" + prefabs.Length);
		}

		SpriteRenderer sprite = prefabs[digit].gameObject.CloneAs().GetComponent<SpriteRenderer>();
		Vector3 scale = sprite.transform.localScale;
		sprite.transform.parent = parent;
		sprite.transform.localPosition = Vector3.zero;
		sprite.transform.localScale = scale;
		return sprite;
	}

	protected void SwitchSprite(Digit d, Sprite[] sprites, int newDigit)
	{
		d.Sprite.sprite = sprites[newDigit];
	}

	/// <summary>
	/// Holder index 0 is the ones place, so i runs from the highest place leftwards. Centered mode:
	/// with 6 places, 3 visible and cellWidth 20, centerOffset is 20 + 60 = 80, putting places 2,
	/// 1, 0 at -20, 0 and 20. Top-left mode: with 6 places and activeCount 2, the offset is 80, so
	/// place 1 sits at 0 and place 0 at 20.
	/// </summary>
	public void RepositionWithOffset()
	{
		if (!_initialized)
		{
			return;
		}

		float totalWidth = _grid.cellWidth * (currentDigitNum - 1);
		int hiddenCount = 0;
		if (isUpdateDigits)
		{
			hiddenCount = _numDigits - currentDigitNum;
		}
		float centerOffset = totalWidth * 0.5f + _grid.cellWidth * hiddenCount;
		float topLeftOffset = _grid.cellWidth * (currentDigitNum - activeCount);

		for (int i = 0; i < _numDigits; i++)
		{
			Transform holder = _digitHolders[_numDigits - i - 1];
			float x;
			if (isTopLeft)
			{
				x = _grid.cellWidth * i - topLeftOffset;
			}
			else
			{
				x = _grid.cellWidth * i - centerOffset;
			}
			Vector3 pos = holder.localPosition;
			pos.x = x;
			holder.localPosition = pos;
		}
	}

	public void Initialize()
	{
		_digitSprites = new Sprite[DigitPrefabs.Length];
		_pixelPerfectScales = new Vector2[DigitPrefabs.Length];
		_currentDigits = new int[_numDigits];
		_digitHolders = new Transform[_numDigits];
		_shownDigits = new Digit[_numDigits];
		if (usePrevdigits)
		{
			_prevDigits = new Digit[_numDigits];
		}
		if (useSubDigits)
		{
			_subSprites = new Sprite[SubDigitPrefabs.Length];
			_subDigits = new Digit[_numDigits];
		}

		currentDigitNum = _numDigits;
		if (isUpdateDigits)
		{
			currentDigitNum = startDigits;
		}

		// Animation needs an OtoAnimationKicker on the first digit prefab; without one,
		// useAnimation is forced off so kickers are never fetched or played.
		OtoAnimationKicker kicker = DigitPrefabs[0].GetComponent<OtoAnimationKicker>();
		if (kicker == null)
		{
			useAnimation = false;
		}
		if (useAnimation)
		{
			_animShiftIn = kicker.EntryIndex(ShiftInAnimationName);
			_animShiftOut = kicker.EntryIndex(ShiftOutAnimationName);
		}

		// Sprite assets are cached so that a digit change only swaps the sprite instead of cloning
		// new objects.
		for (int i = 0; i < DigitPrefabs.Length; i++)
		{
			_digitSprites[i] = DigitPrefabs[i].sprite;
			_pixelPerfectScales[i] = DigitPrefabs[i].transform.localScale;
		}

		if (useSubDigits)
		{
			for (int i = 0; i < SubDigitPrefabs.Length; i++)
			{
				_subSprites[i] = SubDigitPrefabs[i].sprite;
				_pixelPerfectScales[i] = SubDigitPrefabs[i].transform.localScale;
			}
		}

		subSpriteRenderers = new List<SpriteRenderer>();
		Transform gridTransform = _grid.transform;
		// Holders are lettered from A at the highest place, and each one's children are cloned in
		// the order previous, sub, shown.
		for (int place = 0; place < _numDigits; place++)
		{
			char letter = (char)('A' + (_numDigits - 1 - place));
			string digitName = "Counter Digit " + letter;

			Transform holder = new GameObject("Digit Holder " + letter).transform;
			holder.parent = gridTransform;
			holder.localPosition = Vector3.zero;
			holder.localScale = Vector3.one;
			_digitHolders[place] = holder;

			Digit digit;
			SpriteRenderer sprite;

			if (usePrevdigits)
			{
				digit = new Digit();
				sprite = CloneSprite("Previous Counter Digit " + letter, holder, DigitPrefabs, 0);
				digit.Sprite = sprite;
				sprite.gameObject.SetActive(true);
				digit.AnimatedAlpha = sprite.GetComponent<OtoAnimatedAlpha>();
				if (useAnimation)
				{
					digit.Kicker = sprite.GetComponent<OtoAnimationKicker>();
				}
				_prevDigits[place] = digit;
			}

			if (useSubDigits)
			{
				digit = new Digit();
				sprite = CloneSprite("Sub Counter Digit " + letter, holder, SubDigitPrefabs, 0);
				digit.Sprite = sprite;
				sprite.gameObject.SetActive(true);
				digit.AnimatedAlpha = sprite.GetComponent<OtoAnimatedAlpha>();
				if (useAnimation)
				{
					digit.Kicker = sprite.GetComponent<OtoAnimationKicker>();
				}
				_subDigits[place] = digit;
				subSpriteRenderers.Add(digit.Sprite);
			}

			digit = new Digit();
			sprite = CloneSprite(digitName, holder, DigitPrefabs, 0);
			digit.Sprite = sprite;
			// Only the shown digit gets defaultDepth; the previous and sub clones keep their
			// prefab sorting order.
			sprite.sortingOrder = defaultDepth;
			digit.AnimatedAlpha = sprite.GetComponent<OtoAnimatedAlpha>();
			if (useAnimation)
			{
				digit.Kicker = sprite.GetComponent<OtoAnimationKicker>();
			}
			Color color = digit.Sprite.color;
			color.a = Alpha;
			digit.Sprite.color = color;
			_shownDigits[place] = digit;

			// With isUpdateDigits, places above startDigits start hidden until AddDigits widens
			// the counter.
			if (isUpdateDigits && place > currentDigitNum - 1)
			{
				holder.gameObject.SetActive(false);
			}
		}

		_initialized = true;
		_repositioned = false;
		preAlpha = float.MaxValue;
		// Setting preDisplaySubAlpha to MinValue and wasRainbowColor opposite to isRainbowColor
		// forces the next Update to apply sub alpha and sub colors once.
		preDisplaySubAlpha = float.MinValue;
		wasRainbowColor = !isRainbowColor;
		FadeDigitAlphas();

		if (hideExtraDigit)
		{
			// activeCount stays 0 until _updateDigits counts the visible places.
			activeCount = 0;
		}
		else
		{
			activeCount = _numDigits;
		}
	}

	public void Awake()
	{
		_initialized = false;
		if (_grid == null)
		{
			_grid = GetComponent<UIGrid>();
		}
		// Because Value is copied into _prevValue, the first Update sees no change for a starting
		// Value; UpdateDigitsImmediately has to be called to show it.
		_prevValue = Value;
		preAlpha = float.MinValue;
		preColor = Color.clear;
	}

	private void OnEnable()
	{
		FadeDigitAlphas();
	}

	public void Update()
	{
		if (!_initialized)
		{
			return;
		}

		if (Value != _prevValue)
		{
			// A change in decimal length, such as 99 to 100, widens or narrows the visible places
			// and forces a relayout before the digits are rewritten.
			if (isUpdateDigits && Value.ToString().Length != _prevValue.ToString().Length)
			{
				AddDigits();
				_repositioned = false;
			}
			_updateDigits(TransitionStyle);
		}
		_prevValue = Value;

		if (!_repositioned)
		{
			RepositionWithOffset();
			_repositioned = true;
		}

		if (Alpha != preAlpha)
		{
			FadeDigitAlphas();
		}

		// With SetSubAlpha(1, 1.5) the rate stays at 1 for half a second. It then equals the
		// remaining time, falling linearly to 0 over the last second, and the timer stops at 0.
		if (subAlphaEndTime > 0f)
		{
			subAlphaEndTime -= Time.deltaTime;
			if (subAlphaEndTime <= 0f)
			{
				subAlphaEndTime = 0f;
				displaySubAlphaRate = 0f;
			}
			else if (subAlphaEndTime > 1f)
			{
				displaySubAlphaRate = 1f;
			}
			else
			{
				displaySubAlphaRate = subAlphaEndTime;
			}
		}

		float subAlpha = displaySubAlphaRate * Alpha;
		// The rainbow check here must run before wasRainbowColor is updated further down, or a
		// toggle would not reapply sub alpha.
		if (useSubDigits && (preDisplaySubAlpha != subAlpha || isRainbowColor != wasRainbowColor))
		{
			for (int i = 0; i < _subDigits.Length; i++)
			{
				Digit sub = _subDigits[i];
				if (sub.AnimatedAlpha != null)
				{
					sub.AnimatedAlpha.alpha = subAlpha;
				}
				else
				{
					Color color = sub.Sprite.color;
					color.a = subAlpha;
					sub.Sprite.color = color;
				}
			}

			// Plain sub items show only outside rainbow mode and rainbow items only inside it,
			// both at the sub alpha.
			float itemAlpha = isRainbowColor ? 0f : subAlpha;
			for (int i = 0; i < subItemAlphaList.Length; i++)
			{
				subItemAlphaList[i].alpha = itemAlpha;
			}

			itemAlpha = isRainbowColor ? subAlpha : 0f;
			for (int i = 0; i < rainbowItemAlphaList.Length; i++)
			{
				rainbowItemAlphaList[i].alpha = itemAlpha;
			}

			preDisplaySubAlpha = subAlpha;
		}

		if (isRainbowColor != wasRainbowColor)
		{
			int colorIndex = 0;
			// Rainbow mode cycles the sub renderers through rainbowColors in order, wrapping
			// round; leaving it restores subMainColor. Each renderer keeps its current alpha so
			// the sub fade is not disturbed.
			for (int i = 0; i < subSpriteRenderers.Count; i++)
			{
				SpriteRenderer renderer = subSpriteRenderers[i];
				Color color = subMainColor;
				if (isRainbowColor)
				{
					color = rainbowColors[colorIndex];
					colorIndex++;
					if (colorIndex >= rainbowColors.Length)
					{
						colorIndex = 0;
					}
				}
				color.a = renderer.color.a;
				renderer.color = color;
			}
			wasRainbowColor = isRainbowColor;
		}

		// While forced, rate falls from 1 to 0, blending from the main color to forcedColor: with
		// an interval of 0.5, the color is half of each after 0.25 s. Once forceTime reaches 0,
		// the forced color stays and nothing more is pushed.
		if (isForcedColor)
		{
			if (forceTime > 0f)
			{
				forceTime -= Time.deltaTime;
				if (forceTime < 0f)
				{
					forceTime = 0f;
				}
				float rate = forceTime / changeForceColorInterval;
				Color color = (isRainbowColor ? mainColorRainbow : mainColor) * rate + forcedColor * (1f - rate);
				if (color != preColor)
				{
					ChangeColor(color);
					preColor = color;
				}
			}
		}
		else
		{
			// After EndForceColor the blend runs back from forcedColor to the main color. The
			// inner push is skipped when upateColor is set, because the check below pushes the
			// same blended color.
			Color color = mainColor;
			if (isRainbowColor)
			{
				color = mainColorRainbow;
			}
			if (forceTime > 0f)
			{
				forceTime -= Time.deltaTime;
				if (forceTime < 0f)
				{
					forceTime = 0f;
				}
				float rate = forceTime / changeForceColorInterval;
				color = color * (1f - rate) + forcedColor * rate;
				if (!upateColor && color != preColor)
				{
					ChangeColor(color);
					preColor = color;
				}
			}
			if (upateColor && color != preColor)
			{
				ChangeColor(color);
				preColor = color;
			}
		}
	}

	/// <summary>
	/// Visible places equal the decimal length of Value but never fewer than startDigits, activated
	/// from the ones place up: 12345 with startDigits 3 shows 5 places.
	/// </summary>
	private void AddDigits()
	{
		int length = Value.ToString().Length;
		currentDigitNum = length < startDigits ? startDigits : length;
		for (int i = 0; i < _digitHolders.Length; i++)
		{
			_digitHolders[i].gameObject.SetActive(i < currentDigitNum);
		}
	}

	/// <summary>
	/// Sets the fade through OtoAnimatedAlpha when present, otherwise the sprite color's alpha; sub
	/// digits are handled in Update instead.
	/// </summary>
	public void FadeDigitAlphas()
	{
		if (!_initialized)
		{
			return;
		}

		preAlpha = Alpha;
		for (int i = 0; i < _numDigits; i++)
		{
			if (_shownDigits[i].AnimatedAlpha != null)
			{
				_shownDigits[i].AnimatedAlpha.fade = Alpha;
			}
			else
			{
				Color color = _shownDigits[i].Sprite.color;
				color.a = Alpha;
				_shownDigits[i].Sprite.color = color;
			}

			if (usePrevdigits)
			{
				if (_prevDigits[i].AnimatedAlpha != null)
				{
					_prevDigits[i].AnimatedAlpha.fade = Alpha;
				}
				else
				{
					Color color = _prevDigits[i].Sprite.color;
					color.a = Alpha;
					_prevDigits[i].Sprite.color = color;
				}
			}
		}
	}

	/// <summary>
	/// Replaces the whole color, alpha included, on every shown digit and every colorChangeObjects
	/// entry.
	/// </summary>
	private void ChangeColor(Color color)
	{
		for (int i = 0; i < _numDigits; i++)
		{
			_shownDigits[i].Sprite.color = color;
		}
		for (int i = 0; i < colorChangeObjects.Length; i++)
		{
			colorChangeObjects[i].color = color;
		}
	}

	/// <summary>
	/// Swaps sprites without animation and relayouts at once instead of waiting for Update; setting
	/// _prevValue stops Update from repeating the transition.
	/// </summary>
	public void UpdateDigitsImmediately()
	{
		_updateDigits(TRANSITION_STYLE.IMMEDIATE);
		if (isUpdateDigits && Value.ToString().Length != _prevValue.ToString().Length)
		{
			AddDigits();
			RepositionWithOffset();
		}
		_prevValue = Value;
	}

	/// <summary>
	/// Splits Value into base-10 digits from the ones place up, dividing only while rest is
	/// positive. With hideExtraDigit, a place hides once rest reaches 0: for 305, places 0 to 2
	/// show 5, 0 and 3, later places hide, and activeCount is 3. A Value of 0 hides every place.
	/// </summary>
	protected void _updateDigits(TRANSITION_STYLE style)
	{
		// Read once so that every kicker started in this pass shares the same start time.
		int now = _now;
		int rest = Value;
		int prevActiveCount = activeCount;
		if (hideExtraDigit)
		{
			activeCount = 0;
		}

		for (int place = 0; place < _numDigits; place++)
		{
			int newDigit = rest % 10;
			int oldDigit = _currentDigits[place];
			_currentDigits[place] = newDigit;
			bool changed = newDigit != oldDigit;

			if (hideExtraDigit)
			{
				bool hide = rest == 0 && newDigit == 0;
				if (!hide)
				{
					activeCount++;
				}
				_digit(true, place).Sprite.transform.parent.gameObject.SetActive(!hide);
			}

			if (changed || style == TRANSITION_STYLE.ALL_DIGITS)
			{
				Digit shown = _digit(true, place);
				Digit prev = _digit(false, place);
				if (changed)
				{
					// This order matters without previous digits: both calls hit one renderer, and
					// the last write must be the new digit.
					SwitchSprite(prev, _digitSprites, oldDigit);
					SwitchSprite(shown, _digitSprites, newDigit);
					if (useSubDigits)
					{
						SwitchSprite(_subDigits[place], _subSprites, newDigit);
					}
				}

				// The previous-digit sprite is reactivated so its shift-out can play alongside the
				// shift-in of the shown digit.
				if (style != TRANSITION_STYLE.IMMEDIATE)
				{
					prev.Sprite.gameObject.SetActive(true);
					if (useAnimation)
					{
						prev.Kicker.PlayFrom(_animShiftOut, now);
						prev.Kicker.UpdateState(now);
						shown.Kicker.PlayFrom(_animShiftIn, now);
						shown.Kicker.UpdateState(now);
					}
				}
			}

			if (rest > 0)
			{
				rest /= 10;
			}
		}

		// Top-left layout depends on activeCount, so a change in it requests a relayout on the
		// next Update.
		if (prevActiveCount != activeCount && isTopLeft)
		{
			_repositioned = false;
		}
	}

	/// <summary>
	/// A positive endTime starts the fade-out countdown in seconds. Resetting preDisplaySubAlpha
	/// forces the next Update to reapply the alpha.
	/// </summary>
	public void SetSubAlpha(float alpha, float endTime = -1f)
	{
		displaySubAlphaRate = alpha;
		preDisplaySubAlpha = float.MinValue;
		subAlphaEndTime = endTime;
	}

	/// <summary>
	/// Starts a blend from the main color to color over changeForceColorInterval seconds; calling
	/// it again restarts the blend.
	/// </summary>
	public void SetForceColor(Color color)
	{
		isForcedColor = true;
		forcedColor = color;
		forceTime = changeForceColorInterval;
	}

	/// <summary>
	/// Blends back to the main color, but only while a forced color is active, so repeated calls do
	/// not restart the blend.
	/// </summary>
	public void EndForceColor()
	{
		if (isForcedColor)
		{
			isForcedColor = false;
			forceTime = changeForceColorInterval;
		}
	}

	/// <summary>
	/// Covers shown digits, sub digits, sub items that carry a SpriteRenderer, and
	/// colorChangeObjects.
	/// </summary>
	public void ChangeImageLayer(string layerName)
	{
		for (int i = 0; i < _numDigits; i++)
		{
			_shownDigits[i].Sprite.sortingLayerName = layerName;
		}

		if (useSubDigits)
		{
			for (int i = 0; i < _subDigits.Length; i++)
			{
				_subDigits[i].Sprite.sortingLayerName = layerName;
			}
			for (int i = 0; i < subItemAlphaList.Length; i++)
			{
				SpriteRenderer renderer = subItemAlphaList[i].GetComponent<SpriteRenderer>();
				if (renderer != null)
				{
					renderer.sortingLayerName = layerName;
				}
			}
		}

		for (int i = 0; i < colorChangeObjects.Length; i++)
		{
			colorChangeObjects[i].sortingLayerName = layerName;
		}
	}
}
