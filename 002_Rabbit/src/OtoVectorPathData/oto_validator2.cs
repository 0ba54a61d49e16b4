/*
 * Validates vector path data by type. A lazily created singleton registry maps each type to one
 * validator, and OtoValidator.IsValid picks the validator from the object's runtime type.
 * OtoTypedValidator rejects objects whose type is not exactly T before passing on a cast value.
 * Path checks call curve checks, which call point checks, all through the registry, so
 * Validators.Register must run before any IsValid call or the lookup throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using OtoVectorPathData;

public class OtoValidatorRegistry
{
    protected Dictionary<Type, OtoValidator> _registry;

    private static OtoValidatorRegistry _instance;

    /// <summary>
    /// Protected, so outside code reaches the registry through Instance.
    /// </summary>
    protected OtoValidatorRegistry()
    {
        _registry = new Dictionary<Type, OtoValidator>();
    }

    public static OtoValidatorRegistry Instance
    {
        get {
            if (_instance == null) {
                _instance = new OtoValidatorRegistry();
            }
            return _instance;
        }
    }

    public static void Register(OtoValidator validator)
    {
        Type type = validator.IsFor;
        // Registering a second validator for the same type replaces the first.
        Instance._registry[type] = validator;
    }

    public OtoValidator this[Type type] {
        get {
            // An unregistered type makes the dictionary indexer throw KeyNotFoundException.
            return _registry[type];
        }
    }
}

public abstract class OtoValidator
{
    protected OtoValidator()
    {
    }

    protected abstract bool _isValid(object obj);

    // 汎用型を使っていても、型情報が無くなってしまうので、
    // ラップしておく
    public static bool IsValid(object obj)
    {
        // A null obj throws at GetType before any lookup.
        OtoValidator validator = OtoValidatorRegistry.Instance[obj.GetType()];
        return validator._isValid(obj);
    }

    public abstract Type IsFor { get; }
}

// 型引数付きのバリデータは、この抽象クラスでラップしておく
public abstract class OtoTypedValidator<T> : OtoValidator
{
    protected OtoTypedValidator()
        : base()
    {
    }

    protected abstract bool _isValid(T typedObj);

    /// <summary>
    /// The type comparison is exact, so instances of subclasses of T are rejected as well.
    /// </summary>
    protected sealed override bool _isValid(object obj)
    {
        // T型以外のため、バリデートできないとき
        if (obj.GetType() != typeof(T)) return false;

        T typedObj = (T) obj;
        return _isValid(typedObj);
    }

    public override Type IsFor { get { return typeof(T); } }
}

namespace OtoVectorPathData
{
    public class PointValidator : OtoTypedValidator<Point>
    {
        public static bool IsValidFloat(float val)
        {
            // Rejects NaN and both infinities; any finite value passes.
            return  !float.IsNaN(val) && !float.IsInfinity(val) &&
            !float.IsNegativeInfinity(val);
        }

        protected override bool _isValid(Point p)
        {
            return IsValidFloat(p.x) && IsValidFloat(p.y);
        }
    }

    public class CurveValidator : OtoTypedValidator<Curve>
    {
        protected override bool _isValid(Curve curve)
        {
            // Each curve kind needs a matching coordinate count: exactly 2 for a line segment, at
            // least 2 for a segmented line, 3 for quadratic and 4 for cubic. Unknown kinds fail.
            switch(curve.type) {
            case CURVE_TYPE.LINE_SEGMENT:
                if (curve.coords.Length != 2) return false; break;
            case CURVE_TYPE.SEGMENTED_LINE:
                if (curve.coords.Length < 2) return false; break;
            case CURVE_TYPE.QUADRATIC_BEZIER_CURVE:
                if (curve.coords.Length != 3) return false; break;
            case CURVE_TYPE.CUBIC_BEZIER_CURVE:
                if (curve.coords.Length != 4) return false; break;
            default:
                return false;
            }

            foreach (Point p in curve.coords)
            {
                // Points are checked through the registry, so PointValidator must be registered.
                if (! OtoValidator.IsValid(p)) return false;
            }

            return true;
        }
    }

    public class PathValidator : OtoTypedValidator<Path>
    {
        public static UnityEngine.Vector2 ToVector2(Point p)
        {
            return new UnityEngine.Vector2(p.x, p.y);
        }

        protected override bool _isValid(Path path)
        {
            // Placeholder only; it is first read after the first curve has replaced it.
            Curve previousCurve = new Curve();
            // A null curve array fails, while an empty one passes.
            if (path.curves == null) return false;
            for (int i = 0; i < path.curves.Length; i++)
            {
                Curve curve = path.curves[i];
                if (! OtoValidator.IsValid(curve)) return false;

                // カーブの終点(座標)が、次のカーブの始点(座標)と同じかどうかをチェックを、
                if (i > 0)
                {
                    UnityEngine.Vector2 fstCoord = ToVector2(curve.coords[0]);
                    UnityEngine.Vector2 prevCoord = ToVector2(previousCurve.coords[previousCurve.coords.Length - 1]);
                    // Unity's Vector2 equality allows a tiny tolerance, so endpoints need only
                    // match closely.
                    if (fstCoord != prevCoord) return false;
                }
                previousCurve = curve;
            }
            return true;
        }
    }

    public static class Validators
    {
        public static void Register()
        {
            // Registers one validator each for Point, Curve and Path; calling this again replaces
            // them.
            OtoValidatorRegistry.Register(new PointValidator());
			OtoValidatorRegistry.Register(new CurveValidator());
			OtoValidatorRegistry.Register(new PathValidator());
        }
    }
}
