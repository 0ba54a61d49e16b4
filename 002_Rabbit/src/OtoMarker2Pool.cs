/// <summary>
/// Pool of OtoNoteMarker components built on a prototype, with a default capacity of ten.
/// </summary>
public class OtoMarker2Pool : OtoComponentPool<OtoNoteMarker> {
	public OtoMarker2Pool(OtoNoteMarker proto, int initialCapacity = 10) 
		: base(proto, initialCapacity) {
	}
}
