/*
 * Plain value type holding two integer positions and an integer count.
 */
namespace NorreLix
{
    public struct KeyWordStats
    {
        public int FirstPosition;
        public int SecondPosition;
        public int Count;
    }
}
