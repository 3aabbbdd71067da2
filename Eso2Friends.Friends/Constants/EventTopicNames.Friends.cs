/*
 * Re-exposes the interface's event topic names in this namespace through an empty subclass.
 */
using Eso2Friends.Friends.Interface.Constants;

namespace Eso2Friends.Friends.Constants
{
    public class EventTopicNames : Eso2Friends.Friends.Interface.Constants.EventTopicNames
    {
    }
}
