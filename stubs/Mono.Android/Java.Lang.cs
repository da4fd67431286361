// Stand-in for the Android framework: the Java base object that Android types derive from.
namespace Java.Lang
{
    public class Object
    {
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
