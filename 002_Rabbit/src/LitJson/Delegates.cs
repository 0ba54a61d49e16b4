/*
 * Declares delegate signatures for converting JSON input values and creating JSON wrappers.
 */
namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    delegate object ImporterFunc(object input);
    
    public delegate IJsonWrapper WrapperFactory ();
}
