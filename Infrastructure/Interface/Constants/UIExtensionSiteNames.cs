namespace Eso2Friends.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Base of the modules' UIExtensionSiteNames; each module derives its own.
    /// </summary>
    public class UIExtensionSiteNames
    {
    }
}
