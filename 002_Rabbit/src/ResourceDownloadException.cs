/// <summary>
/// Exception subclass that adds no members and is distinguished only by its type.
/// </summary>
public class ResourceDownloadException : System.Exception
{
}
