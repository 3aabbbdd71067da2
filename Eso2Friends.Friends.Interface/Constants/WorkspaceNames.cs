/*
 * Adds no members; every name is inherited from the infrastructure WorkspaceNames.
 */
namespace Eso2Friends.Friends.Interface.Constants
{
    public class WorkspaceNames : Infrastructure.Interface.Constants.WorkspaceNames
    {
    }
}
