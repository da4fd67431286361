/*
 * Shows the programme guide for one channel while its stream keeps playing in a small video view.
 * OnCreate reads the channel description, the stream link and a set of list credentials from the
 * launching intent. It asks the web service for guide entries using the current date and time,
 * shows the first entry in the header and passes the whole list to the list adapter. Playback
 * restarts the same link after any error. Menu or Back closes this screen and reopens
 * ActivityFullScreen, forwarding the carried extras so that screen can rebuild its state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;

namespace DralaRel.Activities
{
    /// <summary>
    /// Landscape only; SingleTop makes a relaunch while this screen is on top reuse the existing
    /// instance instead of stacking a second one.
    /// </summary>
    [Activity(Label = "ActivityEpg", MainLauncher = false, Icon = "@drawable/logo", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class ActivityEpg : Activity
    {
        TextView txtSinopse;
        TextView txtBridelix;
        TextView txtNomeEmissora;
        VideoView videoview1;

        /// <summary>
        /// Stream URL played here; OnKeyDown sends it back to ActivityFullScreen under the llink_hd
        /// key, which that screen plays on create.
        /// </summary>
        string llink;
        string link_escolhido;
        /// <summary>
        /// The credential strings are not used for playback here; they are only forwarded back in
        /// OnKeyDown so ActivityFullScreen can rebuild its links.
        /// </summary>
        string Intent_UserList;
        string Intent_PasswordList;
        string Intent_UserList2;
        string Intent_PasswordList2;
        string usuario_lista_global;
        string password_lista_global;
        string usuario_lista_global2;
        string password_lista_global2;
        string Intent_Numero_Canal;
        string Intent_Descricao_Canal;
        string UsuarioIntent;
        string sd_hd;
        string NumeroCanal;
        /// <summary>
        /// Web service proxy created with the activity and used here only for the guide query.
        /// </summary>
        br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.epg);

            Intent_Descricao_Canal = Intent.GetStringExtra("descricao_canal");
            Intent_UserList = Intent.GetStringExtra("Intent_UserList");
            Intent_PasswordList = Intent.GetStringExtra("Intent_PasswordList");
            Intent_UserList2 = Intent.GetStringExtra("Intent_UserList2");
            Intent_PasswordList2 = Intent.GetStringExtra("Intent_PasswordList2");
            usuario_lista_global = Intent.GetStringExtra("usuario_lista_global");
            password_lista_global = Intent.GetStringExtra("password_lista_global");
            usuario_lista_global2 = Intent.GetStringExtra("usuario_lista_global2");
            password_lista_global2 = Intent.GetStringExtra("password_lista_global2");
            UsuarioIntent = Intent.GetStringExtra("Usuario");
            llink = Intent.GetStringExtra("llink");
            sd_hd = Intent.GetStringExtra("sd_hd");
            link_escolhido = Intent.GetStringExtra("link_escolhido");
            NumeroCanal = Intent.GetStringExtra("numero_canal");


            // Builds the query values: the year stays as is, and month, day, hour and minute are
            // padded to two digits. For example, month 3, day 5 at 9:07 give mes "03", dia "05"
            // and hr "0907", and data is the year followed by "0305".
            var sdate = DateTime.Now.Date;
            var ano = sdate.Year.ToString();
            var mes = sdate.Month.ToString();
            var dia = sdate.Day.ToString();
            var hora = DateTime.Now.Hour.ToString();
            var minutos = DateTime.Now.Minute.ToString();
            if (mes.Length == 1)
            {
                mes = "0" + mes;
            }
            if (hora.Length == 1)
            {
                hora = "0" + hora;
            }
            if (minutos.Length == 1)
            {
                minutos = "0" + minutos;
            }
            if (dia.Length == 1)
            {
                dia = "0" + dia;
            }
            var data = ano + mes + dia;
            var hr = hora + minutos;
            // The service returns JSON, which is deserialized straight into Epg items; the call
            // blocks OnCreate until it answers.
            List<Epg> listItems = JsonConvert.DeserializeObject<List<Epg>>(servico.ListaEpgCanal(Intent_Descricao_Canal, data, hr));

            txtSinopse = FindViewById<TextView>(Resource.Id.txtSinopse);
            txtBridelix = FindViewById<TextView>(Resource.Id.txtBridelix);
            txtNomeEmissora = FindViewById<TextView>(Resource.Id.txtNomeEmissora);
            videoview1 = FindViewById<VideoView>(Resource.Id.vv);

            // Only the first entry (counter == 1) fills the synopsis and the "Ao Vivo" header;
            // later entries only advance the counter. With an empty list, the header keeps the
            // layout's default text.
            int counter = 1;
            foreach (Epg programa in listItems)
            {
                if(counter == 1){
				txtSinopse.Text = programa.Descricao;
				txtBridelix.Text = "Ao Vivo : "+programa.Descricao_Canal+" - "+programa.Titulo;
				
				}
				counter++;
             }
			
			
			var uri = Android.Net.Uri.Parse(llink);

                                videoview1.SetVideoURI(uri);
                                videoview1.Start();
			
            ListView lv = FindViewById<ListView>(Resource.Id.listView1);
            lv.Adapter = new Base_Adapter_Epg(this, listItems);
			
			// The handler is attached after Start, which works because the video view reports
			// errors asynchronously.
			videoview1.Error += new EventHandler<Android.Media.MediaPlayer.ErrorEventArgs>(VideoView_Error);
		   
			
		}
		
		 public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Finish only marks this activity to close, so the StartActivity call below still
            // runs. The extras llink_hd2 and NomeCanal are not kept in fields and are read again
            // from this activity's own intent.
            if ((keyCode == Android.Views.Keycode.Menu) || (keyCode == Android.Views.Keycode.Back))
            {
                Finish();
                var myIntent = new Intent(this, typeof(ActivityFullScreen));
                myIntent.PutExtra("llink_hd", llink);
                myIntent.PutExtra("llink_hd2", Intent.GetStringExtra("llink_hd2"));
                myIntent.PutExtra("NomeCanal", Intent.GetStringExtra("NomeCanal"));
                myIntent.PutExtra("Usuario", UsuarioIntent);
                myIntent.PutExtra("link_escolhido", link_escolhido);
                myIntent.PutExtra("Intent_UserList", Intent_UserList);
                myIntent.PutExtra("Intent_PasswordList", Intent_PasswordList);
                myIntent.PutExtra("Intent_UserList2", Intent_UserList2);
                myIntent.PutExtra("Intent_PasswordList2", Intent_PasswordList2);
                myIntent.PutExtra("usuario_lista_global", usuario_lista_global);
                myIntent.PutExtra("password_lista_global", password_lista_global);
                myIntent.PutExtra("usuario_lista_global2", usuario_lista_global2);
                myIntent.PutExtra("password_lista_global2", password_lista_global2);
                myIntent.PutExtra("numero_canal", NumeroCanal);
                myIntent.PutExtra("sd_hd", sd_hd);
                StartActivity(myIntent);
            }


            // The base handler still runs after Menu or Back has been handled here.
            return base.OnKeyDown(keyCode, e);
        }
		
		
		/// <summary>
		/// Each reported error reloads llink from the start; nothing here counts or limits the
		/// attempts.
		/// </summary>
		private void VideoView_Error(object sender, Android.Media.MediaPlayer.ErrorEventArgs e)
        {

                    var uri = Android.Net.Uri.Parse(llink);

                    videoview1.SetVideoURI(uri);
                    videoview1.Start();
        }		
    }
}
