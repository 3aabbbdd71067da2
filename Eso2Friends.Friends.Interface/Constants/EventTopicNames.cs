/*
 * Adds no members; every name is inherited from the infrastructure EventTopicNames.
 */
namespace Eso2Friends.Friends.Interface.Constants
{
    public class EventTopicNames : Infrastructure.Interface.Constants.EventTopicNames
    {
    }
}
