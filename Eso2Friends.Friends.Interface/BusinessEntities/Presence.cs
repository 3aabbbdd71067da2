namespace Eso2Friends.Friends.Interface.BusinessEntities
{
    /// <summary>
    /// Offline is the first member, value 0, so a default Presence reads as offline.
    /// </summary>
    public enum Presence
    {
        Offline,
        Online
    }
}
