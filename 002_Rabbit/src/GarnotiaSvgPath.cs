/*
 * Turns the d attribute of one SVG path element into an array of line and Bezier curves, stored in
 * Path. ReadPathData splits the string into a queue of tokens and then loops. Each pass dequeues a
 * command letter and keeps reading coordinate groups while the next token parses as a number, so
 * repeated groups after one letter become repeated segments. The current point and the last
 * control points carry over between commands, which lets relative coordinates and the S and T
 * shorthands resolve. A lowercase letter marks relative coordinates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using GarnotiaVectorPathData = OtoVectorPathData;

// GarnotiaVectorPath is offering functionalities to
// render SVG paths using Unity3D asset system.
public class GarnotiaSvgPath {
  /// <summary>
  /// ParseAsCommand returns INVALID for any token that is not a key of _commandDict, numbers
  /// included.
  /// </summary>
  public enum COMMAND {
    INVALID,

    MOVE_TO,
    CLOSE_PATH, // Lineto to the starting point
    LINE_TO,
    HORIZONTAL_LINE_TO,
    VERTICAL_LINE_TO,
    CUBIC_CURVE_TO,
    SHORTHAND_CUBIC_CURVE_TO, // no "H" or "V"
    QUADRATIC_CURVE_TO,
    SHORTHAND_QUADRATIC_CURVE_TO, // no "H" or "V"

    ELLIPTICAL_ARC,
  };

  /// <summary>
  /// Keys are uppercase only; ParseAsCommand uppercases the token first, so "l" and "L" both map to
  /// LINE_TO, and case matters only in IsCommandWithRelativeCoord.
  /// </summary>
  protected static Dictionary<string,COMMAND> _commandDict
      = new Dictionary<string,COMMAND> {
    { "M", COMMAND.MOVE_TO },
    { "Z", COMMAND.CLOSE_PATH },
    { "L", COMMAND.LINE_TO },
    { "H", COMMAND.HORIZONTAL_LINE_TO },
    { "V", COMMAND.VERTICAL_LINE_TO },
    { "C", COMMAND.CUBIC_CURVE_TO },
    { "S", COMMAND.SHORTHAND_CUBIC_CURVE_TO },
    { "Q", COMMAND.QUADRATIC_CURVE_TO },
    { "T", COMMAND.SHORTHAND_QUADRATIC_CURVE_TO },
    { "A", COMMAND.ELLIPTICAL_ARC },
  };

  /// <summary>
  /// ReadPathData replaces the curves array on each read; it does not append.
  /// </summary>
  public GarnotiaVectorPathData.Path Path;

  public GarnotiaSvgPath() {
    StrokeColor = Color.white;
    StrokeWidth = 1;
    Path = new GarnotiaVectorPathData.Path();
  }

  public Color StrokeColor {
    get;
    set;
  }

  public int StrokeWidth {
    get;
    set;
  }

  public static GarnotiaVectorPathData.Point ToPoint(Vector2 v) {
    return new GarnotiaVectorPathData.Point { x = v.x, y = v.y };
  }

  /// <summary>
  /// Coordinates are stored in the order start, end; the other factories likewise put the start
  /// first, then any control points in order, then the end.
  /// </summary>
  public static GarnotiaVectorPathData.Curve CreateLineSegment(
      Vector2 start, Vector2 end) {
    GarnotiaVectorPathData.Curve curve = new GarnotiaVectorPathData.Curve();
    curve.type = GarnotiaVectorPathData.CURVE_TYPE.LINE_SEGMENT;
    curve.coords = new GarnotiaVectorPathData.Point[2];
    curve.coords[0] = ToPoint(start);
    curve.coords[1] = ToPoint(end);

    return curve;
  }

  /// <summary>
  /// Keeps one point per input point, in the same order.
  /// </summary>
  public static GarnotiaVectorPathData.Curve CreateSegmentedLine(
      Vector2[] points) {
    GarnotiaVectorPathData.Curve curve = new GarnotiaVectorPathData.Curve();
    curve.type = GarnotiaVectorPathData.CURVE_TYPE.SEGMENTED_LINE;

    var coords = new GarnotiaVectorPathData.Point[points.Length];
    for (int i = 0; i < points.Length; ++i) {
      coords[i] = ToPoint(points[i]);
    }
    curve.coords = coords;
    return curve;
  }

  public static GarnotiaVectorPathData.Curve CreateQuadraticBezierCurve(
      Vector2 start, Vector2 control0, Vector2 end) {
    GarnotiaVectorPathData.Curve curve = new GarnotiaVectorPathData.Curve();
    curve.type = GarnotiaVectorPathData.CURVE_TYPE.QUADRATIC_BEZIER_CURVE;
    curve.coords = new GarnotiaVectorPathData.Point[3];
    curve.coords[0] = ToPoint(start);
    curve.coords[1] = ToPoint(control0);
    curve.coords[2] = ToPoint(end);

    return curve;
  }

  public static GarnotiaVectorPathData.Curve CreateCubicBezierCurve(
      Vector2 start, Vector2 control0, Vector2 control1, Vector2 end) {
    GarnotiaVectorPathData.Curve curve = new GarnotiaVectorPathData.Curve();
    curve.type = GarnotiaVectorPathData.CURVE_TYPE.CUBIC_BEZIER_CURVE;
    curve.coords = new GarnotiaVectorPathData.Point[4];
    curve.coords[0] = ToPoint(start);
    curve.coords[1] = ToPoint(control0);
    curve.coords[2] = ToPoint(control1);
    curve.coords[3] = ToPoint(end);

    return curve;
  }

  public void Read(XmlElement path) {
    if (path.HasAttribute("stroke")) {
    }
    if (path.HasAttribute("width")) {
    }
    // Path is left untouched when the element has no d attribute.
    if (path.HasAttribute("d")) {
      string dAttr = path.GetAttribute("d");
      ReadPathData(dAttr);
    }
  }

  public static bool IsCommand(string token) {
    return ParseAsCommand(token) != COMMAND.INVALID;
  }

  /// <summary>
  /// Relative means a known command whose first character is lowercase: "m" is relative, "M" is
  /// absolute.
  /// </summary>
  public static bool IsCommandWithRelativeCoord(string token) {
    bool isLowerCase = char.IsLower(token[0]);
    return IsCommand(token) && isLowerCase;
  }

  public static COMMAND ParseAsCommand(string token) {
    COMMAND com;
    string token2 = token.ToUpper();
    if (_commandDict.ContainsKey(token2)) {
      com = _commandDict[token2];
    } else {
      com = COMMAND.INVALID;
    }
    return com;
  }

  public static COMMAND ReadCommand(Queue<string> tokens) {
    string token = tokens.Dequeue();
    COMMAND com = ParseAsCommand(token);
    return com;
  }

  /// <summary>
  /// A literal "NaN" token also parses to NaN, so it is not treated as a number.
  /// </summary>
  public static bool IsFloat(string token) {
    return !float.IsNaN(ParseAsFloat(token));
  }

  public static float ParseAsFloat(string token) {
    try {
      // Parsed with the invariant culture, so a decimal point reads the same on every locale.
      return float.Parse(token, System.Globalization.CultureInfo.InvariantCulture);
    } catch (System.FormatException) {
      return float.NaN;
    }
  }

  /// <summary>
  /// Consumes one token even when it is not a number, and returns NaN in that case.
  /// </summary>
  public static float ReadFloat(Queue<string> tokens) {
    string token = tokens.Dequeue();
    float value = ParseAsFloat(token);
    return value;
  }

  /// <summary>
  /// An empty queue returns false, which ends each repeat loop at the end of the data.
  /// </summary>
  public static bool FloatIsReadyToReadFrom(Queue<string> tokens) {
    if (tokens.Count == 0) {
      return false;
    }
    // order here is significant: A command name like "l" might be acceptable
    // as IEEE float number.
    string token = tokens.Peek(); // Look ahead
    return IsFloat(token);
  }

  /// <summary>
  /// Consumes two tokens, x first and then y.
  /// </summary>
  public static Vector2 ReadCoord(Queue<string> tokens) {
    float x = ReadFloat(tokens);
    float y = ReadFloat(tokens);
    return new Vector2(x, y);
  }

  public void ReadPathData(string d) {
    // Puts spaces around every command letter except e and E, so exponents such as 1e-5 stay
    // inside their number.
    d = new Regex("([a-df-zA-DF-Z])").Replace(d, " $1 ");
    // Splits before each sign that does not follow an exponent letter, so "5-3" becomes two
    // numbers while "1e-5" stays whole.
    d = new Regex("(?<![eE])([-+])").Replace(d, " $1");
    // Runs of commas and whitespace collapse to one space; "M10,20l5-3" ends up as "M 10 20 l 5
    // -3".
    d = new Regex("[,\\s]+").Replace(d, " ");
    d = d.Trim();
    // Split each commands and tokens using (\s+)
    var tokens = new Queue<string>(d.Split());
    var curves = new List<GarnotiaVectorPathData.Curve>();
    // The control points are kept between passes so that S and T can reflect the previous one.
    Vector2 rcontrol0 = Vector2.zero;
    Vector2 rcontrol1 = Vector2.zero;
    Vector2 rstart = Vector2.zero;
    // rend is the current point; every segment starts where the previous one ended.
    Vector2 rend = Vector2.zero;
    do {
      // The token is peeked before ReadCommand dequeues it, so its case can still be checked.
      string smartToken = tokens.Peek();
      bool relative = IsCommandWithRelativeCoord(smartToken);
      var com = ReadCommand(tokens);
      switch (com) {
      case COMMAND.MOVE_TO:
      case COMMAND.LINE_TO: {
        if (com == COMMAND.MOVE_TO) {
          // A relative move is offset from the previous end point; at the start rend is zero, so a
          // first relative move equals an absolute one.
          rstart = ReadCoord(tokens);
          if (relative) {
            rstart += rend;
          }
          rend = rstart;
          if (!FloatIsReadyToReadFrom(tokens)) {
            // no more coordinates specification;
            // the next command WON'T be implicit LINE_TO
            break;
          }
          // After MOVE_TO command, coordinates HAVE to be repeated
          // as LINE_TO command. ReadCommand returns MOVE_TO
          // if and only if this is the first LINE_TO command
          // after MOVE_TO command.
          com = COMMAND.LINE_TO;
          // Implied LINE_TO command uses the same coordinate type.
          smartToken = relative ? "l" : "L";
        }

        // Implied command repeat
        do {
          // After "M 10 20", the tokens "l 5 -3" give rstart (10,20) and rend (5,-3) + (10,20) =
          // (15,17).
          rstart = rend;
          rend = ReadCoord(tokens);
          if (relative) {
            rend += rstart;
          }
          var curve = CreateLineSegment(rstart, rend);
          curves.Add(curve);
        } while (FloatIsReadyToReadFrom(tokens));

        break;
      }
      case COMMAND.HORIZONTAL_LINE_TO: {
        do {
          rstart = rend;
          // A horizontal line keeps y and reads only x; a relative x is added to the current x.
          rend.y = rstart.y;
          rend.x = ReadFloat(tokens);
          if (relative) {
            rend.x += rstart.x;
          }
          var curve = CreateLineSegment(rstart, rend);
          curves.Add(curve);
        } while (FloatIsReadyToReadFrom(tokens));
        break;
      }
      case COMMAND.VERTICAL_LINE_TO: {
        do {
          rstart = rend;
          // A vertical line keeps x and reads only y.
          rend.x = rstart.x;
          rend.y = ReadFloat(tokens);
          if (relative) {
            rend.y += rstart.y;
          }
          var curve = CreateLineSegment(rstart, rend);
          curves.Add(curve);
        } while (FloatIsReadyToReadFrom(tokens));
        break;
      }
      case COMMAND.CUBIC_CURVE_TO:
      case COMMAND.SHORTHAND_CUBIC_CURVE_TO: {
        do {
          rstart = rend;
          if (com == COMMAND.SHORTHAND_CUBIC_CURVE_TO) {
            // Reflects the previous second control point through the current point. In the
            // relative case rstart, which equals rend, is added below, so both branches give 2 x
            // rend - rcontrol1. For example, end (10,10) and previous control (8,6) give (12,14).
            rcontrol0 = relative ? rend - rcontrol1 : rend * 2 - rcontrol1;
          } else {
            rcontrol0 = ReadCoord(tokens);
          }
          // rcontrol1 and rend are made absolute before the next pass, so the next reflection uses
          // absolute values.
          rcontrol1 = ReadCoord(tokens);
          rend = ReadCoord(tokens);
          if (relative) {
            rcontrol0 += rstart;
            rcontrol1 += rstart;
            rend += rstart;
          }
          var curve =
              CreateCubicBezierCurve(rstart, rcontrol0, rcontrol1, rend);
          curves.Add(curve);
        } while (FloatIsReadyToReadFrom(tokens));
        break;
      }
      case COMMAND.QUADRATIC_CURVE_TO:
      case COMMAND.SHORTHAND_QUADRATIC_CURVE_TO: {
        do {
          rstart = rend;
          if (com == COMMAND.SHORTHAND_QUADRATIC_CURVE_TO) {
            // Same reflection as for S, but through the previous quadratic control point.
            rcontrol0 = relative ? rend - rcontrol0 : rend * 2 - rcontrol0;
          } else {
            rcontrol0 = ReadCoord(tokens);
          }
          rend = ReadCoord(tokens);
          if (relative) {
            rcontrol0 += rstart;
            rend += rstart;
          }
          var curve =
              CreateQuadraticBezierCurve(rstart, rcontrol0, rend);
          curves.Add(curve);
        } while (FloatIsReadyToReadFrom(tokens));
        break;
      }
      case COMMAND.CLOSE_PATH: {
        break;
      }
      case COMMAND.ELLIPTICAL_ARC: {
        break;
      }
      }
    } while (tokens.Count != 0);
    // Copies the collected curves into a fresh array of exactly their count.
    Path.curves = new GarnotiaVectorPathData.Curve[curves.Count];
    curves.CopyTo(Path.curves, 0);
  }
}
