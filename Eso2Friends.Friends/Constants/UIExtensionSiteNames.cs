/*
 * Module-level extension site names, all inherited from the shared interface class.
 */
namespace Eso2Friends.Friends.Constants
{
    public class UIExtensionSiteNames : Eso2Friends.Friends.Interface.Constants.UIExtensionSiteNames
    {
    }
}
