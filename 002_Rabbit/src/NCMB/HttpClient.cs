/*
 * Callback signatures that deliver a status code, either text or byte response data, and an
 * exception.
 */
using UnityEngine;

namespace NCMB {
	using NCMB.Internal.MiniJSON;

	internal delegate void HttpClientCallback (int statusCode, string responseData ,NCMBException e);
	internal delegate void HttpClientFileDataCallback (int statusCode, byte[] responseData ,NCMBException e);
}
