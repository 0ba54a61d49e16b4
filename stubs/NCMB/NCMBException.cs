// Stand-in for the NIFCLOUD mobile backend SDK (NCMB.NCMBException, NCMB.Internal.MiniJSON): only what the SDK
// fragments in 002_Rabbit/src/NCMB need to compile; written from those fragments, not from the SDK's source.
using System;

namespace NCMB
{
	/// <summary>Error passed to the SDK's callbacks.</summary>
	public class NCMBException : Exception
	{
		public string ErrorCode { get; set; }
		public string ErrorMessage { get; set; }

		public NCMBException()
		{
		}

		public NCMBException(string message) : base(message)
		{
			ErrorMessage = message;
		}

		public NCMBException(Exception error) : base(error.Message, error)
		{
			ErrorMessage = error.Message;
		}
	}
}

namespace NCMB.Internal.MiniJSON
{
	/// <summary>The SDK's JSON helper, imported by HttpClient.cs; nothing of it is called, the game uses MiniJSON.Json.</summary>
	internal static class Json
	{
	}
}
