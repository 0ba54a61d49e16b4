/*
 * Defines a chart event and the validators that check events, tempo events and whole sequences.
 * Each validator derives from OtoTypedValidator for one type and implements _isValid. Register
 * adds one instance of each to OtoValidatorRegistry. The nested checks go through
 * OtoValidator.IsValid, so Register must run before any validation. A sequence is checked tempo
 * map first, then its events, and each event check in turn checks that event's span.
 */
using System;
using UnityEngine;

namespace OtoEventData
{
    [Serializable]
    public struct Event
    {
        /// <summary>
        /// The kind of note or control event; it decides which span shape EventValidator accepts.
        /// </summary>
        public EVENT_TYPE type;
        public int        lineNum;
        /// <summary>
        /// A tick range with from and to; a single-point event has from equal to to.
        /// </summary>
        public TimeSpan   spans;

        /**
          スライド音符イベントはスライド品質をユーザ入力値に依存する必要がある.
          .
         */
        public bool slide
        {
            get
            {
                switch (this.type)
                {
                    case EVENT_TYPE.SLIDE_LEFT:
                    case EVENT_TYPE.SLIDE_RIGHT:
                    case EVENT_TYPE.SLIDE:
                        return true;
                }

                return false;
            }
        }
    }

    public class TimeSpanValidator : OtoTypedValidator<OtoEventData.TimeSpan>
    {
        public static bool IsValidTickValue(int val)
        {
            // Zero is a valid tick; only negative values fail.
            return val >= 0;
        }

        protected override bool _isValid(TimeSpan spans)
        {
            bool hasValidFrom = IsValidTickValue(spans.from);
            bool hasValidTo = IsValidTickValue(spans.to);
            // A span whose from equals its to passes, so zero-length spans are allowed here; the
            // event-type rules narrow this further.
            bool correctOrder = spans.from <= spans.to;
            return hasValidFrom && hasValidTo && correctOrder;
        }
    }

    public class EventValidator : OtoTypedValidator<OtoEventData.Event>
    {
        protected override bool _isValid(Event ev)
        {
            // The span is checked first, so a reversed or negative span fails for every event
            // type.
            if (!OtoValidator.IsValid(ev.spans))
            {
                Debug.LogError("spansError");
                return false;
            }

            switch (ev.type)
            {
            case EVENT_TYPE.TAP_NOTE:
            case EVENT_TYPE.FLICK_NOTE_A:
            case EVENT_TYPE.SET_TEMPO:
            case EVENT_TYPE.END_OF_SEQUENCE:
            {
                // Single-point types need a zero-length span, for example from 480 to 480.
                if (ev.spans.from != ev.spans.to)
                {
                    Debug.LogError("spansError.tap");
                    return false;
                }
            }
            break;

            case EVENT_TYPE.SUSTAINED_NOTE:
            case EVENT_TYPE.SUSTAINED_FLICK:
            {
                // Held types need a span of at least one tick; from 480 to 960 passes.
                if (ev.spans.from == ev.spans.to)
                {
                    Debug.LogError("spansError.sustained");
                    return false;
                }
            }
            break;

            // These types are accepted with any valid span.
            case EVENT_TYPE.SLIDE:
                return true;
            case EVENT_TYPE.DRUM:
                return true;
            case EVENT_TYPE.ATTRIBUTE_RED:
                return true;
            case EVENT_TYPE.ATTRIBUTE_BLUE:
                return true;
            case EVENT_TYPE.ATTRIBUTE_GREEN:
                return true;
            case EVENT_TYPE.PERIOD_FEVER:
                return true;
            case EVENT_TYPE.SLIDE_LEFT:
            case EVENT_TYPE.SLIDE_RIGHT:
                return true;


            // FADE_OUT_SCREEN and any type not listed are logged and rejected.
            case EVENT_TYPE.FADE_OUT_SCREEN:
            default:
            {
                Debug.LogError("otherEvent:" + ev.type);
                return false;
            }
            }

            return true;
        }
    }

    public class SetTempoEventValidator : OtoTypedValidator<OtoEventData.SetTempoEvent>
    {
        protected override bool _isValid(SetTempoEvent ev)
        {
            // A tempo event must carry the SET_TEMPO type and a valid zero-length span.
            if (ev.type != EVENT_TYPE.SET_TEMPO)
            {
                return false;
            }

            if (!OtoValidator.IsValid(ev.spans))
            {
                return false;
            }

            if (ev.spans.from != ev.spans.to)
            {
                return false;
            }

            int  ticksPerQuarterNote = ev.ticksPerQuarterNote;
            // Accepted ranges are 1 to 65535 ticks per quarter note and 1 to 16777215 microseconds
            // per quarter note.
            bool resolutionOk = ticksPerQuarterNote > 0 && ticksPerQuarterNote <= UInt16.MaxValue;
            int  microsecPerQuarterNote = ev.microsecPerQuarterNote;
            bool tempoOk = microsecPerQuarterNote > 0 && microsecPerQuarterNote <= 0xffffff;
            int  denominator = ev.timeSignatureDenominator;
            // 2 のべき乗かどうか.
            bool denomPowOfTwo = (denominator & (denominator - 1)) == 0;
            // The upper bound of 2^30 keeps the value among the positive int powers of two.
            bool denomInRange = denominator > 0 && denominator <= (1 << 30);
            bool denomOk = denomPowOfTwo && denomInRange;
            return resolutionOk && tempoOk && denomOk;
        }
    }

    public class EventSequenceValidator : OtoTypedValidator<OtoEventData.EventSequence>
    {
        protected override bool _isValid(EventSequence seq)
        {
            // Starting at -1 lets the first tempo event sit at tick 0.
            int  prevBaseTick = -1;
            bool haveTempoMap0 = false;

            for (int i = 0; i < seq.tempoMap.Length; ++i)
            {
                SetTempoEvent ev = seq.tempoMap[i];

                if (!OtoValidator.IsValid(ev))
                {
                    return false; // Invalid set tempo event.
                }
                if (ev.spans.from == 0)
                {
                    haveTempoMap0 = true;
                }
                // Equal start ticks are allowed and only a start earlier than the previous one
                // fails: 0, 960, 960 passes, while 0, 960, 480 fails.
                bool reverseOrder = ev.spans.from < prevBaseTick;
                if (reverseOrder)
                {
                    return false;
                }

                prevBaseTick = ev.spans.from;
            }

            // An empty tempo map also fails here.
            if (!haveTempoMap0)
            {
                return false; // Require time signature and tempo info at tick 0.
            }

            prevBaseTick = -1;
            // Note, that set tempo events are exception.
            bool haveTempoChange = false;

            for (int i = 0; i < seq.events.Length; ++i)
            {
                Event ev = seq.events[i];

                if (!OtoValidator.IsValid(ev))
                {
                    return false; // Invalid sequence event.
                }
                // A single SET_TEMPO anywhere in the events array fails the whole sequence; tempo
                // changes belong only in tempoMap.
                if (ev.type == EVENT_TYPE.SET_TEMPO)
                {
                    haveTempoChange = true;
                }
                if (haveTempoChange)
                {
                    return false; // Sequence must not contain set tempo events.
                }

                prevBaseTick = ev.spans.from;
            }

            // An empty events array passes once the tempo map is valid.
            return true;
        }
    }

    public static class Validators
    {
        /// <summary>
        /// Must run before OtoValidator.IsValid is called on these types; LaunchOtoGame calls it
        /// just before validating the score.
        /// </summary>
        public static void Register()
        {
            OtoValidatorRegistry.Register(new TimeSpanValidator());
            OtoValidatorRegistry.Register(new EventValidator());
            OtoValidatorRegistry.Register(new SetTempoEventValidator());
            OtoValidatorRegistry.Register(new EventSequenceValidator());
        }
    }
}
