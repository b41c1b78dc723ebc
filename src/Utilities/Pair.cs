/*
 * Holds two values of independent types in public, mutable fields.
 */
namespace Rapunzel_Demo.Utilities
{
    public class Pair<T1, T2>
    {
        public T1 item1;
        public T2 item2;

        public Pair(T1 i1, T2 i2)
        {
            item1 = i1;
            item2 = i2;
        }
    }
}
