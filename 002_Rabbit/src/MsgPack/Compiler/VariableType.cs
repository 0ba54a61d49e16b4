/*
 * Two-value enum marking a variable as either Local or Arg.
 */
namespace MsgPack.Compiler
{
	public enum VariableType
	{
		Local,
		Arg
	}
}
