/*
 * Module-level command name constants, all inherited from the shared interface class.
 */
namespace Eso2Friends.Friends.Constants
{
    public class CommandNames : Eso2Friends.Friends.Interface.Constants.CommandNames
    {
    }
}
