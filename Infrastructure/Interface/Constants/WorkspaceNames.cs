namespace Eso2Friends.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Base of the modules' WorkspaceNames; each module derives its own.
    /// </summary>
    public class WorkspaceNames
    {
    }
}
