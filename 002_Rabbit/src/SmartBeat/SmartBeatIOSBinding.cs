/*
 * Declares an empty SmartBeat iOS binding class with no members.
 */
using UnityEngine;

namespace SmartBeat {
	public class SmartBeatIOSBinding {
	
	}
}
