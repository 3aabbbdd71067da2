/*
 * Declares user lookups: one user's details by name, a clan's member names, and an online-user
 * count.
 */
using System.Collections.Generic;
using Eso2Friends.Friends.Interface.BusinessEntities;

namespace Eso2Friends.Friends.Services
{
    public interface IEso2UserService
    {
        Eso2User GetInfo(string name);
        List<string> GetClanMembers(string clanName);
        int GetOnlineUsers();
    }
}
