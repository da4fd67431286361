/*
 * Logs a user in through the web service and enforces one active session per device MAC. On
 * create, it restores the saved username and password from AppPreferences and logs in
 * automatically when a password is stored. FazLogin asks which MAC holds the user's session,
 * validates the password and registers this device when no session exists. It refuses when another
 * MAC holds the session, and on success saves the credentials and opens ActivityMosaico. The
 * release button checks the same credentials and asks the service to clear the user's active
 * session. Back asks for confirmation before closing.
 */
using Android.App;
using Android.Content;
using Android.Net.Wifi;
using Android.OS;
using Android.Telephony;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using DralaRel.br.com.priravel.app;
using System;
using System.Threading.Tasks;

namespace DralaRel.Activities
{
    /// <summary>
    /// MainLauncher true makes this the activity opened from the launcher.
    /// </summary>
    [Activity(Label = "KTV - Versão 6.0", MainLauncher = true, Icon = "@drawable/LogoKtv")]
    public class ActivityLogin : Activity
    {

        EditText txtUsuario;
        EditText txtSenha;

        Button btnLogin;
        Button btnLiberarSessao;

        bool lista_gerada_sessao = false;

        string Intent_Id_ListaSessao;
        string Intent_User_List_Sessao;
        string Intent_Password_List_Sessao;

        string Intent_Id_ListaSessao2;
        string Intent_User_List_Sessao2;
        string Intent_Password_List_Sessao2;

        /// <summary>
        /// Shared proxy for the click handlers and FazLogin; NovaLista creates its own.
        /// </summary>
        WSSCHOOL servico = new WSSCHOOL();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.login);

            btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
            btnLogin.Click += btnLogin_Click;

            btnLiberarSessao = FindViewById<Button>(Resource.Id.btnLiberarSessao);
            btnLiberarSessao.Click += BtnLiberarSessao_Click;


            txtUsuario = FindViewById<EditText>(Resource.Id.txtUsuario);
            txtSenha = FindViewById<EditText>(Resource.Id.txtSenha);

            AppPreferences prefs = new AppPreferences(Android.App.Application.Context);
            string accessKey1 = prefs.getAccessKey1();
            string accessKey2 = prefs.getAccessKey2();

            // Key 1 holds the username and key 2 the password, the order in which FazLogin saves
            // them.
            if (accessKey1 != "")
            {
                txtUsuario.Text = prefs.getAccessKey1();
            }
            if(accessKey2 != "")
            {
                
                txtSenha.Text = prefs.getAccessKey2();
                Toast.MakeText(this, "Dispositivo autenticado. Efetuando Login Automático.", ToastLength.Long).Show();
                // Auto-login needs only a stored password. FazLogin is async void and returns at
                // its first await, so OnCreate continues and hides the keyboard while the checks
                // run.
                FazLogin();
            }

            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(txtUsuario.WindowToken, 0);


        }

        /// <summary>
        /// The result depends only on the last comparison: true unless the service reports the
        /// typed user as the active user of Intent_Id_ListaSessao. The earlier assignments are
        /// always overwritten.
        /// </summary>
        bool NovaLista()
        {
            bool retorno = false;

            if (lista_gerada_sessao == true){
                retorno = false;
            }
            else{ 
                retorno = true;
            }
            
            if (Intent_User_List_Sessao == null || Intent_User_List_Sessao == "")
            {
                retorno = true;
            }
            WSSCHOOL servico = new WSSCHOOL();
            if (servico.UsuarioAtivoListaAdulto(Intent_Id_ListaSessao) == txtUsuario.Text){
                retorno = false;
            }
            else
            {
                retorno = true;
            }

            return retorno;
        }

        public override void OnBackPressed()
        {
            // "Sim" closes the activity; "Não" only dismisses the dialog.
            AlertDialog.Builder alerta = new AlertDialog.Builder(this);
            alerta.SetTitle("Deseja mesmo sair ?");
            //define a mensagem
            alerta.SetMessage("Aplicativo Bridelix Tv Plus Box");
            //define um botão como positivo
            alerta.SetPositiveButton("Sim", (senderAlert, args) =>
            {
                Finish();
            });


            //define um botão como negativo.
            alerta.SetNegativeButton("Não", (senderAlert, args) =>
            {

            });

            //cria o AlertDialog
            Dialog dialog = alerta.Create();
            //Exibe
            dialog.Show();
        }

        private void BtnLiberarSessao_Click(object sender, EventArgs e)
        {
            WifiManager manager = (WifiManager)GetSystemService(Context.WifiService);
            string MacAddress = manager.ConnectionInfo.MacAddress;


            // Both service calls run synchronously on the UI thread, unlike the Task.Run calls in
            // FazLogin. The session is released only after the password is validated.
            if (servico.ValidaUsuarioPackAdulto(txtUsuario.Text, txtSenha.Text))
            {
                servico.LiberaLoginAtivoPack(txtUsuario.Text);
                Toast.MakeText(this, "Sessão Liberada.", ToastLength.Long).Show();
            }
            else
            {
                Toast.MakeText(this, "Senha Inválida. Sessão não foi liberada.", ToastLength.Long).Show();

            }

        }
        public override bool OnKeyDown(Android.Views.Keycode keyCode, Android.Views.KeyEvent e)
        {

            // Both paths defer to the base handler, so Back still reaches OnBackPressed and its
            // dialog.
            if ((keyCode == Android.Views.Keycode.Back))
            {

                return base.OnKeyDown(keyCode, e);
            }


            return base.OnKeyDown(keyCode, e);
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            FazLogin();
        }

        async void FazLogin()
        {
            TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);

            WifiManager manager = (WifiManager)GetSystemService(Context.WifiService);
            string MacAddress = manager.ConnectionInfo.MacAddress;

            txtUsuario = FindViewById<EditText>(Resource.Id.txtUsuario);
            txtSenha = FindViewById<EditText>(Resource.Id.txtSenha);

            string macLogin = "";
            bool erro1 = false;
            // The text is copied into locals before the awaits, so the lambdas run on worker
            // threads without touching the EditText views.
            string usuario = txtUsuario.Text, senha = txtSenha.Text;
            try
            {
                // An empty answer is treated as no active session. A failed call sets erro1, and
                // the && below then skips password validation entirely.
                macLogin = await Task.Run(() => servico.MacLoginAtivoPack(usuario));
            }
            catch
            {
                erro1 = true;
                macLogin = "";
            }

            bool senhaValida = erro1 == false && await Task.Run(() => servico.ValidaUsuarioPackAdulto(usuario, senha));
            // A new session is registered only when none exists and the password is valid, before
            // the MAC comparison below.
            if (macLogin == "" && senhaValida)
            {
                await Task.Run(() => servico.InsereLoginAtivoPack(usuario, MacAddress));
            }
            if (erro1)
            {
                Toast.MakeText(this, "Não foi possível verificar a Sessão. Tente novamente.", ToastLength.Long).Show();
            }
            else
            {
                // A session on another MAC blocks the login and returns before the credentials are
                // saved. A session on this same MAC lets it continue.
                if (macLogin != MacAddress && macLogin != "")
                {
                    Toast.MakeText(this, "Sessão Ativa no dispositivo MacAddress Nº " + macLogin + ". Solicite que o outro expectador que libere a Sessão para conseguir acessar neste dispositivo.", ToastLength.Long).Show();
                    return;
                }

                if (senhaValida)
                {

                    AppPreferences prefs = new AppPreferences(Android.App.Application.Context);
                    // The credentials are saved only after a successful check, so the next launch
                    // logs in automatically with them.
                    prefs.saveAccessKey(usuario, senha);


                    var myIntent = new Intent(this, typeof(ActivityMosaico));
                    myIntent.PutExtra("usuario", usuario);
                    StartActivity(myIntent);
                }
                else
                {
                    Toast.MakeText(this, "Usuário ou Senha Inválidos", ToastLength.Long).Show();
                }
            }


        }
    }
}
