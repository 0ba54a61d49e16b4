/*
 * Draws a slide note, which starts on one lane and moves through a list of slide items, each with
 * its own lane and end time, and judges the player's touches along that path. Initialize resets
 * per-note state and builds the item list and vertex buffers. DryInput and GetSlidePerformingInput
 * turn each input into a performed span and advance the judged item index. UpdateAppearance moves
 * the head, tail and connecting line every frame and advances the judged and displayed item
 * indices. The tail judgement, banners and hold effects are placed on the last item's lane, and
 * the shared game object collects the long-marker flag and volume.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OtoSlideMarker : OtoSpanningNoteMarker
{
	[Header("SlideItem")]
	private int nowSlideItem;

	/// <summary>
	/// Index of the item used to place the head while performing. It advances at most once per
	/// frame, when the next item's To has passed, and stops at Count - 1.
	/// </summary>
	private int dispSlideItem;

	private List<OtoSlideEventItem> _slideItems = new List<OtoSlideEventItem>();

	/// <summary>
	/// Per-lane helper transforms, parented to each lane anchor, that turn lane-local positions
	/// into world positions.
	/// </summary>
	private Transform[] _eachLineLocalPositionConverter;

	public Transform _midSprite;

	public SlideLine _slideLine;

	public LineSpriteDrower _tailLine;

	protected Vector3[] _startPositions;

	protected Vector3[] _tailPositions;

	public Texture normalLineTexture;

	public Texture flickLineTexture;

	/// <summary>
	/// Lanes that already have a hold effect. int.MinValue marks a free slot, so at most two
	/// distinct lanes are recorded per note.
	/// </summary>
	private int[] _slideEffectedLines = new int[2];

	private int emitCount;

	protected bool isPerfectSlide;

	public SpriteRenderer fullSlideEffect;

	/// <summary>
	/// Ticks after an item's To during which a touch on its lane still counts toward
	/// slideSuccessCount instead of finishing the item.
	/// </summary>
	public const int slidePermissibleRange = 4800;

	/// <summary>
	/// Number of items judged as touched in time. On release it is compared with the item count to
	/// decide whether the slide stays perfect.
	/// </summary>
	private int slideSuccessCount;

	/// <summary>
	/// Set when the current item gets its result; UpdateAppearance reads it, clears it and moves
	/// nowSlideItem on.
	/// </summary>
	private bool slideIsPerformed;

	public OtoSlideMarker()
		: base()
	{
	}

	public override bool isSlideNote
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// base.Initialize runs first so the note and lane data exist before this marker's state is
	/// rebuilt. MakeMiddleItems runs last and reads _isFlick to pick the line texture.
	/// </summary>
	public override void Initialize(int linenumber, OtoTimeline timeline, int from, int to, OtoNoteEvent note, OtoTempo tempo)
	{
		base.Initialize(linenumber, timeline, from, to, note, tempo);
		base._initializeLine();
		if (this._slideEffectedLines == null)
		{
			this._slideEffectedLines = new int[2];
		}
		// Resets every per-note counter and effect slot so a second Initialize on the same
		// instance starts clean.
		this.emitCount = 0;
		for (int i = 0; i < this._slideEffectedLines.Length; i++)
		{
			this._slideEffectedLines[i] = int.MinValue;
		}
		Transform[] timelineSub = OtoStage.Instance.Anchors.TimelineSub;
		if (this._eachLineLocalPositionConverter == null || this._eachLineLocalPositionConverter.Length != timelineSub.Length)
		{
			this._eachLineLocalPositionConverter = new Transform[timelineSub.Length];
		}
		for (int j = 0; j < timelineSub.Length; j++)
		{
			// One helper transform per lane converts positions from the lane's local space to
			// world space in GetPositionFromTimeLine. They are created once and reused on later Initialize calls.
			if (this._eachLineLocalPositionConverter[j] == null)
			{
				this._eachLineLocalPositionConverter[j] = new GameObject("localPositionConverter").transform;
			}
			// Reparenting runs on every call, so the helpers follow the current lane anchors even
			// when the transforms are reused.
			this._eachLineLocalPositionConverter[j].parent = timelineSub[j];
		}
		this.circle.transform.localPosition = Vector3.zero;
		this.nowSlideItem = 0;
		this.dispSlideItem = 0;
		this.isPerfectSlide = true;
		this.slideSuccessCount = 0;
		if (this.fullSlideEffect != null)
		{
			this.fullSlideEffect.enabled = true;
		}
		this.MakeMiddleItems(note as OtoSlideNoteEvent);
	}

	protected override void ChangeSpriteLine()
	{
		if (this._tailLine != null)
		{
			if (this._isFlick)
			{
				this._tailLine.ChangeSprite(base.flickLineSprites[0]);
			}
			else
			{
				this._tailLine.ChangeSprite(base.normalLineSprite);
			}
		}
	}

	private void MakeMiddleItems(OtoSlideNoteEvent note)
	{
		// A note that is not an OtoSlideNoteEvent keeps the previous item list and buffers.
		if (note != null)
		{
			this._slideItems = note.slideItems;
			if (this._slideItems == null)
			{
				this._slideItems = new List<OtoSlideEventItem>();
			}
			// UpdateMidLines writes four vertices per item, so both buffers are sized Count * 4.
			// For example, 3 items give 12 positions and 12 widths.
			int lineVertexCount = this._slideItems.Count * 4;
			this._vectorPositions = new Vector3[lineVertexCount];
			this._vectorWides = new float[lineVertexCount];
		}
		if (this._slideLine != null)
		{
			this._slideLine.InitSlideLine("name");
			if (this.normalLineTexture != null && this.flickLineTexture)
			{
				if (this._isFlick)
				{
					this._slideLine.lineMaterial.mainTexture = this.flickLineTexture;
				}
				else
				{
					this._slideLine.lineMaterial.mainTexture = this.normalLineTexture;
				}
			}
		}
		if (this._tailLine != null)
		{
			this._startPositions = new Vector3[2];
			this._tailPositions = new Vector3[2];
		}
		this._midSprite.gameObject.SetActive(false);
	}

	/// <summary>
	/// Builds a two-vertex LineRenderer under the same parent as baseLine, copying its local
	/// transform, materials and world-space setting.
	/// </summary>
	private LineRenderer MakeNewLine(int index, LineRenderer baseLine)
	{
		LineRenderer lineRenderer = new GameObject("line" + index).AddComponent<LineRenderer>();
		lineRenderer.transform.parent = baseLine.transform.parent;
		lineRenderer.transform.localScale = baseLine.transform.localScale;
		lineRenderer.transform.localPosition = baseLine.transform.localPosition;
		lineRenderer.transform.localEulerAngles = baseLine.transform.localEulerAngles;
		lineRenderer.materials = baseLine.materials;
		lineRenderer.useWorldSpace = baseLine.useWorldSpace;
		lineRenderer.SetVertexCount(2);
		return lineRenderer;
	}

	/// <summary>
	/// Reports the span this marker expects next. Before the head is hit it is the note's start;
	/// while performing it is the current item's end time, or the whole note once the items run out
	/// or the time is past the end.
	/// </summary>
	public override OtoTimeSpan Expected(OtoInput input)
	{
		int timestamp = input.Timestamp2;
		OtoTimeSpan result = OtoTimeSpan.Never;
		switch (base.State)
		{
		case OtoMarker2.STATE.INITIAL:
			result = new OtoTimeSpan(base.Note.Spans.From, int.MinValue);
			break;
		case OtoMarker2.STATE.PERFORMING:
			switch (input.Type)
			{
			case OtoInput.TYPE.PRESS:
				// A new press while performing expects nothing, so the result stays Never.
				break;
			case OtoInput.TYPE.HOLDING:
			case OtoInput.TYPE.IDLE:
				// Before the note's From the result stays Never, because neither branch below
				// matches.
				if (timestamp > base.Note.Spans.To)
				{
					result = base.Note.Spans;
				}
				else if (base.Note.Spans.Covers(timestamp))
				{
					if (this._slideItems.Count > this.nowSlideItem)
					{
						result = new OtoTimeSpan(this._slideItems[this.nowSlideItem].span.To, int.MinValue);
					}
					else
					{
						result = base.Note.Spans;
					}
				}
				break;
			default:
				result = new OtoTimeSpan(base.Note.Spans.To);
				break;
			}
			break;
		}
		return result;
	}

	/// <summary>
	/// With isForceTap the input type is rewritten from the state and time before judging: a press
	/// at or after From, holding up to To, then a left-flick release with a nonzero vector after
	/// To.
	/// </summary>
	public override OtoTimeSpan DryInput(OtoInput input, bool isForceTap = false)
	{
		int timestamp = input.Timestamp2;
		if (isForceTap)
		{
			OtoMarker2.STATE state = base.State;
			if (state == OtoMarker2.STATE.INITIAL)
			{
				if (timestamp >= base.Note.Spans.From)
				{
					input.Type = OtoInput.TYPE.PRESS;
				}
			}
			else if (state == OtoMarker2.STATE.PERFORMING)
			{
				if (!this.isReleased)
				{
					if (timestamp <= base.Note.Spans.To)
					{
						input.Type = OtoInput.TYPE.HOLDING;
					}
					else
					{
						input.Type = OtoInput.TYPE.RELEASE;
						input.FlickType = OtoInput.FLICKTYPE.LEFT;
						input.inputVector = new Vector2(10f, 10f);
					}
				}
			}
		}
		// In INITIAL, only a press starts the note, recording its timestamp. In PERFORMING, idle
		// or release ends the hold, and holding is judged item by item in GetSlidePerformingInput.
		this.isFlickPress = false;
		switch (base.State)
		{
		case OtoMarker2.STATE.INITIAL:
			if (input.Type == OtoInput.TYPE.PRESS)
			{
				this.performed = new OtoTimeSpan(timestamp, int.MinValue);
			}
			else
			{
				this.performed = OtoTimeSpan.Never;
			}
			break;
		case OtoMarker2.STATE.PERFORMING:
		{
			OtoInput.TYPE type = input.Type;
			switch (type)
			{
			case OtoInput.TYPE.IDLE:
				// After a missed head, idle input is still judged per item instead of counting as
				// a release.
				if (this.isHeadMissedPerforming)
				{
					this.performed = this.GetSlidePerformingInput(input, isForceTap);
				}
				else
				{
					this.isReleased = true;
					this.performed = new OtoTimeSpan(timestamp);
					this.performed.performType = OtoTimeSpan.PERFORM_TYPE.LONG_RELEASE;
				}
				break;
			default:
				if (type == OtoInput.TYPE.PRESS)
				{
					if (this.isHeadMissedPerforming)
					{
						this.circle.SetActive(true);
					}
					this.performed = OtoTimeSpan.Never;
				}
				else if (type != OtoInput.TYPE.HOLDING)
				{
					this.isReleased = true;
					this.isHeadMissedPerforming = false;
					int count = this._slideItems.Count;
					// Judges the release on the last item's lane and needs at least one slide
					// item. A lane counts as touched if it is touched now or was touched.
					OtoSlideEventItem item = this._slideItems[count - 1];
					bool isLastLineTouched = OtoInputPort.Instance.isTouching(item.lineNumber);
					isLastLineTouched = (isLastLineTouched || OtoInputPort.Instance.wasTouched(item.lineNumber));
					// The slide stops being perfect if the judged index never reached the last
					// item or fewer items were judged than exist. For example, 4 items with
					// slideSuccessCount 3 end the full-slide effect.
					if (this.nowSlideItem < this._slideItems.Count - 1)
					{
						this.EndFullSlideEffect();
					}
					if (count > this.slideSuccessCount)
					{
						this.EndFullSlideEffect();
					}
					this.slideSuccessCount = 0;
					if (!isLastLineTouched)
					{
						this.EndFullSlideEffect();
						this.performed = new OtoTimeSpan(1);
					}
					else if (this._isFlick)
					{
						// For flick notes, the flick is checked against the input vector stored by
						// the previous GetSlidePerformingInput call; an OFFSET result counts as no
						// flick.
						OtoInput.FLICKTYPE flicktype = OtoInputPort.Instance.checkFlick(this.prevFlick, item.lineNumber, true);
						if (flicktype != OtoInput.FLICKTYPE.OFFSET)
						{
							this.performed = new OtoTimeSpan(timestamp);
						}
						else
						{
							this.EndFullSlideEffect();
							this.performed = new OtoTimeSpan(1);
						}
					}
					else
					{
						this.performed = new OtoTimeSpan(timestamp);
						this.performed.performType = OtoTimeSpan.PERFORM_TYPE.LONG_RELEASE;
					}
					// Every branch that produces the span 1 calls EndFullSlideEffect first, so
					// PERFECT_SLIDE is only set on a release at the timestamp.
					if (this.isPerfectSlide)
					{
						this.performed.performType = OtoTimeSpan.PERFORM_TYPE.PERFECT_SLIDE;
					}
				}
				else
				{
					this.performed = this.GetSlidePerformingInput(input, isForceTap);
				}
				break;
			}
			break;
		}
		default:
			this.performed = OtoTimeSpan.Never;
			break;
		case OtoMarker2.STATE.STRUCK_DISAPPEARING:
		case OtoMarker2.STATE.MISSED_DISAPPEARING:
		case OtoMarker2.STATE.IGNORED_DISAPPEARING:
		case OtoMarker2.STATE.DONE:
			this.performed = OtoTimeSpan.Never;
			break;
		}
		// Only ever sets the shared flag; this marker never clears it, so other markers can also
		// set it within the same frame.
		OtoSpanningNoteMarker._game.IsPerformingLongMarker = (OtoSpanningNoteMarker._game.IsPerformingLongMarker || this.IsPerforming);
		return this.performed;
	}

	/// <summary>
	/// Turns off the perfect-slide state and hides its sprite. Nothing in this class sets
	/// isPerfectSlide back to true except Initialize.
	/// </summary>
	public void EndFullSlideEffect()
	{
		this.isPerfectSlide = false;
		if (this.fullSlideEffect != null)
		{
			this.fullSlideEffect.enabled = false;
		}
	}

	/// <summary>
	/// Judges one holding or idle input against the current item. The default result is Never with
	/// SLIDE_THROUGH, which leaves the item open. A SLIDE result also sets slideIsPerformed so
	/// UpdateAppearance moves to the next item.
	/// </summary>
	private OtoTimeSpan GetSlidePerformingInput(OtoInput input, bool isForceTap = false)
	{
		int timestamp = input.Timestamp2;
		OtoTimeSpan result;
		if (base.Note.Spans.Covers(timestamp))
		{
			result = OtoTimeSpan.Never;
			result.performType = OtoTimeSpan.PERFORM_TYPE.SLIDE_THROUGH;
			if (this.nowSlideItem < this._slideItems.Count && !this.isReleased)
			{
				OtoSlideEventItem slideItem = this._slideItems[this.nowSlideItem];
				// halfWindow is a fixed half window, 19200 ticks. Touching the lane earlier than To -
				// 38400 gives an early slide result (span 0), and not touching it until later than
				// To + 38400 gives a missed slide result.
				float halfWindow = 19200f;
				int to = this._slideItems[this.nowSlideItem].span.To;
				bool isLineTouched = OtoInputPort.Instance.isTouching(slideItem.lineNumber);
				bool wasLineTouched = OtoInputPort.Instance.wasTouched(slideItem.lineNumber);
				isLineTouched = (isLineTouched || wasLineTouched);
				if (isForceTap)
				{
					// A forced tap finishes the item as soon as the time reaches its To.
					if (timestamp >= to)
					{
						this.slideSuccessCount++;
						result = new OtoTimeSpan(timestamp, int.MinValue);
						result.performType = OtoTimeSpan.PERFORM_TYPE.SLIDE;
						this.slideIsPerformed = true;
					}
				}
				else if (isLineTouched)
				{
					if ((float)timestamp < (float)to - halfWindow * 2f)
					{
						result = new OtoTimeSpan(0);
						result.performType = OtoTimeSpan.PERFORM_TYPE.SLIDE;
						this.slideIsPerformed = true;
					}
					else if (timestamp < to + OtoSlideMarker.slidePermissibleRange)
					{
						OtoInput lineInput = OtoInputPort.Instance.GetLineInput(slideItem.lineNumber);
						if (!slideItem.isJudged)
						{
							bool flag3 = false;
							if (!flag3)
							{
								if (lineInput.FlickType == OtoInput.FLICKTYPE.OFFSET || lineInput.FlickType == OtoInput.FLICKTYPE.RIGHT)
								{
									this.slideSuccessCount++;
									slideItem.isJudged = true;
								}
							}
						}
					}
					else
					{
						result = new OtoTimeSpan(timestamp, int.MinValue);
						result.performType = OtoTimeSpan.PERFORM_TYPE.SLIDE;
						this.slideIsPerformed = true;
					}
				}
				else
				{
					// Not touched: the item is only finished, with the span 0, once the time
					// passes To + 38400. Between To + 4800 and that point the result stays open.
					if ((float)timestamp > (float)to + halfWindow * 2f)
					{
						result = new OtoTimeSpan(0);
						result.performType = OtoTimeSpan.PERFORM_TYPE.SLIDE;
						this.slideIsPerformed = true;
					}
				}
			}
			// A flick inside the last fifth of the note releases it early. For example, From 0 and
			// To 96000 give a window of 19200, so a flick at 80000 (16000 ticks before the end)
			// releases.
			if (this._isFlick && input.FlickType != OtoInput.FLICKTYPE.OFFSET)
			{
				int ticksToEnd = base.Note.Spans.To - timestamp;
				int flickReleaseWindow = (base.Note.Spans.To - base.Note.Spans.From) / 5;
				if (ticksToEnd <= flickReleaseWindow)
				{
					this.isReleased = true;
					result = new OtoTimeSpan(timestamp);
				}
			}
		}
		else
		{
			result = OtoTimeSpan.Never;
			result.performType = OtoTimeSpan.PERFORM_TYPE.NORMAL;
		}
		// Stored for the flick check in DryInput's release path.
		this.prevFlick = input.inputVector;
		return result;
	}

	public override void UpdateAppearance(int time)
	{
		base.UpdateAppearance(time);
		this.UpdateHeadTail(time);
		this.UpdateMidLines(time);
		// If the next item's end time has passed and the current item got no result, it is treated
		// as done and the slide loses its perfect state.
		if (this._slideItems.Count - 1 > this.nowSlideItem && !this.slideIsPerformed && this._slideItems[this.nowSlideItem + 1].span.To < time)
		{
			this.slideIsPerformed = true;
			this.EndFullSlideEffect();
		}
		// Advances the judged index by at most one item per frame.
		if (this._slideItems.Count > this.nowSlideItem && this.slideIsPerformed)
		{
			this.slideIsPerformed = false;
			this.nowSlideItem++;
		}
		if (this._slideItems.Count - 1 > this.dispSlideItem && this._slideItems[this.dispSlideItem + 1].span.To < time)
		{
			this.dispSlideItem++;
		}
		if (this.IsDisappearing)
		{
			this.DispApearMarker();
		}
		this._prevTime = time;
	}

	private void UpdateHeadTail(int time)
	{
		// Tail distance is clamped to at most 1, and to at least 0 once the note has been tapped.
		float tailDistance = this.TailDistance(time);
		// While the head is still approaching, it stays at its local origin. Otherwise it sits on
		// its lane anchor, and while performing it moves between lanes.
		if (this.headDistance > 0f && this.State == OtoMarker2.STATE.INITIAL)
		{
			this._head.localPosition = Vector3.zero;
		}
		else
		{
			this._head.position = OtoStage.Instance.Anchors.TimelineSub[this.lineNumber].position;
			if (this.State == OtoMarker2.STATE.PERFORMING)
			{
				this._head.position = this.GetPerformingHeadPos(time);
			}
		}
		if (this._isTaped && tailDistance < 0f)
		{
			tailDistance = 0f;
		}
		if (tailDistance > 1f)
		{
			tailDistance = 1f;
		}
		if (this.tailLightSprite)
		{
			this.SetLightScale(this.tailLightSprite.transform, tailDistance);
		}
		if (this._slideItems.Count > 0)
		{
			// The tail is drawn on the last item's lane, not on the head's lane.
			this._tail.position = this.GetPositionFromTimeLine(tailDistance, this._slideItems[this._slideItems.Count - 1].lineNumber);
		}
		if (this.IsPerforming)
		{
			float performingSeVolume = this.GetPerformingSeVolume(tailDistance);
			// Keeps the loudest performing volume among all markers in the shared game value.
			if (performingSeVolume >= OtoSpanningNoteMarker._game.PerformingLongMarkerVolume)
			{
				OtoSpanningNoteMarker._game.PerformingLongMarkerVolume = performingSeVolume;
			}
			OtoSpanningNoteMarker._game.IsPerformingLongMarker = (OtoSpanningNoteMarker._game.IsPerformingLongMarker || this.IsPerforming);
		}
	}

	/// <summary>
	/// Flips on every UpdateMidLines call. While it is false and the head is past half distance,
	/// that frame updates only the line's first position.
	/// </summary>
	private bool isUpdateLine;

	/// <summary>
	/// Rebuilds the slide line from the head through each item's end point to the tail, writing
	/// four vertices per item. Each item's corner is built from points on the current lane and the
	/// next item's lane.
	/// </summary>
	private void UpdateMidLines(int time)
	{
		int nowIndex = -1;
		int line = this.lineNumber;
		int cornerOffset = 1200;
		int outerLaneMultiplier = 2;
		int lastLane = OtoStage.Instance.Anchors.TimelineSub.Length - 1;
		// Outer lanes (index 0 or the last) double the corner offset. For example, cornerOffset
		// 1200 gives 2400 ticks on an outer lane and 1200 on an inner one.
		int offsetMultiplier = (line != 0 && line < lastLane) ? 1 : outerLaneMultiplier;
		int vertexIndex = 0;
		bool isFirstItem = true;
		for (int i = 0; i < this._slideItems.Count; i++)
		{
			// nowIndex starts at -1, so the first segment starts at the head; after the increment
			// it indexes the current item.
			PositionInfo segmentStart = this.GetPositionFromTimeLine(time, nowIndex, line);
			nowIndex++;
			int nextLine = line;
			if (nowIndex >= 0 && nowIndex < this._slideItems.Count)
			{
				nextLine = this._slideItems[nowIndex].lineNumber;
			}
			PositionInfo bendStart;
			PositionInfo bendEnd;
			if (isFirstItem)
			{
				// Only the first item offsets its corner points in time, one later on the starting
				// lane and one earlier on the next lane.
				bendStart = this.GetPositionFromTimeLine(time + cornerOffset * offsetMultiplier, nowIndex, line);
				bendEnd = this.GetPositionFromTimeLine(time - cornerOffset * offsetMultiplier, nowIndex, nextLine);
			}
			else
			{
				bendStart = this.GetPositionFromTimeLine(time, nowIndex, line);
				bendEnd = this.GetPositionFromTimeLine(time, nowIndex, nextLine);
			}
			// Once an item's From has passed, its segment start and bend start are pinned to the
			// head so the line does not trail behind it.
			if (this._slideItems[i].span.From < time)
			{
				segmentStart.distance = this.headDistance;
				segmentStart.position = this._head.position;
				segmentStart.scaleRate = this._head.localScale.y;
				bendStart.distance = this.headDistance;
				bendStart.position = this._head.position;
				bendEnd.scaleRate = this._head.localScale.y;
			}
			if (!this.isUpdateLine && this.headDistance > 0.5f)
			{
				this._slideLine.UpdateFirstPosition(bendEnd.position);
				break;
			}
			// bendBlend is 0, so every blend below reduces to bendStart.position, and the tail
			// blend reduces to bendEnd.position.
			float bendBlend = 0f;
			if (this._spriteLine != null && isFirstItem)
			{
				this._startPositions[0] = segmentStart.position;
				this._startPositions[1] = bendStart.position * (1f - bendBlend) + bendEnd.position * bendBlend;
				this.SetLinePosition(vertexIndex, bendStart.scaleRate, bendStart.position * (1f - bendBlend) + bendEnd.position * bendBlend);
				vertexIndex++;
				isFirstItem = false;
			}
			else
			{
				this.SetLinePosition(vertexIndex, bendStart.scaleRate, bendStart.position * (1f - bendBlend) + bendEnd.position * bendBlend);
				vertexIndex++;
			}
			this.SetLinePosition(vertexIndex, bendStart.scaleRate, bendStart.position * (1f - bendBlend) + bendEnd.position * bendBlend);
			vertexIndex++;
			this.SetLinePosition(vertexIndex, bendEnd.scaleRate, bendEnd.position);
			vertexIndex++;
			PositionInfo segmentEnd = this.GetPositionFromTimeLine(time, nowIndex + 1, nextLine);
			// The last item writes its fourth vertex at the bend end and hands the straight run to
			// the tail into _tailLine, instead of writing the segment end.
			bool isLastItem = nowIndex + 1 == this._slideItems.Count;
			if (isLastItem && this._tailLine != null)
			{
				this._tailPositions[0] = (bendStart.position * bendBlend + bendEnd.position * (1f - bendBlend));
				this._tailPositions[1] = segmentEnd.position;
				this.SetLinePosition(vertexIndex, bendEnd.scaleRate, bendEnd.position);
				vertexIndex++;
			}
			else
			{
				this.SetLinePosition(vertexIndex, segmentEnd.scaleRate, segmentEnd.position);
				vertexIndex++;
			}
			line = nextLine;
		}
		if (this._spriteLine != null && this._slideLine != null)
		{
			this._spriteLine.positions = this._startPositions;
			this._spriteLine.UpdatePosition();
			this._tailLine.positions = this._tailPositions;
			this._tailLine.UpdatePosition();
			this._slideLine.UpdateLine(this._vectorPositions, this._vectorWides);
		}
		if (this._slideLine != null)
		{
			this._slideLine.UpdateLine(this._vectorPositions, this._vectorWides);
		}
		this.isUpdateLine = !this.isUpdateLine;
	}

	private void SetMidSprite(int index, Vector3 scale, Vector3 position)
	{
	}

	/// <summary>
	/// Moves the head between lanes over a window from the displayed item's To - 4800 to To + 9600,
	/// which is 14400 ticks. For example, at To + 2400 the progress is 7200 / 14400 = 0.5, so the
	/// head is midway between the previous lane and the item's lane.
	/// </summary>
	private Vector3 GetPerformingHeadPos(int now)
	{
		int itemIndex = this.dispSlideItem;
		if (itemIndex >= this._slideItems.Count)
		{
			itemIndex = this._slideItems.Count - 1;
		}
		int moveStartTime = this._slideItems[itemIndex].span.To - 4800;
		int moveEndTime = this._slideItems[itemIndex].span.To + 9600;
		// The first item starts from the note's own lane; later items start from the previous
		// item's lane.
		int fromLine = (itemIndex <= 0) ? base.lineNumber : this._slideItems[itemIndex - 1].lineNumber;
		int toLine = this._slideItems[itemIndex].lineNumber;
		Transform[] timelineSub = OtoStage.Instance.Anchors.TimelineSub;
		if (now < moveStartTime)
		{
			return timelineSub[fromLine].position;
		}
		if (moveEndTime < now)
		{
			return timelineSub[toLine].position;
		}
		float inverseDuration = 1f / (float)(moveEndTime - moveStartTime);
		float progress = (float)(now - moveStartTime) * inverseDuration;
		if (progress > 1f)
		{
			progress = 1f;
		}
		else if (progress < 0f)
		{
			progress = 0f;
		}
		float fromWeight = 1f - progress;
		Vector3 fromPosition = timelineSub[fromLine].position;
		Vector3 toPosition = timelineSub[toLine].position;
		return fromPosition * fromWeight + toPosition * progress;
	}

	/// <summary>
	/// Gives the position for an item index: -1 is the head, an index in range is that item's end
	/// point on the given lane, and past the end is the tail. An item whose end is already behind
	/// the line, with a negative distance, collapses onto the head.
	/// </summary>
	private PositionInfo GetPositionFromTimeLine(int time, int nowIndex, int line)
	{
		PositionInfo positionInfo = default(PositionInfo);
		if (nowIndex < 0)
		{
			positionInfo.distance = this.headDistance;
			positionInfo.position = this._head.position;
			positionInfo.scaleRate = 1f;
		}
		else if (nowIndex < this._slideItems.Count)
		{
			positionInfo.distance = base.OnlineDistance(this._slideItems[nowIndex].span.To, time);
			if (positionInfo.distance < 0f)
			{
				positionInfo.distance = this.headDistance;
				positionInfo.position = this._head.position;
				positionInfo.scaleRate = 1f;
			}
			else
			{
				if (positionInfo.distance > 1f)
				{
					positionInfo.distance = 1f;
				}
				positionInfo.position = this.GetPositionFromTimeLine(positionInfo.distance, line);
				positionInfo.scaleRate = 1f;
			}
		}
		else
		{
			positionInfo.distance = this.TailDistance(time);
			positionInfo.position = this._tail.position;
			positionInfo.scaleRate = 1f;
		}
		// Points are never placed at a lower z than the head.
		if (positionInfo.position.z < this._head.position.z)
		{
			positionInfo.position.z = this._head.position.z;
		}
		return positionInfo;
	}

	/// <summary>
	/// Places the helper transform for the lane at the lane-local position for the distance, then
	/// reads back its world position.
	/// </summary>
	private Vector3 GetPositionFromTimeLine(float distance, int _lineNum)
	{
		OtoTimeline timeline = OtoGameRunner.Instance.Game.timelineSub[_lineNum];
		Vector3 localPosition = base.Position(base.UseDistance(distance), timeline);
		this._eachLineLocalPositionConverter[_lineNum].localPosition = new Vector3(localPosition.x, localPosition.y, localPosition.z);
		return this._eachLineLocalPositionConverter[_lineNum].position;
	}

	/// <summary>
	/// Picks the left or reversed sprite for the tail. On a flick note, the flick sprite then
	/// replaces the slide sprite.
	/// </summary>
	public override void ChangeSprite(OtoStageConf conf)
	{
		base.ChangeSprite(conf);
		Sprite sprite;
		if (this.isLeft)
		{
			sprite = conf.slideMarkerSprite;
		}
		else
		{
			sprite = conf.slideMarkerSpriteRev;
		}
		if (sprite != null && this.tailSprite != null)
		{
			this.tailSprite.sprite = sprite;
		}
		if (!this._isFlick)
		{
			return;
		}
		if (this.isLeft)
		{
			sprite = conf.flickMarkerSprite;
		}
		else
		{
			sprite = conf.flickMarkerSpriteRev;
		}
		if (sprite != null && this.tailSprite != null)
		{
			this.tailSprite.sprite = sprite;
		}
	}

	/// <summary>
	/// Judges the tail on the last item's lane. The two branches differ only in the final banner
	/// flag, which is true when the slide stayed perfect.
	/// </summary>
	public override void OnTailStruck(int time, OtoJudge.QUALITY quality, bool isSkillSupport = false, bool isFinalMarker = false)
	{
		if (base.Note == null)
		{
			return;
		}
		this.State = OtoMarker2.STATE.STRUCK_DISAPPEARING;
		this._disappearingStartTime = time;
		this.OnDisapearMareker();
		int lineNumber = this._slideItems[this._slideItems.Count - 1].lineNumber;
		if (this.isPerfectSlide)
		{
			OtoStage.Instance.ActivateRewardBanner(quality, lineNumber, OtoStage.Instance.Anchors.TimelineSub[lineNumber].position, isSkillSupport, true);
			this.EmitTailEffect(quality, lineNumber, isSkillSupport, false);
		}
		else
		{
			OtoStage.Instance.ActivateRewardBanner(quality, lineNumber, OtoStage.Instance.Anchors.TimelineSub[lineNumber].position, isSkillSupport, false);
			this.EmitTailEffect(quality, lineNumber, isSkillSupport, false);
		}
		this.circle.SetActive(false);
		this.DeleatLongNoteEffect();
		OtoGameRunner.Instance.Game.PlayMarkerSound(quality, OtoInput.TYPE.PRESS);
	}

	/// <summary>
	/// The banner goes to the last item's lane when there are items, and to the requested lane
	/// otherwise.
	/// </summary>
	public override void PopupRewardBanner(OtoJudge.QUALITY quality, bool isSkillSupport = false, int linenum = int.MinValue)
	{
		if (this._slideItems != null && this._slideItems.Count > 0)
		{
			int lineNumber = this._slideItems[this._slideItems.Count - 1].lineNumber;
			base.PopupRewardBanner(quality, isSkillSupport, lineNumber);
		}
		else
		{
			base.PopupRewardBanner(quality, isSkillSupport, linenum);
		}
	}

	/// <summary>
	/// Non-finish particles use the slide-perfect pool at the lane anchor, falling back to the
	/// marker's lane when linenum is negative. Here finish is false, so the note's color is used.
	/// </summary>
	protected override void _emitTailParticles(OtoJudge.QUALITY quality, bool finish = false, int linenum = int.MinValue)
	{
		if (finish)
		{
			base._emitTailParticles(quality, finish, linenum);
		}
		else
		{
			if (linenum < 0)
			{
				linenum = this.lineNumber;
			}
			OtoStage stage = OtoStage.Instance;
			int level = this.GetLevel(finish, quality);
			if (level < 0)
			{
				return;
			}
			bool useNoteColor = !finish;
			Color color = (!useNoteColor) ? Color.clear : this.Color;
			stage.EmitSlidePerfectParticlePool(OtoGameRunner.Instance.Game.GetGimicLevel(), level, stage.UIRoot, stage.Anchors.TimelineSub[linenum].position, stage.Anchors.TimelineSub[linenum].localScale, color);
		}
	}

	/// <summary>
	/// The first call uses the head's lane; later calls use the lane of item emitCount - 1. A hold
	/// effect is only reserved for a lane not seen before and while a slot is free, and emitCount
	/// rises on every call.
	/// </summary>
	protected override void MakeLongNoteEffect(OtoJudge.QUALITY quality)
	{
		int effectLine = this.lineNumber;
		if (this.emitCount == 0)
		{
			effectLine = this.lineNumber;
		}
		else if (this._slideItems.Count > this.emitCount - 1)
		{
			effectLine = this._slideItems[this.emitCount - 1].lineNumber;
		}
		for (int i = 0; i < this._slideEffectedLines.Length; i++)
		{
			if (this._slideEffectedLines[i] == effectLine)
			{
				break;
			}
			if (this._slideEffectedLines[i] == int.MinValue)
			{
				this._slideEffectedLines[i] = effectLine;
				base.holdWaitCount = 1;
				this.reserveHoldEffect = true;
				this.reserveHoldEffectQuality = quality;
				this.reserveHoldeEffectLineNum = effectLine;
				break;
			}
		}
		this.emitCount++;
	}

	/// <summary>
	/// Ends the hold effect on each recorded lane, skipping the int.MinValue free slots.
	/// </summary>
	protected override void DeleatLongNoteEffect()
	{
		for (int i = 0; i < this._slideEffectedLines.Length; i++)
		{
			int effectedLine = this._slideEffectedLines[i];
			if (effectedLine >= 0)
			{
				OtoStage.Instance.UI.EndHoldEffect(effectedLine, true);
			}
		}
	}

	/// <summary>
	/// Besides the base disappearance, stops drawing the slide line.
	/// </summary>
	public override void DispApearMarker()
	{
		base.DispApearMarker();
		if (this._slideLine != null)
		{
			this._slideLine.EndLine();
		}
	}
}
