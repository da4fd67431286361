/*
 * Hosts a navigation drawer over a content frame. LayoutResource gives BaseActivity the
 * activity_main layout, and OnCreate reads the user and adult extras and wires the drawer's menu
 * items to ListItemClicked. ListItemClicked either replaces the content frame with Fragment1,
 * passing both extras as arguments, or asks for confirmation before finishing the activity. A
 * fresh start selects home automatically. The action bar's home button opens the drawer.
 */
using System;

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
using DralaRel.br.com.priravel.app;
using DralaRel.Fragments;
using DralaRel.Models;
using Android.Support.V4.App;
using Android.Support.V7.App;

namespace DralaRel.Activities
{
    [Activity(Label = "KTV - Versão 6.0",
              MainLauncher = false, Icon = "@drawable/LogoKtv",
          LaunchMode = Android.Content.PM.LaunchMode.SingleTop
              , ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]

    public class MainActivity : BaseActivity
    {
        /// <summary>
        /// Starts at -1 so the first ListItemClicked(0) is not treated as a repeat of the current
        /// position.
        /// </summary>
        private int oldPosition = -1;
        string Intent_Usuario;
        string Intent_Adulto;

        DrawerLayout drawerLayout;
        NavigationView navigationView;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.activity_main;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            base.OnCreate(savedInstanceState);

            // Missing extras become the literal text "Null" instead of null, and that text is what
            // the home fragment receives.
            Intent_Usuario = this.Intent.GetStringExtra("usuario") ?? "Null";
            Intent_Adulto = this.Intent.GetStringExtra("Adulto") ?? "Null";

         drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerlayout);
         // SupportActionBar is used only after base.OnCreate, which has to have run for the bar to
         // be available.
         SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.menu);

         navigationView = FindViewById<NavigationView>(Resource.Id.navigationView);
         // Each menu id maps to a position: home to 0, lists to 1, exit to 3. Position 1 has no
         // case in ListItemClicked, so choosing it only records oldPosition = 1 and leaves the
         // current fragment on screen.
         navigationView.NavigationItemSelected += (sender, e) =>
         {
             e.MenuItem.SetChecked(true);

             //react to click here and swap fragments or navigate
             switch (e.MenuItem.ItemId)
             {
                 case Resource.Id.nav_home:
                     ListItemClicked(0);
                     break;
                 case Resource.Id.nav_listas:
                     ListItemClicked(1);
                     break;
                 case Resource.Id.nav_sair:
                     ListItemClicked(3);
                     break;
             }

             // The snackbar and the drawer closing happen for every menu item, including ids the
             // switch does not handle.
             Android.Support.Design.Widget.Snackbar.Make(drawerLayout, "Você escolheu : " + e.MenuItem.TitleFormatted, Android.Support.Design.Widget.Snackbar.LengthLong).Show();

             drawerLayout.CloseDrawers();
         };


         // Skipped when the activity is recreated from saved state, so the automatic home
         // selection happens only on a fresh start.
         if (savedInstanceState == null)
         {
          ListItemClicked(0);
         }

        }

        void ListItemClicked(int position)
        {
            // Choosing the same position twice in a row is ignored, except for 3, so the exit
            // dialog can be opened again after it was cancelled. For example, tapping home while
            // home is shown returns here.
            if (position == oldPosition && position != 3)
                return;

            oldPosition = position;

            Android.Support.V4.App.Fragment fragment = null;
            switch (position)
            {
                case 0: // HOME

                    // TENTAR PASSAR USUÁRIO //////////////  TENTAR PASSAR USUÁRIO     
                    Bundle bnd  = new Bundle();
                    // Bundle keys are lowercase "usuario" and "adulto". The fragment has to read
                    // these names, which differ from the "Adulto" intent extra.
                    bnd.PutString("usuario", Intent_Usuario);
                    bnd.PutString("adulto", Intent_Adulto);
                    this.FragmentManager.BeginTransaction();
                    fragment = DralaRel.Fragments.Fragment1.NewInstance();
                    // Arguments are attached before the transaction commits, so the fragment has
                    // them once it is added.
                    fragment.Arguments = bnd;
                    // TENTAR PASSAR USUÁRIO //////////////  TENTAR PASSAR USUÁRIO
                    SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
                    break;

                case 3: // SAIR DO APP

                    var alerta = new Android.App.AlertDialog.Builder(this);
                    alerta.SetTitle("ZenvaDor");
                    alerta.SetMessage("Deseja realmente sair do Aplicativo ?");
                    // Finish runs only on the positive answer. The negative button has an empty
                    // handler, so the dialog just closes.
                    alerta.SetPositiveButton("Sim", (senderAlert, args) => { Finish(); });
                    alerta.SetNegativeButton("Não", (senderAlert, args) => { });

                    alerta.Create().Show();

                    break;
            }

        }

        /// <summary>
        /// A yes/no dialog with a different title and message from the one in case 3. Answering yes
        /// finishes the activity.
        /// </summary>
        private void AlertaSair()
        {
            var alerta = new Android.App.AlertDialog.Builder(this);
            alerta.SetTitle("Deseja mesmo sair ?");
            alerta.SetMessage("Aplicativo Facil Tv Total");
            alerta.SetPositiveButton("Sim", (senderAlert, args) => { Finish(); });
            alerta.SetNegativeButton("Não", (senderAlert, args) => { });

            alerta.Create().Show();

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Android.Resource.Id.Home is the action bar's home button. It opens the drawer
                // from the start edge, and every other item falls through to the base
                // implementation.
                case Android.Resource.Id.Home:
                    drawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.Start);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
