/*
 * Holds one user's profile as plain settable properties, with no validation or logic: name, online
 * presence, last login, clan name, abbreviation and join date, and three Rating objects. Until
 * set, the strings are null, the dates are DateTime.MinValue and Presence reads as Offline.
 */
using System;

namespace Eso2Friends.Friends.Interface.BusinessEntities
{
    public class Eso2User
    {
        #region Fields

        private string _name;
        private Presence _presence;
        private DateTime _lastLogin;
        private string _clanName;
        private string _clanAbbreviation;
        private DateTime _clanDateJoined;
        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }

            set { _name = value; }
        }

        public Presence Presence
        {
            get { return _presence; }

            set { _presence = value; }
        }

        public DateTime LastLogin
        {
            get { return _lastLogin; }

            set { _lastLogin = value; }
        }

        public string ClanName
        {
            get { return _clanName; }

            set { _clanName = value; }
        }

        public string ClanAbbreviation
        {
            get { return _clanAbbreviation; }

            set { _clanAbbreviation = value; }
        }

        public DateTime ClanDateJoined
        {
            get { return _clanDateJoined; }

            set { _clanDateJoined = value; }
        }

        public Rating Age3Rating
        {
            get { return _age3Rating; }

            set { _age3Rating = value; }
        }

        public Rating TwcRating
        {
            get { return _twcRating; }

            set { _twcRating = value; }
        }

        public Rating TadRating
        {
            get { return _tadRating; }

            set { _tadRating = value; }
        }
        #endregion

        /// <summary>
        /// The three ratings are created up front, so a fresh user already holds all-zero Rating
        /// objects. Callers can then set individual scores, such as TwcRating.Treaty, without first
        /// assigning a Rating.
        /// </summary>
        private Rating _age3Rating = new Rating();
        private Rating _twcRating = new Rating();
        private Rating _tadRating = new Rating();
    }
}
