/*
 * Plays one channel full screen, falling back through a chain of stream links, and lets the remote
 * control pick a channel. OnCreate reads the links and list credentials from the intent, plays
 * llink_hd with a service token appended, and starts a one-second timer that reports list access
 * to the web service. VideoView_Error counts playback errors and, based on that count and the
 * channel description, swaps in another token, the backup link llink_hd2 or closes the activity.
 * SetaCanal takes key names: digits build NumeroCanal, up and down ask the service for the
 * neighbouring channel, and Enter resolves the SD/HD link and plays it through MudaCanal.
 * CarregaEpgCanal hands the same extras to ActivityEpg, which hands them back on return.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using System;
using Android.Net;
using Android.Media;
using System.Timers;
using Mirevel.BridelixTvPlus;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.IO;

namespace DralaRel.Activities
{
    [Activity(Label = "ActivityFullScreen", MainLauncher = false, Icon = "@drawable/LogoKtv", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class ActivityFullScreen : Activity
    {

        /// <summary>
        /// Playback error count since creation; VideoView_Error advances it and the catch in
        /// PlayVideo reads it to choose between restarting, switching to the backup link or
        /// closing.
        /// </summary>
        int count = 0;
        int count2 = 0;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread, so
        /// t_Elapsed must not touch views.
        /// </summary>
        System.Timers.Timer t;

        VideoView videoView;
        TextView txtCanal;
        TextView txtDescricao;
        string llink;
		string link_escolhido; 
       
        string link_final = "";

        string link_redundancia = "";
        bool link_primario = true;
        string NumeroCanal;
        string NomeCanal;
        string TS_M3U8;
        string UsuarioIntent;
        string sd_hd;
        int erros = 0;
        string LinkControleRemotoTS;
        string LinkControleRemotoM3U8;
        string Intent_UserList;
        string Intent_Descricao_Canal;

        string Intent_PasswordList;
        string Intent_UserList2;
        string Intent_PasswordList2;
        string usuario_lista_global;
        string password_lista_global;
        string usuario_lista_global2;
        string password_lista_global2;
        string Intent_Id_Lista;
        string Intent_id_lista2;
        string llink_sd;

        /// <summary>
        /// Base URL of the primary stream; tokens are appended to copies of it and never stored
        /// back. SetaCanal replaces it on an HD channel change.
        /// </summary>
        string llink_hd;
        /// <summary>
        /// Backup stream link, always played as given with no token appended.
        /// </summary>
        string llink_hd2;




        protected override void OnCreate(Bundle savedInstanceState)
        {
            erros = 0;
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.fulscreen);
            // The NomeCanal extra becomes the channel description that VideoView_Error compares
            // against, and CarregaEpgCanal sends it back out as NomeCanal.
            Intent_Descricao_Canal = Intent.GetStringExtra("NomeCanal");
            Intent_UserList = Intent.GetStringExtra("Intent_UserList");
            Intent_PasswordList = Intent.GetStringExtra("Intent_PasswordList");
            Intent_UserList2 = Intent.GetStringExtra("Intent_UserList2");
            Intent_PasswordList2 = Intent.GetStringExtra("Intent_PasswordList2");
            usuario_lista_global = Intent.GetStringExtra("usuario_lista_global");
            password_lista_global = Intent.GetStringExtra("password_lista_global");
            usuario_lista_global2 = Intent.GetStringExtra("usuario_lista_global2");
            password_lista_global2 = Intent.GetStringExtra("password_lista_global2");
            sd_hd = Intent.GetStringExtra("sd_hd");
            llink_sd = Intent.GetStringExtra("llink_sd");
            llink_hd = Intent.GetStringExtra("llink_hd");
            llink_hd2 = Intent.GetStringExtra("llink_hd2");
            UsuarioIntent = Intent.GetStringExtra("Usuario");
            llink = Intent.GetStringExtra("llink");
            NumeroCanal = Intent.GetStringExtra("numero_canal");

			
            videoView = FindViewById<VideoView>(Resource.Id.videoView1);
            txtCanal = FindViewById<TextView>(Resource.Id.txtCanal);
            txtDescricao = FindViewById<TextView>(Resource.Id.txtDescricao);

            txtCanal.Visibility = Android.Views.ViewStates.Visible;
            txtDescricao.Visibility = Android.Views.ViewStates.Visible;
            txtCanal.Click += TxtCanal_Click;

            // Because token is true, the URL actually played is llink_hd + Token1(), while llink
            // keeps the bare llink_hd.
            PlayVideo(llink_hd,false, true);

            videoView.Error += new EventHandler<Android.Media.MediaPlayer.ErrorEventArgs>(VideoView_Error);


            // A 1000 ms interval means one service call (two with a second list id) every second
            // until OnDestroy, or a BACK key in SetaCanal, stops it.
            t = new System.Timers.Timer();
            t.Interval = 1000;
            t.Elapsed += new ElapsedEventHandler(t_Elapsed);
            t.Start();

        }

        /// <summary>
        /// Stores _link in llink first. When token is true, _link is then replaced by llink_hd plus
        /// Token1(), so the argument only decides the played URL when token is false;
        /// PlayVideo(llink_hd2, true, false) plays llink_hd2 unchanged.
        /// </summary>
        void PlayVideo(string _link,bool erroPlay,bool token)
        {
            br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
           
            try{
                llink = _link;
                if (token == true)
                {
                    _link = llink_hd + servico.Token1();
                }
                                        var uri = Android.Net.Uri.Parse(_link);

                                        videoView.SetVideoURI(uri);
                                        videoView.RequestFocus();
                                        videoView.Start();

            }catch (Exception ex)
            {
                // If an exception occurs, what happens next depends on count. With fewer than two
                // errors, the view is simply restarted. On the third attempt, if the failing link
                // is not the backup, playback recurses once onto llink_hd2 with token false, so it
                // cannot return to the token path. Otherwise the activity closes.
                if(count < 2){
                videoView.Start();
                }else if (count < 3 && _link != llink_hd2)
                {
                    PlayVideo(llink_hd2,true, false);

                }else
                {
                    Finish();

                }
            }
			
        }
        /// <summary>
        /// Traced for a description other than the excluded literal: error 1 sets llink to llink_hd
        /// + Token1() and replays it, error 2 replaces it with llink_hd + Token2(), and error 3
        /// closes the activity. Each token is built from llink_hd, so tokens never stack. For the
        /// excluded description, no token is applied: error 1 replays llink unchanged, and from
        /// error 2 onward the backup llink_hd2 is played.
        /// </summary>
        private void VideoView_Error(object sender, Android.Media.MediaPlayer.ErrorEventArgs e)
        {
            br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
            count++;
            if (count == 1)
            {
                if(Intent_Descricao_Canal != "SBT"){
                llink = llink_hd + servico.Token1();
                }
            }
            if (count == 2)
            {
                if (Intent_Descricao_Canal != "SBT")
                {
                    llink = llink_hd + servico.Token2();
                }
            }
            if (count == 3)
            {
                if (Intent_Descricao_Canal != "SBT")
                {
                    Finish();
                    return;
                }
            }
            if (count == 4)
            {
                if (Intent_Descricao_Canal != "SBT")
                {
                    llink = llink_hd + servico.Token4();
                }
            }
            if (count == 5)
            {
                if (Intent_Descricao_Canal != "SBT")
                {
                    llink = llink_hd + servico.Token5();
                }
            }

            // Token false here, so the tokenized llink built above is played as is rather than
            // getting Token1 again.
            if (count < 2 || Intent_Descricao_Canal != "SBT")
            {
                PlayVideo(llink,true, false);
            }
			else
			{
                try{
                   PlayVideo(llink_hd2,true, false);
                }catch (Exception ex)
                {
                    Toast.MakeText(this, "CANAL NÃO DISPONÍVEL NO MOMENTO. TENTE MAIS TARDE.", ToastLength.Long).Show();
                    Finish();
                }
                   
			}
            
        }

        private void TxtCanal_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs every second on a timer thread. A second update is sent only when the second list
        /// id is non-empty, and a new proxy is created on each tick.
        /// </summary>
        protected void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
            servico.AtualizaUltimoAcessoLista(Intent_Id_Lista,UsuarioIntent);
            if (Intent_id_lista2 != null && Intent_id_lista2 != "")
            {
                servico.AtualizaUltimoAcessoLista(Intent_id_lista2, UsuarioIntent);
            }
			           
			           
        }

        /// <summary>
        /// Both labels are cleared, access is reported, and link is played directly with no token.
        /// A failure shows a toast but keeps the activity open. llink is not updated here, so later
        /// error retries are still built from llink_hd.
        /// </summary>
        protected void MudaCanal(string link)
        {
            txtCanal = FindViewById<TextView>(Resource.Id.txtCanal);
            videoView = FindViewById<VideoView>(Resource.Id.videoView1);
			txtCanal.Text = "";
			txtDescricao.Text = "";
            try
            {
                br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
                servico.AtualizaUltimoAcessoLista(Intent_Id_Lista, UsuarioIntent);
                if (Intent_id_lista2 != null && Intent_id_lista2 != "")
                {
                    servico.AtualizaUltimoAcessoLista(Intent_id_lista2, UsuarioIntent);
                }
                txtCanal.Visibility = Android.Views.ViewStates.Visible;
                var uri = Android.Net.Uri.Parse(link);
                videoView.SetVideoURI(uri);
                videoView.RequestFocus();
                videoView.Start();
				
            }catch (Exception ex){
                Toast.MakeText(this, "CANAL NÃO DISPONÍVEL NO MOMENTO. TENTE MAIS TARDE.", ToastLength.Long).Show();
            }



        }
		
		public void SetaCanal(string tecla)
        {
			// Up, down, Enter and BACK act only while a channel number is present; Del and the
			// digit keys sit outside this block, so a number can be typed starting from empty.
			if(NumeroCanal != "")
			{
			br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
			
            if (tecla == "TvRadioService" || tecla == "DpadUp")
            {
                if (NumeroCanal != "")
                {
                    try
                    {
                        
                    // The service answers with a JSON list, and the loop keeps the last entry's
                    // number and name. An empty list leaves NumeroCanal unchanged. Any service or
                    // parse failure is swallowed before the labels are set, so the display stays
                    // as it was.
                    List<Canais> listItems = JsonConvert.DeserializeObject<List<Canais>>(servico.CanalUpControleRemotoBridelix(NumeroCanal));
                        foreach (Canais canal in listItems)
                        {
                            NumeroCanal = canal.Numero_Canal;
                            NomeCanal = canal.Descricao;
                        }
                       txtCanal.Text = NumeroCanal;
                       txtDescricao.Text = NomeCanal;
                    }
                    catch (Exception ex)
                    {
                    }
                } 
            }
            if (tecla == "TvTeletext" || tecla == "DpadDown")
            {
                 
				 if (NumeroCanal != "")
				 {
					try
					{
					List<Canais> listItems = JsonConvert.DeserializeObject<List<Canais>>(servico.CanalDownControleRemotoBridelix(NumeroCanal));
					    foreach (Canais canal in listItems)
                        {
                            NumeroCanal = canal.Numero_Canal;
							NomeCanal = canal.Descricao;
				        }
					   txtCanal.Text = NumeroCanal;
                       txtDescricao.Text = NomeCanal;
                    }
					 catch (Exception ex)
                    {
                    }
				} 
            }


            // "Enter" must match exactly, while DPADCENTER is compared case-insensitively.
            if (tecla == "Enter" ||tecla.ToUpper() == "DPADCENTER")
            {
                // The SD link is fetched, passed through pl.Plus after Versao is set from the
                // service, and then has the global list user and password swapped for this user's
                // own pair.
                llink_sd = servico.PlusUrlCanalControleRemotoBridelix(NumeroCanal,"SD");

                TV pl = new TV(Provider.Bridelix);
                pl.Versao = servico.VersaoPlaystore();
                llink_sd = pl.Plus(llink_sd);
                llink_sd = llink_sd.Replace(usuario_lista_global, Intent_UserList);
                llink_sd = llink_sd.Replace(password_lista_global, Intent_PasswordList);
                link_escolhido = llink_sd;
                // In HD mode a non-empty HD link is built the same way using the second credential
                // pair and replaces the SD choice. llink_hd is updated only on this path, which is
                // what later error retries use.
                if (sd_hd == "HD")
                {
                     llink_hd = servico.PlusUrlCanalControleRemotoBridelix(NumeroCanal, "HD");
                    if (llink_hd != "")
                    {
                        TV pl2 = new TV(Provider.Bridelix);
                        pl2.Versao = servico.VersaoPlaystore();
                        llink_hd= pl2.Plus(llink_hd);
                        llink_hd = llink_hd.Replace(usuario_lista_global2, Intent_UserList2);
                        llink_hd = llink_hd.Replace(password_lista_global2, Intent_PasswordList2);
                        link_escolhido = llink_hd;
                    }
                }
                MudaCanal(link_escolhido);
            }

            if (tecla.ToUpper() == "BACK")
            {
                // The timer is stopped before Finish so no further access reports are sent from
                // this screen.
                t.Stop();
                Finish();
            }
            
			}
			
			if (tecla == "Del" && NumeroCanal != "")
                {
                    // Removes the last digit, so "123" becomes "12"; the empty check keeps
                    // Substring from running on an empty string.
                    NumeroCanal = NumeroCanal.Substring(0, NumeroCanal.Length - 1);
                    txtCanal.Text = NumeroCanal;
					txtDescricao.Text = "";
                }
				
				if (tecla == "Num0")
                {
                    // Each digit key appends to the current number, so pressing 1 then 2 gives
                    // "12"; the label updates after every key.
                    NumeroCanal = NumeroCanal + "0";
                    txtCanal.Text = NumeroCanal;
                }

                if (tecla == "Num1")
                {
                    NumeroCanal = NumeroCanal + "1";
                    txtCanal.Text = NumeroCanal;
                }

                if (tecla == "Num2")
                {
                    NumeroCanal = NumeroCanal + "2";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num3")
                {
                    NumeroCanal = NumeroCanal + "3";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num4")
                {
                    NumeroCanal = NumeroCanal + "4";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num5")
                {
                    NumeroCanal = NumeroCanal + "5";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num6")
                {
                    NumeroCanal = NumeroCanal + "6";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num7")
                {
                    NumeroCanal = NumeroCanal + "7";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num8")
                {
                    NumeroCanal = NumeroCanal + "8";
                    txtCanal.Text = NumeroCanal;
                }
                if (tecla == "Num9")
                {
                    NumeroCanal = NumeroCanal + "9";
                    txtCanal.Text = NumeroCanal;
                }
				
				
				
        }

        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {

                if (keyCode == Android.Views.Keycode.Enter)
                {
                    // Enter replays llink_hd with a fresh Token1 appended; the key still goes on
                    // to the base handler.
                    PlayVideo(llink_hd, true,true);
                }
            return base.OnKeyDown(keyCode, e);
        }

        void CarregaEpgCanal()
        {
            br.com.priravel.app.WSSCHOOL servico = new br.com.priravel.app.WSSCHOOL();
            // The service maps the channel number to a guide description; an empty answer means no
            // guide, and the player stays open.
            string descricao_Canal = servico.IdEpgNumeroCanal(NumeroCanal);

            if(descricao_Canal != "")
            {
                Finish();
                var myIntent = new Intent(this, typeof(ActivityEpg));
                myIntent.PutExtra("descricao_canal", descricao_Canal);
                // llink is the bare link or, after an error, the tokenized one; ActivityEpg plays
                // it and returns it as llink_hd.
                myIntent.PutExtra("llink", llink);
                myIntent.PutExtra("llink_hd2", llink_hd2);
                myIntent.PutExtra("NomeCanal", Intent_Descricao_Canal);
                myIntent.PutExtra("Usuario", UsuarioIntent);
                myIntent.PutExtra("sd_hd", sd_hd);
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
                StartActivity(myIntent);

                
            }
        }
		
        protected override void OnDestroy()
        {
            // Stops the timer so its thread-pool callbacks stop calling the service once the
            // activity is gone.
            t.Stop();
            base.OnDestroy();
        }

		protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Forces a full collection across all generations after the base dispose.
            GC.Collect(GC.MaxGeneration);
            //DESTROY LIMPAR A MEMORIA
        }
    }
}
