/*
 * Builds the vector curves used as timeline shapes. Some are built by hand (heart, two stars, a
 * figure-eight, a line), some are parsed from embedded SVG or JSON path data, and one is a
 * three-keyframe morphing curve. ToPath converts deserialized OtoVectorPathData into OtoVectorPath
 * curves. Heart, Circle, FromJson and ToTimelinePath then pass the result through
 * AdaptForTimeline, which reverses the point order, mirrors Y and moves the new start to the
 * origin. Star, DigitEight and SimpleLine are returned without that adaptation. MorphingTimeline
 * also writes colours into the shared SBR_Main instance.
 */
using UnityEngine;
using System.Text;
using LitJson;

public static class OtoTimelineShape
{
	static void AdaptForTimeline(OtoVectorPath.Curve curve)
	{
		// The reversal has to come before the origin shift, so that the shift anchors the former
		// end point at (0,0).
		curve.Reverse();
		FlipY(curve);
		RemoveOriginOffset(curve);
	}

	public static void FlipY(OtoVectorPath.Curve curve)
	{
		Vector2 flip = new Vector2(1, -1);
		curve.Scale(flip);
	}

	public static void RemoveOriginOffset(OtoVectorPath.Curve curve)
	{
		// Start is the first point, so moving by its negation puts it at the origin. For example,
		// a start of (10,5) shifts every point by (-10,-5).
		var offset = curve.Start;
		curve.Move(-offset);
	}

	public static OtoVectorPath.Curve Heart()
	{
		OtoVectorPath.Path path = new OtoVectorPath.Path();

		Vector2 current = Vector2.zero;
		Vector2 control0, control1, destination;

		// Each point is an offset from the current point. This first destination only sets the
		// starting position and adds no segment.
		destination = current + new Vector2(277.441f, 236.616f);

		current = destination;
		control0 = current + new Vector2(0.0f, 0.0f);
		control1 = current + new Vector2(-43.0f, -36.333f);
		destination = current + new Vector2(-100.333f, -24.333f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		control0 = current + new Vector2(-92.152f, 19.288f);
		control1 = current + new Vector2(-181.333f, 202.0f);
		destination = current + new Vector2(50.0f, 352.0f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		control0 = current + new Vector2(48.157f, 31.226f);
		control1 = current + new Vector2(94.334f, 63.333f);
		destination = current + new Vector2(94.334f, 63.333f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		// This reflects the previous control1 through the joint. Here that control1 equals the
		// previous destination, so the difference is zero and control0 falls on current.
		control0 = current + (destination - control1);
		control1 = current + new Vector2(44.729f, -34.737f);
		destination = current + new Vector2(99.666f, -71.333f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		control0 = current + new Vector2(36.357f, -24.218f);
		control1 = current + new Vector2(152.666f, -107.334f);
		destination = current + new Vector2(142.334f, -211.667f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		control0 = current + new Vector2(-2.881f, -29.074f);
		control1 = current + new Vector2(-23.0f, -127.667f);
		destination = current + new Vector2(-112.334f, -132.333f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		control0 = current + new Vector2(-91.021f, -4.755f);
		control1 = current + new Vector2(-128.666f, 89.333f);
		destination = current + new Vector2(-128.666f, 89.333f);
		path.Add(new OtoVectorPath.CubicBezierCurve(current, destination, control0, control1));

		current = destination;
		// A straight segment ends the outline. After AdaptForTimeline reverses the path, its end
		// becomes the origin of the returned curve.
		destination = current + new Vector2(-1f, 100f);
		path.Add(new OtoVectorPath.LineSegment(current, destination));

		AdaptForTimeline(path);

		return path;
	}

	public static OtoVectorPath.Curve Star()
	{
		var shape = new OtoVectorPath.SegmentedLine();

		int point = 5;
		float radius = 270.0f;
		float theta, x, y;
		Vector2[] p = new Vector2 [point];
		Vector2[] q = new Vector2 [point];

		for (int i = 0; i < point; i++) {
        	// The division is integer, so theta takes the values 90, 18, -54, -126 and -198
        	// degrees. p[0] is the top point at (0, 270).
        	theta = 90 - i * 360 / point;
        	x = Mathf.Cos (theta * Mathf.Deg2Rad) * radius;
        	y = Mathf.Sin (theta * Mathf.Deg2Rad) * radius;
        	p [i] = new Vector2 (x, y);
    	}

    	for (int i = 0; i < point; i++) {
        	// The inner points sit 36 degrees past each outer point at 0.6 of the radius, which is
        	// 162.
        	theta = 90 - ((i * 360 / point) + 36); 
        	x = Mathf.Cos(theta * Mathf.Deg2Rad) * radius * 0.6f;
        	y = Mathf.Sin(theta * Mathf.Deg2Rad) * radius * 0.6f;
        	q [i] = new Vector2 (x, y);
    	}

    	// The path starts at the centre, goes out to the first inner point, then alternates outer
    	// and inner points around the star, and ends at the top point p[0].
    	shape.Add(Vector2.zero);
		shape.Add (q [0]);
    	shape.Add (p [1]);
		shape.Add (q [1]);
    	shape.Add (p [2]);
		shape.Add (q [2]);
    	shape.Add (p [3]);
		shape.Add (q [3]);
    	shape.Add (p [4]);
		shape.Add (q [4]);
		shape.Add (p [0]);

    	return shape;
	}

	public static OtoVectorPath.Curve DigitEight()
	{
		var shape = new OtoVectorPath.SegmentedLine();

		int point = 6;
		float radius = 270.0f;
		float theta, x, y;
		Vector2[] p = new Vector2 [point];

		for (int i = 0; i < point; i++) {
        	// There are six points at 60-degree steps, starting from the top.
        	theta = 90 - i * 360 / point;
        	x = Mathf.Cos (theta * Mathf.Deg2Rad) * radius;
        	y = Mathf.Sin (theta * Mathf.Deg2Rad) * radius;
        	p [i] = new Vector2 (x, y);
    	}

    	// The path starts halfway up from the centre. The jumps from p[1] to p[4] and from p[2] to
    	// p[5] join opposite points, so both pass through the centre and the outline crosses
    	// itself.
    	shape.Add (new Vector2(0f, radius / 2.0f));
    	shape.Add (p[0]);
    	shape.Add (p[1]);
    	shape.Add (p[4]);
    	shape.Add (p[3]);
    	shape.Add (p[2]);
    	shape.Add (p[5]);
    	shape.Add (p[0]);

    	return shape;
	}

	public static OtoVectorPath.Curve SimpleLine()
	{
		var shape = new OtoVectorPath.SegmentedLine();

		var origin = Vector2.zero;
		var target = new Vector2(-300.0f, 400.0f);
		shape.Add(origin);
		shape.Add(target);

		return shape;
	}

	public static Vector2 ToVector2(OtoVectorPathData.Point p)
	{
		return new Vector2(p.x, p.y);
	}

	public static OtoVectorPath.Path ToPath(OtoVectorPathData.Path pathData)
	{
		var path = new OtoVectorPath.Path();

		// The first coord of each curve gives its start and the last gives its end, so every curve
		// needs at least one coord. Types not handled by this switch add nothing to the path.
		foreach (var curveData in pathData.curves) {
			var start = ToVector2(curveData.coords[0]);
			var end = ToVector2(curveData.coords[curveData.coords.Length - 1]);
			switch (curveData.type) {
				case OtoVectorPathData.CURVE_TYPE.LINE_SEGMENT: {
					var curve = new OtoVectorPath.LineSegment(start, end);
					path.Add(curve);
					break;
				}
				case OtoVectorPathData.CURVE_TYPE.SEGMENTED_LINE: {
					var curve = new OtoVectorPath.SegmentedLine();
					foreach (var coordData in curveData.coords) {
						var coord = ToVector2(coordData);
						curve.Add(coord);
					}
					path.Add(curve);
					break;
				}
				// A quadratic curve takes coords[1] as its control point. A cubic curve takes
				// coords[1] and coords[2].
				case OtoVectorPathData.CURVE_TYPE.QUADRATIC_BEZIER_CURVE: {
					var control = ToVector2(curveData.coords[1]);
					var curve = new OtoVectorPath.QuadraticBezierCurve(start, end, control);
					path.Add(curve);
					break;
				}
				case OtoVectorPathData.CURVE_TYPE.CUBIC_BEZIER_CURVE: {
					var control0 = ToVector2(curveData.coords[1]);
					var control1 = ToVector2(curveData.coords[2]);
					var curve = new OtoVectorPath.CubicBezierCurve(start, end, control0, control1);
					path.Add(curve);
					break;
				}
			}
		}

		return path;
	}

	public static OtoVectorPath.Path ToTimelinePath(OtoTimelineConf conf)
	{
		var path = ToPath(conf.ExpandedShape);

		AdaptForTimeline(path);

		// Reversing again after the adaptation brings back the data's original order while keeping
		// the Y mirror. Re-anchoring then puts the original first point at the origin.
		if (conf.IsReversed) {
			path.Reverse();
			RemoveOriginOffset(path);
		}

		return path;
	}

	public static OtoVectorPath.Curve Circle()
	{
		// The SVG document is encoded to bytes for OtoSvg.Read. Only the first parsed path is
		// used.
		const string svgXmlMorphingTimelineSVG = @"<?xml version=""1.0"" encoding=""utf-8""?>
<!-- Generator: Adobe Illustrator 16.0.3, SVG Export Plug-In . SVG Version: 6.00 Build 0)  -->
<!DOCTYPE svg PUBLIC ""-//W3C//DTD SVG 1.1//EN"" ""http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd"">
<svg version=""1.1"" id=""レイヤー_3"" xmlns=""http://www.w3.org/2000/svg"" xmlns:xlink=""http://www.w3.org/1999/xlink"" x=""0px""
	 y=""0px"" width=""640px"" height=""960px"" viewBox=""0 0 640 960"" enable-background=""new 0 0 640 960"" xml:space=""preserve"">
<path fill=""none"" stroke=""#93278F"" stroke-width=""4"" stroke-miterlimit=""10"" d=""M223.192,112.109v105.716
	C138.86,255.042,80,339.397,80,437.5c0,132.549,107.452,240,240,240c132.549,0,240-107.451,240-240c0-132.548-107.451-240-240-240
	v240""/>
</svg>
";
		const bool encoderShouldEmitUTF8Identifier = true;
		var encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier);
		var svg = new OtoSvg();
		svg.Read(encoding.GetBytes(svgXmlMorphingTimelineSVG));

		var pathData = svg.Paths[0].Path;
		var path = ToPath(pathData);

		AdaptForTimeline(path);

		return path;
	}

    public static OtoVectorPath.Curve Star2()
    {
    	// Ten curves of type 1, each with two coords, are fed through FromJson and so are adapted
    	// for the timeline.
    	const string starJson = "{\"curves\":[{\"type\":1,\"coords\":[{\"x\":322.436004638672,\"y\":424.736999511719},{\"x\":420.507995605469,\"y\":282.462005615234}]},{\"type\":1,\"coords\":[{\"x\":420.507995605469,\"y\":282.462005615234},{\"x\":587.078002929688,\"y\":331.565002441406}]},{\"type\":1,\"coords\":[{\"x\":587.078002929688,\"y\":331.565002441406},{\"x\":481.183013916016,\"y\":469.196014404297}]},{\"type\":1,\"coords\":[{\"x\":481.183013916016,\"y\":469.196014404297},{\"x\":485.9580078125,\"y\":642.786987304688}]},{\"type\":1,\"coords\":[{\"x\":485.9580078125,\"y\":642.786987304688},{\"x\":322.335021972656,\"y\":584.60400390625}]},{\"type\":1,\"coords\":[{\"x\":322.335021972656,\"y\":584.60400390625},{\"x\":158.715026855469,\"y\":642.786987304688}]},{\"type\":1,\"coords\":[{\"x\":158.715026855469,\"y\":642.786987304688},{\"x\":163.487030029297,\"y\":469.195983886719}]},{\"type\":1,\"coords\":[{\"x\":163.487030029297,\"y\":469.195983886719},{\"x\":57.5909996032715,\"y\":331.563995361328}]},{\"type\":1,\"coords\":[{\"x\":57.5909996032715,\"y\":331.563995361328},{\"x\":224.160003662109,\"y\":282.460998535156}]},{\"type\":1,\"coords\":[{\"x\":224.160003662109,\"y\":282.460998535156},{\"x\":322.334014892578,\"y\":139.216003417969}]}]}";
		var shape = FromJson(starJson);

		return shape;
    }

    public static OtoVectorPath.Curve FromJson(string json)
    {
		// The validators are registered on every call, before LitJson's JsonMapper maps the text
		// onto OtoVectorPathData.Path.
		OtoVectorPathData.Validators.Register();
		OtoVectorPathData.Path path = JsonMapper.ToObject<OtoVectorPathData.Path>(json);
		OtoVectorPath.Path resPath = ToPath(path);

		AdaptForTimeline(resPath);

    	return resPath;
    }

    public static OtoVectorPath.OtoMorphingCurve MorphingTimeline(OtoTimelineConf conf, Color color, bool enableOpeningMorphing)
    {
    	var mainManager = SBR_Main.Instance;

		// This changes shared state: all three timeline colour keys on the SBR_Main instance get
		// the same colour.
		mainManager.TimelineColorKey0 = color;
		mainManager.TimelineColorKey1 = color;
		mainManager.TimelineColorKey2 = color;

		float errorThreshold = 10.0f;
		int maxConverageRecursionDepth = 10;
		// Each source is linearized with the same error threshold of 10 and recursion limit of 10.
		// The three SegmentedLine casts below depend on Linearize returning that type.
		var main = ToTimelinePath(conf).Linearize(errorThreshold, maxConverageRecursionDepth);

		var vg = FromJson(mainManager.MorphingTimelineData1.Json).Linearize(errorThreshold, maxConverageRecursionDepth);
		if (enableOpeningMorphing) {
			vg.Scale(0.75f * Vector2.one);
		}

		var star = FromJson(mainManager.MorphingTimelineData2.Json);
		if (enableOpeningMorphing) {
			// The star is scaled before it is linearized, so the error threshold applies to the
			// shrunken shape. The vg curve is scaled after it is linearized.
			star.Scale(0.01f * Vector2.one);
		}
		star = star.Linearize(errorThreshold, maxConverageRecursionDepth);

		var sMain = main as OtoVectorPath.SegmentedLine;
		var sVg = vg as OtoVectorPath.SegmentedLine;
		var sStar = star as OtoVectorPath.SegmentedLine;

		// The caches are refreshed on all three lines before they are added as keyframes, in the
		// order main, vg, star.
		sMain.UpdateCache();
		sVg.UpdateCache();
		sStar.UpdateCache();

		var morphCurve = new OtoVectorPath.OtoMorphingCurve(50);
		morphCurve.AddKeyFrame(sMain);
		morphCurve.AddKeyFrame(sVg);
		morphCurve.AddKeyFrame(sStar);
		morphCurve.Sample(0.0f);

		return morphCurve;
    }
}
