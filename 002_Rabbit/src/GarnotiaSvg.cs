/*
 * Loads SVG text and turns every path element in it into a GarnotiaSvgPath. Each Read overload
 * converts its input one step further, from asset to bytes to stream to XML document, and ends in
 * Read(XmlElement). That overload rebuilds Paths from scratch.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

// GarnotiaVectorPath is offering functionalities to
// render SVG paths using Unity3D asset system.
public class OtoSvg {
  public List<GarnotiaSvgPath> Paths;

  public OtoSvg() {
    Paths = new List<GarnotiaSvgPath>();
  }

  public Vector2 StartPoint {
    get;
    protected set;
  }

  public int Width {
    get;
    protected set;
  }

  public int Height {
    get;
    protected set;
  }

  /// <summary>
  /// The asset's raw bytes are parsed, so the encoding comes from the bytes themselves.
  /// </summary>
  public void Read(TextAsset asset) {
    Read(asset.bytes);
  }

  public void Read(byte[] bytes) {
    var stream = new MemoryStream(bytes);
    Read(stream);
  }

  public void Read(Stream stream) {
    bool detectEncodingFromByteOrderMarks = true;
    // A byte order mark, when present, picks the text encoding.
    var streamReader =
      new StreamReader(stream, detectEncodingFromByteOrderMarks);
    var doc = new XmlDocument();
    // With no resolver, external resources referenced by the document are not fetched while
    // loading.
    doc.XmlResolver = null;
    doc.Load(streamReader);
    var svg = doc.DocumentElement;
    Read(svg);
  }

  public void Read(XmlElement svg) {
    OtoVectorPathData.Validators.Register();

    // Paths is cleared first, so reading twice does not duplicate paths.
    Paths.Clear();
    // Finds path elements at any depth below the root, in document order.
    var paths = svg.GetElementsByTagName("path");
    foreach (XmlElement path in paths) {
      var op = new GarnotiaSvgPath();
      op.Read(path);
      Paths.Add(op);
    }
  }
}
