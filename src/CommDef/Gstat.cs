/*
 * State codes 0 to 4, with Num counting them as 5.
 */
namespace CommDef
{
    public static class Gstat
    {
        /// <summary>
        /// None is -1, outside the 0 to Num-1 range.
        /// </summary>
        public const int None = -1;
        public const int Home = 0;
        public const int Play = 1;
        public const int Rule = 2;
        public const int Jsk = 3;
        public const int Pause = 4;
        public const int Num = 5;
    }
}
