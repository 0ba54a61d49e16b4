/*
 * Serializable data structures for vector outlines. A Path holds an array of Curves, and each
 * Curve pairs a CURVE_TYPE with an array of Point control coordinates. The structs carry no
 * behavior of their own. The Serializable attribute marks them for runtime serialization.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace OtoVectorPathData {
	//-------------------------------------------------------------------------------
	//	struct Point
    [Serializable]
	public struct Point {
		public float x;
		public float y;
	};


	//-------------------------------------------------------------------------------
	//	enum CURVE_TYPE
    public enum CURVE_TYPE : int {
		/// <summary>
		/// Zero marks an invalid type, so a default-initialized Curve has type INVALID until it is
		/// set.
		/// </summary>
		INVALID					= 0,	//　不正な値
		LINE_SEGMENT			= 1,	//	直線セグメント
		SEGMENTED_LINE			= 2,	//	折れ線。第０要素に方向を持たせる
		QUADRATIC_BEZIER_CURVE	= 3,	//	２次ベジェ曲線(この仕様だfont-details.json」では利用されない)
		CUBIC_BEZIER_CURVE		= 4		//	３次ベジェ曲線
	};

	//-------------------------------------------------------------------------------
	//	struct Curve
	//	アウトライン曲線一つの集まり
	//	TrueTypeのアウトラインは通常2次ベジェなんだが、
	//	CoreTextでレンダリングするとすべて3次ベジェに変換た形で取得できる
	[Serializable]
	public struct Curve {
		public 	   CURVE_TYPE	type;
 		public		Point[]		coords;		//　制御点
	};

	//-------------------------------------------------------------------------------
	//	struct Path
	//　Curveの集合
	//	１文字分にたいしていくつものパスが存在する可能性がある
	[Serializable]
	public struct Path {
		public	Curve[]		curves;		//	個々のアウトライン曲線
	};
}
