/*
 * Holds a flat record of integer fields with no behavior; since it is a struct, assigning or
 * passing it copies every field, so edits to a copy never reach the original.
 */
namespace PrilaVio
{
    public struct GameData
    {
        /// <summary>
        /// In a new or default instance every field, this one included, starts at zero.
        /// </summary>
        public int langf;

        /// <summary>
        /// Stages 4, 8, 12, 16, 20, 28 and 29 have only the first field, while each other stage
        /// from 1 to 27 also has a second one.
        /// </summary>
        public int stage1f;
        public int stage1f2;
        public int stage2f;
        public int stage2f2;
        public int stage3f;
        public int stage3f2;
        public int stage4f;
        public int stage5f;
        public int stage5f2;
        public int stage6f;
        public int stage6f2;
        public int stage7f;
        public int stage7f2;
        public int stage8f;
        public int stage9f;
        public int stage9f2;
        public int stage10f;
        public int stage10f2;
        public int stage11f;
        public int stage11f2;
        public int stage12f;
        public int stage13f;
        public int stage13f2;
        public int stage14f;
        public int stage14f2;
        public int stage15f;
        public int stage15f2;
        public int stage16f;
        public int stage17f;
        public int stage17f2;
        public int stage18f;
        public int stage18f2;
        public int stage19f;
        public int stage19f2;
        public int stage20f;
        public int stage21f;
        public int stage21f2;
        public int stage22f;
        public int stage22f2;
        public int stage23f;
        public int stage23f2;
        public int stage24f;
        public int stage24f2;
        public int stage25f;
        public int stage25f2;
        public int stage26f;
        public int stage26f2;
        public int stage27f;
        public int stage27f2;
        public int stage28f;
        public int stage29f;

        public int star;
        public int coin;

        /// <summary>
        /// There are sixteen numbered fields plus awardall, which is stored on its own and not
        /// computed from them here.
        /// </summary>
        public int award01;
        public int award02;
        public int award03;
        public int award04;
        public int award05;
        public int award06;
        public int award07;
        public int award08;
        public int award09;
        public int award10;
        public int award11;
        public int award12;
        public int award13;
        public int award14;
        public int award15;
        public int award16;
        public int awardall;

        /// <summary>
        /// These counters have no bounds checks, so in unchecked code they wrap past int.MaxValue.
        /// </summary>
        public int killcount;
        public int downcount;
    }
}
