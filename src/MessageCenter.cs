/// <summary>
/// Hub that Message.Send hands messages to.
/// </summary>
public class MessageCenter : Singleton<MessageCenter>
{
    /// <summary>
    /// Nothing in the game registers a listener, so a sent message reaches no one.
    /// </summary>
    public void SendMessage(Message message)
    {
    }
}
