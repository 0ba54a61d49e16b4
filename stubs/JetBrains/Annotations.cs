// Stand-in for JetBrains.Annotations (NotNullAttribute): written from the game's callers, not from JetBrains' source.
// A code-analysis marker only; it has no effect at run time.
using System;

namespace JetBrains.Annotations
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class NotNullAttribute : Attribute
	{
	}
}
