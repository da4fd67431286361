/*
 * Loads the same grid layout and tile adapter as the main mosaic screen but reacts to only one
 * tap: position 1 shows a short toast with the position number. It calls no service and starts no
 * other activity. Two handlers are attached to ItemClick, and they run in the order they were
 * subscribed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace DralaRel.Activities
{
    [Activity(Label = "ActivityNewMosaico", MainLauncher = false)]
    public class ActivityNewMosaico : Activity
    {
        string Intent_UserList;
        string Intent_PasswordList;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            // Reuses the ActivityMosaico layout, so that layout must keep a GridView with id
            // gridview for the next line to work.
            SetContentView(Resource.Layout.ActivityMosaico);

            var gridview = FindViewById<GridView>(Resource.Id.gridview);
            gridview.Adapter = new ImageAdapter(this);

            gridview.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
            {
                // Every other position falls through without any visible effect.
                if (args.Position.ToString() == "1")
                {
                    Toast.MakeText(this, args.Position.ToString()+" REDE TV ", ToastLength.Short).Show();
                }
            };


            gridview.FocusChange += Gridview_FocusChange;
            gridview.ItemSelected += Gridview_ItemSelected;
            gridview.NothingSelected += Gridview_NothingSelected;
            
            // executa comando clique gridview
            gridview.ItemClick += Gridview_ItemClick; 

            

        }

        void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var position = e.Position;
        }


        private void Gridview_NothingSelected(object sender, AdapterView.NothingSelectedEventArgs e)
        {
        }

        private void Gridview_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {

        }


        void Gridview_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
        }

    }
}
