namespace Eso2Friends.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Base of the modules' EventTopicNames; each module derives its own.
    /// </summary>
    public class EventTopicNames
    {
    }
}
