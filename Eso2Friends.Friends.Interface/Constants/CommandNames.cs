/*
 * Adds no members; every name is inherited from the infrastructure CommandNames.
 */
namespace Eso2Friends.Friends.Interface.Constants
{
    public class CommandNames : Infrastructure.Interface.Constants.CommandNames
    {
    }
}
