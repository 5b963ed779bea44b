/*
 * A gift definition: object id, title, message and data string.
 */
namespace Engine;

public class OpenGraphGift
{
    public string ObjectId;
    public string Title;
    public string Message;
    public string Data;
}
