/*
 * Gives each subclassed activity its screen: OnCreate runs the base setup first, then inflates the
 * layout id that the subclass supplies.
 */
using Android.OS;
using Android.Support.V7.App;

namespace DralaRel.Activities
{
    public abstract class BaseActivity : AppCompatActivity
    {
        protected abstract int LayoutResource { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(LayoutResource);
        }
    }
}
