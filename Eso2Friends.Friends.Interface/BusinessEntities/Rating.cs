/*
 * Groups four decimal scores, one per property, with no logic; each starts at 0 until set. The
 * owning user holds three separate instances of this class.
 */
namespace Eso2Friends.Friends.Interface.BusinessEntities
{
    public class Rating
    {
        #region Fields

        private decimal _supremacy;
        private decimal _deathmatch;
        private decimal _treaty;
        private decimal _kingOfTheHill;
        #endregion

        #region Properties

        public decimal Supremacy
        {
            get { return _supremacy; }

            set { _supremacy = value; }
        }

        public decimal Deathmatch
        {
            get { return _deathmatch; }

            set { _deathmatch = value; }
        }

        public decimal Treaty
        {
            get { return _treaty; }

            set { _treaty = value; }
        }

        public decimal KingOfTheHill
        {
            get { return _kingOfTheHill; }

            set { _kingOfTheHill = value; }
        }
        #endregion
    }
}
