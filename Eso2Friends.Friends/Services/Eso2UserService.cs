/*
 * Fetches player, clan and online-count data from the community query feeds and turns it into
 * values the presenters use: GetInfo fills an Eso2User, GetClanMembers returns member names, and
 * GetOnlineUsers returns one integer. Each method opens its own XmlReader on a URL, reads it in
 * one forward pass and disposes it, so the class keeps no state between calls and the methods can
 * run in any order. A feed's error document becomes an ArgumentException, and any other network or
 * parse failure propagates as thrown. FriendListPresenter logs these failures per friend, while
 * AddClanPresenter shows their message on the error icon.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Eso2Friends.Friends.Interface.BusinessEntities;
using Eso2Friends.Friends.Services;

namespace Eso2Friends.Friends.Services
{
    /// <summary>
    /// Reads the community XML feeds forward-only, so elements must appear in exactly the order
    /// read here; a missing or reordered element throws.
    /// </summary>
    class Eso2UserService : IEso2UserService
    {
        /// <summary>
        /// Builds one Eso2User from the md=user query for a single player. The name is escaped
        /// before it goes into the query string, and a null name makes Uri.EscapeDataString throw
        /// ArgumentNullException before any request is made.
        /// </summary>
        public Eso2User GetInfo(string name)
        {
            Eso2User retVal = new Eso2User();
            // The using block disposes the reader, and with it the response stream, even when a
            // read in the middle of the parse throws.
            using (XmlReader reader = XmlReader.Create("http://www.agecommunity.com/query/query.aspx?name=" + Uri.EscapeDataString(name) + "&md=user"))
            {
                // Moves onto the first node; IsStartElement and ReadStartElement then skip any
                // declaration or whitespace to reach the root element.
                reader.Read();
                // The service answers unknown names with an <error> document; its text becomes the
                // ArgumentException message.
                if (reader.IsStartElement("error"))
                {
                    // Steps inside the error element so ReadString can collect its text.
                    reader.Read();
                    string msg = reader.ReadString();
                    reader.ReadEndElement();
                    // The closing error tag is consumed before the throw, so an unclosed error
                    // element surfaces as an XmlException and not as this message.
                    throw new ArgumentException(msg);
                }

                // The root of a normal answer must be age3, otherwise ReadStartElement throws an
                // XmlException.
                reader.ReadStartElement("age3");
                {
                    // Element names are compared case-sensitively, so this feed's capitalized
                    // LastUpdated must match exactly.
                    reader.ReadStartElement("LastUpdated");
                    // The timestamp is parsed only to move past it; a value not in XML date-time
                    // form throws here and fails the whole lookup.
                    reader.ReadContentAsDateTime();
                    reader.ReadEndElement();

                    // From here the user element's children must come in the order name, presence,
                    // lastLogin, clanName, clanAbbr, dateJoined.
                    reader.ReadStartElement("user");
                    {
                        reader.ReadStartElement("name");
                        {
                            // ReadString stops at the end tag and leaves the reader on </name>,
                            // where ReadEndElement expects it.
                            retVal.Name = reader.ReadString();
                        }
                        reader.ReadEndElement();

                        reader.ReadStartElement("presence");
                        {
                            // The comparison is case-sensitive; only the exact lowercase "offline"
                            // counts as offline, and anything else is online.
                            retVal.Presence = (string.Compare(reader.ReadString(), "offline", false) == 0) ? Presence.Offline : Presence.Online;
                        }
                        reader.ReadEndElement();

                        reader.ReadStartElement("lastLogin");
                        {
                            // Parsed with XML date-time rules, so the feed must send a value like
                            // 2008-01-31T20:15:00.
                            retVal.LastLogin = reader.ReadContentAsDateTime();
                        }
                        reader.ReadEndElement();

                        reader.ReadStartElement("clanName");
                        {
                            // An empty element leaves the reader on its end tag, where ReadString
                            // would find nothing to read, so the empty case is handled here.
                            if (reader.NodeType != XmlNodeType.EndElement)
                            {
                                // For a player in a clan this holds the full name, while the
                                // abbreviation below is what the friend list shows next to the
                                // name.
                                retVal.ClanName = reader.ReadString();
                            }
                            else
                            {
                                retVal.ClanName = string.Empty;
                            }
                        }
                        reader.ReadEndElement();

                        reader.ReadStartElement("clanAbbr");
                        {
                            if (reader.NodeType != XmlNodeType.EndElement)
                            {
                                retVal.ClanAbbreviation = reader.ReadString();
                            }
                            else
                            {
                                // An empty abbreviation is stored as an empty string rather than
                                // null, so the view always receives a string for a player who is
                                // found.
                                retVal.ClanAbbreviation = string.Empty;
                            }
                        }
                        reader.ReadEndElement();

                        reader.ReadStartElement("dateJoined");
                        {
                            // When the player has no clan join date, ClanDateJoined keeps its
                            // default.
                            if (reader.NodeType != XmlNodeType.EndElement)
                            {
                                retVal.ClanDateJoined = reader.ReadContentAsDateTime();
                            }
                        }
                        reader.ReadEndElement();

                        // Skips the remaining user fields up to </user>.
                        while (reader.NodeType != XmlNodeType.EndElement)
                        {
                            // Skip passes over a whole element together with its children, so each
                            // pass moves one sibling forward and the loop stops on </user>.
                            reader.Skip();
                        }
                        reader.ReadEndElement();

                        // The nine rating blocks are read in a fixed order (s, d, sx, tx, dx, sy,
                        // ty, dy, ky). For each, only points is kept; skillLevel is read only to
                        // move past it.
                        reader.ReadStartElement("ratings");
                        {
                            // Block s fills Age3Rating.Supremacy; ReadStartElement("skillLevel")
                            // requires skillLevel to be the block's first child.
                            reader.ReadStartElement("s");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    // ReadContentAsDecimal parses culture-independently, so
                                    // "1523.5" reads as 1523.5 on any system locale, while a comma
                                    // decimal separator throws.
                                    retVal.Age3Rating.Supremacy = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            // The skip loop above left the reader on </s>, which this call
                            // consumes before the next block is read.
                            reader.ReadEndElement();

                            // Block d fills Age3Rating.Deathmatch.
                            reader.ReadStartElement("d");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.Age3Rating.Deathmatch = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            // The three x blocks fill TwcRating: sx Supremacy, tx Treaty, dx
                            // Deathmatch.
                            reader.ReadStartElement("sx");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TwcRating.Supremacy = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            reader.ReadStartElement("tx");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TwcRating.Treaty = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            reader.ReadStartElement("dx");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TwcRating.Deathmatch = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            // The y blocks fill TadRating: sy Supremacy, ty Treaty, dy Deathmatch.
                            reader.ReadStartElement("sy");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TadRating.Supremacy = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            reader.ReadStartElement("ty");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TadRating.Treaty = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            reader.ReadStartElement("dy");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TadRating.Deathmatch = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            // ky fills TadRating.KingOfTheHill, a value the friend tooltip in
                            // FriendListPresenter does not include among its arguments.
                            reader.ReadStartElement("ky");
                            {
                                reader.ReadStartElement("skillLevel");
                                {
                                    int skillLevel = reader.ReadContentAsInt();
                                }
                                reader.ReadEndElement();

                                reader.ReadStartElement("points");
                                {
                                    retVal.TadRating.KingOfTheHill = reader.ReadContentAsDecimal();
                                }
                                reader.ReadEndElement();

                                // NOTE: ignore the other rating data
                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            reader.ReadEndElement();

                            // NOTE: ignore the other rating data
                            while (reader.NodeType != XmlNodeType.EndElement)
                            {
                                // Any rating blocks after ky are skipped, so new modes at the end
                                // of the list do not break the parse, while a new mode in the
                                // middle does.
                                reader.Skip();
                            }
                        }
                        // After </ratings> nothing more is read; the closing age3 tag and any
                        // later content are never checked before the reader is disposed.
                        reader.ReadEndElement();
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns member names in feed order; a clan with no users returns an empty list.
        /// </summary>
        public List<string> GetClanMembers(string clanName)
        {
            // Stays empty unless at least one u element is read from the users element.
            List<string> retVal = new List<string>();
            // Same query as GetInfo but with md=clan; AddClanPresenter runs it once to validate
            // the name and again on OK.
            using (XmlReader reader = XmlReader.Create("http://www.agecommunity.com/query/query.aspx?name=" + Uri.EscapeDataString(clanName) + "&md=clan"))
            {
                reader.Read();
                // Handled exactly as in GetInfo, so an unknown clan's error text reaches the
                // dialog's error icon through AddClanPresenter.
                if (reader.IsStartElement("error"))
                {
                    reader.Read();
                    string msg = reader.ReadString();
                    reader.ReadEndElement();
                    throw new ArgumentException(msg);
                }

                reader.ReadStartElement("age3");
                {
                    reader.ReadStartElement("LastUpdated");
                    reader.ReadContentAsDateTime();
                    reader.ReadEndElement();

                    // Clan details are skipped; only the user list is used.
                    reader.ReadStartElement("clan");
                    // Skips every child of clan until the reader rests on </clan>, whatever
                    // details the feed includes there.
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();

                    reader.ReadStartElement("users");
                    {
                        // Each pass consumes one whole u element; the loop ends when the reader
                        // reaches the </users> end tag.
                        while (reader.NodeType != XmlNodeType.EndElement)
                        {
                            // Every child of users must be a u element, because any other element
                            // makes ReadStartElement throw.
                            reader.ReadStartElement("u");
                            {
                                reader.ReadStartElement("n");
                                {
                                    // Only each member's n element is kept; the rest of each u
                                    // element is skipped.
                                    retVal.Add(reader.ReadContentAsString());
                                }
                                // The n element must be the first child of each u element, because
                                // it is read before the skip loop.
                                reader.ReadEndElement();

                                while (reader.NodeType != XmlNodeType.EndElement)
                                {
                                    reader.Skip();
                                }
                            }
                            // Consumes </u>, leaving the reader on the next u element or on
                            // </users>.
                            reader.ReadEndElement();
                        }
                    }
                    // Closes users; unlike GetInfo, this method also reads the closing age3 tag
                    // below, so a truncated feed throws here.
                    reader.ReadEndElement();
                }
                reader.ReadEndElement();
            }
            return retVal;
        }

        /// <summary>
        /// Reads the count shown in the status strip; FriendsRefreshWorkItem calls it once, after
        /// every friend has been looked up.
        /// </summary>
        public int GetOnlineUsers()
        {
            // The 0 is overwritten whenever the online element is read; a failed read throws
            // instead of returning it.
            int retVal = 0;
            // The first value after lastUpdated must be the online count; any later elements are
            // ignored.
            using (XmlReader reader = XmlReader.Create("http://www.agecommunity.com/query/esocounts.xml"))
            {
                // This feed has no error-document check, so an unexpected answer fails at the age3
                // or lastUpdated read below.
                reader.Read();
                reader.ReadStartElement("age3");
                {
                    reader.ReadStartElement("lastUpdated");
                    // Read as a plain string, so here, unlike the two other feeds, the timestamp's
                    // format is never checked; the lowercase name must match exactly.
                    reader.ReadContentAsString();
                    reader.ReadEndElement();

                    reader.ReadStartElement("online");
                    // The text must be a whole number that fits in an int, so "1523" gives 1523,
                    // while an empty or fractional value throws.
                    retVal = reader.ReadContentAsInt();
                    reader.ReadEndElement();

                    // Skips any elements after online up to </age3>.
                    while (reader.NodeType != XmlNodeType.EndElement)
                    {
                        reader.Skip();
                    }
                }
                // Consumes </age3>; a root that closes too early or holds unexpected text throws
                // here.
                reader.ReadEndElement();
            }
            return retVal;
        }
    }
}
