/*
 * Adds no members; every name is inherited from the infrastructure UIExtensionSiteNames.
 */
namespace Eso2Friends.Friends.Interface.Constants
{
    public class UIExtensionSiteNames : Infrastructure.Interface.Constants.UIExtensionSiteNames
    {
    }
}
