namespace NCMB.Internal
{
	/// <summary>
	/// Member names are spelled exactly as the HTTP verbs they stand for.
	/// </summary>
	internal enum ConnectType
	{
			GET,//<! GET
			POST,//<! POST
			PUT,//<! PUT
			DELETE//<! DELETE
	}
}
