/*
 * An empty fragment type with no views or state; NewInstance just returns a new one.
 */
namespace DralaRel.Fragments
{
    public class Fragment1 : Android.Support.V4.App.Fragment
    {
        public static Fragment1 NewInstance()
        {
            return new Fragment1();
        }
    }
}
