namespace Eso2Friends.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Base of the modules' CommandNames; each module derives its own.
    /// </summary>
    public class CommandNames
    {
    }
}
