/*
 * Binds a list of Canais objects to list rows. The constructor copies the given sequence into a
 * list. GetView reuses the recycled row when one is passed in, or else inflates the ListCanais
 * layout, and fills its two text views from the item at that position.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace DralaRel
{
    public class Base_AdapterCanais : BaseAdapter<Canais>
    {
        List<Canais> items;
        Activity context;
        public Base_AdapterCanais(Activity context, IEnumerable<Canais> items)
            : base()
        {
            this.context = context;
            
            // ToList takes a snapshot, so later changes to the source sequence do not reach the
            // adapter.
            this.items = items.ToList();
        }
        public override Canais this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override long GetItemId(int position)
        {
            // The id is just the row position, so it is not stable if the list were reordered.
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null) 
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ListCanais, null);
            }

            // For example, a Descricao of "News" and a Numero_Canal of "5" give "News - 5".
            view.FindViewById<TextView>(Resource.Id.txtCanal).Text = items[position].Descricao+" - "+ items[position].Numero_Canal;
            view.FindViewById<TextView>(Resource.Id.txtInfo).Text = items[position].Genero;

            return view;
        }
    }

}
