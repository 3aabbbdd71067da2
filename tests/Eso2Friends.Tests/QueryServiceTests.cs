/*
 * Calls the IEso2UserService registered in the module's work item directly, without the UI, while
 * the local query server answers from the copied player data. The tests check that lookups ignore
 * case but return the stored spelling. They also check that a missing clan gives empty strings and
 * DateTime.MinValue, and that unknown names throw ArgumentException with a readable message.
 * Finally, the online count follows edits to the data file.
 */
using System;
using Eso2Friends.Friends.Interface.BusinessEntities;
using Eso2Friends.Friends.Services;
using Xunit;

namespace Eso2Friends.Tests
{
    /// <summary>
    /// Eso2UserService as the module registers it, reading what the query stand-in answers.
    /// </summary>
    public class QueryServiceTests
    {
        [Fact]
        public void GetInfoReadsAPlayerWholeInTheStoredSpelling()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                // The query is in mixed case, yet Name comes back in the stored spelling.
                Eso2User user = harness.ModuleWorkItem.Services.Get<IEso2UserService>().GetInfo("aLDERON");

                Assert.Equal("Alderon", user.Name);
                Assert.Equal(Presence.Online, user.Presence);
                Assert.Equal(new DateTime(2026, 12, 14, 9, 12, 0), user.LastLogin);
                Assert.Equal("Iron Oaks", user.ClanName);
                Assert.Equal("OAK", user.ClanAbbreviation);
                Assert.Equal(new DateTime(2025, 2, 3, 18, 0, 0), user.ClanDateJoined);
                Assert.Equal(new[] { 1712m, 1540m }, new[] { user.Age3Rating.Supremacy, user.Age3Rating.Deathmatch });
                Assert.Equal(new[] { 1688m, 1402m, 1510m }, new[] { user.TwcRating.Supremacy, user.TwcRating.Treaty, user.TwcRating.Deathmatch });
                Assert.Equal(new[] { 1760m, 1455m, 1380m, 1120m },
                    new[] { user.TadRating.Supremacy, user.TadRating.Treaty, user.TadRating.Deathmatch, user.TadRating.KingOfTheHill });
            }
        }

        [Fact]
        public void GetInfoReadsAnOfflinePlayerWithNoClanAndRejectsAnUnknownName()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                IEso2UserService service = harness.ModuleWorkItem.Services.Get<IEso2UserService>();
                Eso2User user = service.GetInfo("Elric");

                Assert.Equal(Presence.Offline, user.Presence);
                Assert.Equal(string.Empty, user.ClanName);
                Assert.Equal(string.Empty, user.ClanAbbreviation);
                // A player with no clan gets DateTime.MinValue as the join date rather than a
                // null.
                Assert.Equal(DateTime.MinValue, user.ClanDateJoined);
                Assert.Equal(1360m, user.Age3Rating.Supremacy);

                ArgumentException error = Assert.Throws<ArgumentException>(() => service.GetInfo("Nobody"));
                Assert.Equal("Player 'Nobody' was not found.", error.Message);
            }
        }

        [Fact]
        public void ClanMembersAndOnlineCountComeFromTheData()
        {
            using (ShellHarness harness = new ShellHarness())
            {
                IEso2UserService service = harness.ModuleWorkItem.Services.Get<IEso2UserService>();

                // The clan name is matched regardless of case.
                Assert.Equal(new[] { "Corvin", "Dagny" }, service.GetClanMembers("salt riders"));
                Assert.Equal("Clan 'Nobody' was not found.", Assert.Throws<ArgumentException>(() => service.GetClanMembers("Nobody")).Message);
                Assert.Equal(2, service.GetOnlineUsers());

                // One more player set online raises the count from 2 to 3 on the next call, so the
                // count is read fresh each time.
                harness.SetPresence("Dagny", "online");
                Assert.Equal(3, service.GetOnlineUsers());
            }
        }
    }
}
