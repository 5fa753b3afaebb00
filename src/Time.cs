namespace Garveto
{
    public class Time
    {
        /// <summary>
        /// day runs from 1 to 7 within the current week.
        /// </summary>
        private int day;
        private int week;

        /// <summary>
        /// get Day.
        /// </summary>
        public int Day
        {
            get
            {
                return this.day;
            }
        }

        /// <summary>
        /// get Week.
        /// </summary>
        public int Week
        {
            get
            {
                return this.week;
            }
        }

        public Time()
        {
            this.day = 1;
            this.week = 1;
        }

        /// <summary>
        /// Method called every new day.
        /// </summary>
        /// <param name="player">
        /// The player object.
        /// </param>
        public void NewDay(Player player)
        {
            // Each day adds 200 gold before any week rollover; when day reaches 8, 8 % 7 == 1, so
            // week goes up and day goes back to 1.
            ++this.day;
            player.gold += 200;
            if (this.day % 7 == 1)
            {
                ++this.week;
                this.day = 1;
            }
        }
    }
}
