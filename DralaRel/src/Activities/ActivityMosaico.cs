/*
 * Shows a grid of channel tiles and, when one is tapped, turns the tile's position into a channel
 * number and description, checks through the web service whether this user may see adult content,
 * and then either shows a block message or starts ActivityFullScreen with the channel's links as
 * extras. OnCreate reads the "usuario" extra before anything else, because every later service
 * call and the player's extras use it. The click handler must set NumeroCanal before it calls
 * PlayVideo, since PlayVideo copies that shared field into the "numero_canal" extra at that
 * moment. AjustaPlusBridelix is a separate routine: it fetches two pairs of list credentials from
 * the service and passes each one through DescriptografaPlus into fields, and PlayVideo reads none
 * of those fields.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using DralaRel.Fragments;
using Android.Content.PM;
using Android.Text;

using Mirevel.BridelixTvPlus;

namespace DralaRel.Activities
{
    [Activity(Label = "ActivityMosaico")]
    public class ActivityMosaico : Activity
    {
        /// <summary>
        /// Fields for the first list. Intent_UserList and Intent_PasswordList are decrypted in
        /// place by AjustaPlusBridelix, so before that call they hold whatever raw value was
        /// stored.
        /// </summary>
        string id_lista;
        string Intent_Id_ListaSessao;
        string Intent_UserList;
        string Intent_PasswordList;

        /// <summary>
        /// Fields for the second list. Its user/password pair is decrypted only when
        /// Intent_UserList2 is not null.
        /// </summary>
        string Intent_Id_ListaSessao2;
        string Intent_UserList2;
        string Intent_PasswordList2;

        string Intent_Usuario;
        /// <summary>
        /// Channel number as text, sent to the player as "numero_canal". It is shared state between
        /// the click handler, which writes it, and PlayVideo, which reads it.
        /// </summary>
        string NumeroCanal;

        /// <summary>
        /// Credentials for list 1, taken from the service and then replaced by their decrypted form
        /// in AjustaPlusBridelix.
        /// </summary>
        string usuario_lista_global;
        string password_lista_global;

        string usuario_lista_global2;
        string password_lista_global2;

        /// <summary>
        /// Channel description sent as "NomeCanal". PlayVideo overwrites it with its argument on
        /// the allowed path, and for positions 0 to 10 the handler then assigns a fixed value after
        /// the call returns.
        /// </summary>
        string DescricaoCanal;

        string link_final = "";
        string link_final_hd = "";

        /// <summary>
        /// Web-service client created along with the activity. PlayVideo uses it for the
        /// adult-content check and AjustaPlusBridelix uses it for credentials and the version
        /// string.
        /// </summary>
        DralaRel.br.com.priravel.app.WSSCHOOL servico = new DralaRel.br.com.priravel.app.WSSCHOOL();


        protected override void OnCreate(Bundle savedInstanceState)
        {

            // The base call has to run before SetContentView and before Intent is read, as the
            // Activity lifecycle requires.
            base.OnCreate(savedInstanceState);

            // RECUPERA DADOS DO INTENT ////////////////////////////////////////////////
            Intent_Usuario = Intent.GetStringExtra("usuario");

            // Create your application here
            SetContentView(Resource.Layout.ActivityMosaico);

            //MOSAICO FOCUSABLE
            var gridview = FindViewById<GridView>(Resource.Id.gridview);
            // The click handler below depends on the order in which this adapter lists its tiles:
            // each branch is picked only by the tile's index.
            gridview.Adapter = new ImageAdapter(this);

            // Value used before any tap. Every branch below overwrites it before PlayVideo runs,
            // so this default never reaches the player through the handler.
            NumeroCanal = "23"; //SBT
            DescricaoCanal = "TV BRASIL";

            // Each tap turns the integer position into a string and tests it against every literal
            // in turn. The literals are all different, so at most one branch runs, and a position
            // with no branch does nothing. For example, a tap on position 12 sets NumeroCanal to
            // "35" and calls PlayVideo with that branch's description, so the player receives
            // numero_canal "35".
            gridview.ItemClick += (object sender, AdapterView.ItemClickEventArgs args) =>
            {
                // Position 0 becomes the string "0". Comparing as text is equivalent here to
                // comparing integers, because int.ToString gives exactly one string for each
                // value.
                if (args.Position.ToString() == "0")
                {
                    NumeroCanal = "9";
                    // The fixed description assigned on the next line runs only after PlayVideo
                    // has already started the player, so the player receives the argument passed
                    // here, not that fixed value.
                    PlayVideo("TV BRASIL");
                    DescricaoCanal = "TV BRASIL";
                }

                // Positions 1 to 10 follow the same pattern: set the number, call PlayVideo, then
                // reset DescricaoCanal to the same fixed text.
                if (args.Position.ToString() == "1")
                {
                    NumeroCanal = "14";
                    PlayVideo("RECORD NEWS");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "2")
                {
                    NumeroCanal = "20";
                    PlayVideo("REDE TV");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "3")
                {
                    NumeroCanal = "21";
                    PlayVideo("RECORD");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "4")
                {
                    NumeroCanal = "22";
                    PlayVideo("BAND");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "5")
                {
                    NumeroCanal = "23";
                    PlayVideo("SBT");
                    DescricaoCanal = "TV BRASIL";
                }

                // Positions 5 and 6 both send number "23". Only the description passed to
                // PlayVideo tells them apart on the receiving side.
                if (args.Position.ToString() == "6")
                {
                    NumeroCanal = "23";
                    PlayVideo("GLOBO 1");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "7")
                {
                    NumeroCanal = "24";
                    PlayVideo("GLOBO 2");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "8")
                {
                    NumeroCanal = "25";
                    PlayVideo("GLOBO 3");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "9")
                {
                    NumeroCanal = "26";
                    PlayVideo("GLOBO 4");
                    DescricaoCanal = "TV BRASIL";
                }

                if (args.Position.ToString() == "10")
                {
                    NumeroCanal = "27";
                    PlayVideo("CULTURA");
                    DescricaoCanal = "TV BRASIL";
                }

                // From position 11 on, the handler no longer touches DescricaoCanal after the
                // call, so the field keeps the value PlayVideo assigned. Position 11 sends "26",
                // the same number as position 9.
                if (args.Position.ToString() == "11")
                {
                    NumeroCanal = "26";
                    PlayVideo("OFF");
                }

                // The remaining branches only set the number and call PlayVideo. The order of
                // those two steps matters, because PlayVideo reads NumeroCanal when it builds the
                // Intent.
                if (args.Position.ToString() == "12")
                {
                    NumeroCanal = "35";
                    PlayVideo("SPORTV 3");
                }

                if (args.Position.ToString() == "13")
                {
                    NumeroCanal = "37";
                    PlayVideo("SPORTV 2");
                }
                if (args.Position.ToString() == "14")
                {
                    NumeroCanal = "38";
                    PlayVideo("SPORTV");
                }

                if (args.Position.ToString() == "15")
                {
                    NumeroCanal = "40";
                    PlayVideo("GLOBO NEWS");
                }

                if (args.Position.ToString() == "16")
                {
                    NumeroCanal = "41";
                    PlayVideo("GNT");
                }

                if (args.Position.ToString() == "17")
                {
                    NumeroCanal = "42";
                    PlayVideo("MULTISHOW");
                }

                if (args.Position.ToString() == "18")
                {
                    NumeroCanal = "43";
                    PlayVideo("VIVA");
                }

                if (args.Position.ToString() == "19")
                {
                    NumeroCanal = "44";
                    PlayVideo("MAIS GLOBOSAT");
                }

                if (args.Position.ToString() == "20")
                {
                    NumeroCanal = "50";
                    PlayVideo("E!");
                }

                if (args.Position.ToString() == "21")
                {
                    NumeroCanal = "51";
                    PlayVideo("FOX LIFE");
                }

                if (args.Position.ToString() == "22")
                {
                    NumeroCanal = "52";
                    PlayVideo("TLC");
                }

                if (args.Position.ToString() == "23")
                {
                    NumeroCanal = "53";
                    PlayVideo("FOX PREMIUM");
                }

                if (args.Position.ToString() == "24")
                {
                    NumeroCanal = "57";
                    PlayVideo("FOX PREMIUM 2");
                }

                if (args.Position.ToString() == "25")
                {
                    NumeroCanal = "65";
                    PlayVideo("WOOHOO");
                }

                if (args.Position.ToString() == "26")
                {
                    NumeroCanal = "70";
                    PlayVideo("ESPN");
                }

                if (args.Position.ToString() == "27")
                {
                    NumeroCanal = "71";
                    PlayVideo("ESPN BRASIL");
                }

                if (args.Position.ToString() == "28")
                {
                    NumeroCanal = "72";
                    PlayVideo("ESPN PLUS");
                }

                if (args.Position.ToString() == "29")
                {
                    NumeroCanal = "73";
                    PlayVideo("FOX SPORT");
                }

                if (args.Position.ToString() == "30")
                {
                    NumeroCanal = "74";
                    PlayVideo("FOX SPORT 2");
                }

                if (args.Position.ToString() == "31")
                {
                    NumeroCanal = "75";
                    PlayVideo("BAND SPORT");
                }

                if (args.Position.ToString() == "32")
                {
                    NumeroCanal = "77";
                    PlayVideo("BAND NEWS");
                }

                if (args.Position.ToString() == "33")
                {
                    NumeroCanal = "81";
                    PlayVideo("DISCOVERY CHANNEL");
                }

                if (args.Position.ToString() == "34")
                {
                    NumeroCanal = "82";
                    PlayVideo("ANIMAL PLANET");
                }

                if (args.Position.ToString() == "35")
                {
                    NumeroCanal = "83";
                    PlayVideo("HISTORY");
                }

                if (args.Position.ToString() == "36")
                {
                    NumeroCanal = "84";
                    PlayVideo("DISCOVERY TURBO");
                }

                if (args.Position.ToString() == "37")
                {
                    NumeroCanal = "85";
                    PlayVideo("DISCOVERY SCIENCE");
                }

                if (args.Position.ToString() == "38")
                {
                    NumeroCanal = "86";
                    PlayVideo("DISCOVERY CIVILIZATION");
                }

                if (args.Position.ToString() == "39")
                {
                    NumeroCanal = "87";
                    PlayVideo("FOOD");
                }

                if (args.Position.ToString() == "40")
                {
                    NumeroCanal = "94";
                    PlayVideo("H2");
                }

                if (args.Position.ToString() == "41")
                {
                    NumeroCanal = "100";
                    PlayVideo("DISCOVERY KIDS");
                }

                if (args.Position.ToString() == "42")
                {
                    NumeroCanal = "101";
                    PlayVideo("GLOOB");
                }

                if (args.Position.ToString() == "43")
                {
                    NumeroCanal = "102";
                    PlayVideo("DISNEY CHANNEL");
                }

                if (args.Position.ToString() == "44")
                {
                    NumeroCanal = "103";
                    PlayVideo("NICK");
                }

                if (args.Position.ToString() == "45")
                {
                    NumeroCanal = "104";
                    PlayVideo("CARTOON NETWORK");
                }

                if (args.Position.ToString() == "46")
                {
                    NumeroCanal = "105";
                    PlayVideo("DISNEY XD");
                }

                if (args.Position.ToString() == "47")
                {
                    NumeroCanal = "106";
                    PlayVideo("DISNEY JR");
                }

                if (args.Position.ToString() == "48")
                {
                    NumeroCanal = "107";
                    PlayVideo("NICK JR");
                }

                if (args.Position.ToString() == "49")
                {
                    NumeroCanal = "108";
                    PlayVideo("BOOMERANG");
                }

                if (args.Position.ToString() == "50")
                {
                    NumeroCanal = "110";
                    PlayVideo("TOONCAST");
                }

                if (args.Position.ToString() == "51")
                {
                    NumeroCanal = "120";
                    PlayVideo("BIS");
                }

                if (args.Position.ToString() == "52")
                {
                    NumeroCanal = "121";
                    PlayVideo("MTV");
                }

                if (args.Position.ToString() == "53")
                {
                    NumeroCanal = "123";
                    PlayVideo("MUSIC BOX BRASIL");
                }

                if (args.Position.ToString() == "54")
                {
                    NumeroCanal = "130";
                    PlayVideo("UNIVERSAL");
                }

                if (args.Position.ToString() == "55")
                {
                    NumeroCanal = "131";
                    PlayVideo("FOX");
                }

                if (args.Position.ToString() == "56")
                {
                    NumeroCanal = "132";
                    PlayVideo("WARNER");
                }

                if (args.Position.ToString() == "57")
                {
                    NumeroCanal = "133";
                    PlayVideo("SONY");
                }

                if (args.Position.ToString() == "58")
                {
                    NumeroCanal = "134";
                    PlayVideo("FX");
                }

                if (args.Position.ToString() == "59")
                {
                    NumeroCanal = "135";
                    PlayVideo("AXN");
                }

                if (args.Position.ToString() == "60")
                {
                    NumeroCanal = "136";
                    PlayVideo("DISCOVERY THEATER");
                }

                if (args.Position.ToString() == "61")
                {
                    NumeroCanal = "137";
                    PlayVideo("DISCOVERY WORLD");
                }

                if (args.Position.ToString() == "62")
                {
                    NumeroCanal = "138";
                    PlayVideo("COMEDY CENTRAL");
                }

                if (args.Position.ToString() == "63")
                {
                    NumeroCanal = "139";
                    PlayVideo("DISCOVERY ID");
                }

                if (args.Position.ToString() == "64")
                {
                    NumeroCanal = "140";
                    PlayVideo("SYFY");
                }

                if (args.Position.ToString() == "65")
                {
                    NumeroCanal = "142";
                    PlayVideo("SAT");
                }

                if (args.Position.ToString() == "66")
                {
                    NumeroCanal = "150";
                    PlayVideo("CANAL BRASIL");
                }

                if (args.Position.ToString() == "67")
                {
                    NumeroCanal = "151";
                    PlayVideo("TNT");
                }

                if (args.Position.ToString() == "68")
                {
                    NumeroCanal = "152";
                    PlayVideo("MEGAPIX");
                }

                if (args.Position.ToString() == "69")
                {
                    NumeroCanal = "154";
                    PlayVideo("SPACE");
                }

                if (args.Position.ToString() == "70")
                {
                    NumeroCanal = "155";
                    PlayVideo("CINEMAX");
                }

                if (args.Position.ToString() == "71")
                {
                    NumeroCanal = "157";
                    PlayVideo("STUDIO UNIVERSAL");
                }

                if (args.Position.ToString() == "72")
                {
                    NumeroCanal = "158";
                    PlayVideo("PARAMOUNT");
                }

                if (args.Position.ToString() == "73")
                {
                    NumeroCanal = "159";
                    PlayVideo("TCM");
                }

                if (args.Position.ToString() == "74")
                {
                    NumeroCanal = "161";
                    PlayVideo("TELECINE PREMIUM");
                }

                if (args.Position.ToString() == "75")
                {
                    NumeroCanal = "162";
                    PlayVideo("TELECINE ACTION");
                }

                if (args.Position.ToString() == "76")
                {
                    NumeroCanal = "163";
                    PlayVideo("TELECINE TOUCH");
                }

                if (args.Position.ToString() == "77")
                {
                    NumeroCanal = "164";
                    PlayVideo("TELECINE FUN");
                }

                if (args.Position.ToString() == "78")
                {
                    NumeroCanal = "165";
                    PlayVideo("TELECINE PIPOCA");
                }

                if (args.Position.ToString() == "79")
                {
                    NumeroCanal = "166";
                    PlayVideo("TELECINE CULT");
                }

                if (args.Position.ToString() == "80")
                {
                    NumeroCanal = "171";
                    PlayVideo("HBO");
                }

                if (args.Position.ToString() == "81")
                {
                    NumeroCanal = "172";
                    PlayVideo("HBO 2");
                }

                if (args.Position.ToString() == "82")
                {
                    NumeroCanal = "173";
                    PlayVideo("HBO PLUS");
                }

                if (args.Position.ToString() == "83")
                {
                    NumeroCanal = "175";
                    PlayVideo("HBO FAMILY");
                }

                if (args.Position.ToString() == "84")
                {
                    NumeroCanal = "176";
                    PlayVideo("HBO SIGNATURE");
                }

                if (args.Position.ToString() == "85")
                {
                    NumeroCanal = "177";
                    PlayVideo("MAX UP");
                }

                if (args.Position.ToString() == "86")
                {
                    NumeroCanal = "178";
                    PlayVideo("MAX");
                }

                if (args.Position.ToString() == "87")
                {
                    NumeroCanal = "179";
                    PlayVideo("MAX PRIME");
                }

                if (args.Position.ToString() == "88")
                {
                    NumeroCanal = "220";
                    PlayVideo("ESPORTE INTERATIVO");
                }

                if (args.Position.ToString() == "89")
                {
                    NumeroCanal = "221";
                    PlayVideo("PREMIERE CLUBES");
                }

                if (args.Position.ToString() == "90")
                {
                    NumeroCanal = "222";
                    PlayVideo("PREMIERE 2");
                }

                if (args.Position.ToString() == "91")
                {
                    NumeroCanal = "223";
                    PlayVideo("PREMIERE 3");
                }

                if (args.Position.ToString() == "92")
                {
                    NumeroCanal = "224";
                    PlayVideo("PREMIERE 4");
                }

                if (args.Position.ToString() == "93")
                {
                    NumeroCanal = "225";
                    PlayVideo("PREMIERE 5");
                }

                if (args.Position.ToString() == "94")
                {
                    NumeroCanal = "226";
                    PlayVideo("PREMIERE 6");
                }

                if (args.Position.ToString() == "95")
                {
                    NumeroCanal = "227";
                    PlayVideo("PREMIERE 7");
                }

                if (args.Position.ToString() == "96")
                {
                    NumeroCanal = "228";
                    PlayVideo("PREMIERE 8");
                }

                if (args.Position.ToString() == "97")
                {
                    NumeroCanal = "229";
                    PlayVideo("PREMIERE 9");
                }

                if (args.Position.ToString() == "98")
                {
                    NumeroCanal = "240";
                    PlayVideo("COMBATE");
                }

                if (args.Position.ToString() == "99")
                {
                    NumeroCanal = "250";
                    PlayVideo("FISH TV");
                }

                if (args.Position.ToString() == "100")
                {
                    NumeroCanal = "251";
                    PlayVideo("TRUTV");
                }

                if (args.Position.ToString() == "101")
                {
                    NumeroCanal = "281";
                    PlayVideo("PLAYBOY");
                }

                if (args.Position.ToString() == "102")
                {
                    NumeroCanal = "282";
                    PlayVideo("SEXTREME");
                }

                if (args.Position.ToString() == "103")
                {
                    NumeroCanal = "285";
                    NumeroCanal = "285";
                    PlayVideo("SEXY HOT");
                }

                if (args.Position.ToString() == "104")
                {
                    NumeroCanal = "500";
                    PlayVideo("EIMAX 2");
                }

                if (args.Position.ToString() == "105")
                {
                    NumeroCanal = "501";
                    PlayVideo("EIMAX");
                }

                if (args.Position.ToString() == "106")
                {
                    NumeroCanal = "555";
                    PlayVideo("DISCOVERY HOME & HELT");
                }

                if (args.Position.ToString() == "107")
                {
                    NumeroCanal = "580";
                    PlayVideo("NAT GEO");
                }

                // Position 108 sends "252", and positions 110 to 113 send it too. Those five taps
                // differ only in the description argument.
                if (args.Position.ToString() == "108")
                {
                    NumeroCanal = "252";
                    PlayVideo("BABYTV");
                }

                if (args.Position.ToString() == "109")
                {
                    NumeroCanal = "254";
                    PlayVideo("ZOOMOO");
                }

                if (args.Position.ToString() == "110")
                {
                    NumeroCanal = "252";
                    PlayVideo("SEXPRIVE");
                }

                if (args.Position.ToString() == "111")
                {
                    NumeroCanal = "252";
                    PlayVideo("SEXZONE");
                }

                if (args.Position.ToString() == "112")
                {
                    NumeroCanal = "252";
                    PlayVideo("CHEFTV");
                }

                if (args.Position.ToString() == "113")
                {
                    NumeroCanal = "252";
                    PlayVideo("CURTA");
                }

            };

            gridview.FocusChange += Gridview_FocusChange;
            gridview.ItemSelected += Gridview_ItemSelected;
            gridview.NothingSelected += Gridview_NothingSelected;



        }

        /// <summary>
        ///  AJUSTA ACESSO LISTA PLUS BRIDELIX
        /// </summary>

        private void AjustaPlusBridelix()
        {
            //Libera Lista 1     
            usuario_lista_global = servico.PlusUsuarioParametroListaCriada();
            // Both raw values are stored first and decrypted further down. DescriptografaPlus
            // works on the field's current value, so the fetch has to come before the decrypt
            // step.
            password_lista_global = servico.PlusPasswordParametroListaCriada();

            //Libera Lista 2
            usuario_lista_global2 = servico.PlusUsuarioParametroListaCriada2();
            password_lista_global2 = servico.PlusPasswordParametroListaCriada2();

            // USUARIO E SENHA LISTAS 1 E 2
            usuario_lista_global = DescriptografaPlus(usuario_lista_global, servico.VersaoPlaystore());//  DESCRIPTOGRAFA

            // Every DescriptografaPlus call asks the service for VersaoPlaystore again, so the
            // service is contacted once per value that is decrypted.
            usuario_lista_global2 = DescriptografaPlus(usuario_lista_global2, servico.VersaoPlaystore());//  DESCRIPTOGRAFA 

            password_lista_global = DescriptografaPlus(password_lista_global, servico.VersaoPlaystore()); // DESCRIPTOGRAFA

            password_lista_global2 = DescriptografaPlus(password_lista_global2, servico.VersaoPlaystore());// DESCRIPTOGRAFA 

            // USUARIO E SENHA LISTA 1
            Intent_UserList = DescriptografaPlus(Intent_UserList, servico.VersaoPlaystore()); //DESCRIPTOGRAFA
            // This pair is decrypted without a null check, so DescriptografaPlus receives null
            // whenever these fields were never set.
            Intent_PasswordList = DescriptografaPlus(Intent_PasswordList, servico.VersaoPlaystore());  // DESCRIPTOGRAFA

            // USUARIO E SENHA LISTA 2
            if (Intent_UserList2 != null)
            {
                // Only the user field is null-checked: when it is present, the password is
                // decrypted too, even if the password itself is null.
                Intent_UserList2 = DescriptografaPlus(Intent_UserList2, servico.VersaoPlaystore()); //DESCRIPTOGRAFA
                Intent_PasswordList2 = DescriptografaPlus(Intent_PasswordList2, servico.VersaoPlaystore());  // DESCRIPTOGRAFA
            }

        }

        /// <summary>
        /// Each call creates a new TV with Provider.Bridelix, sets its Versao to the version passed
        /// in, and returns whatever tv.Plus gives for valor. No instance is reused between calls.
        /// </summary>
        private string DescriptografaPlus(string valor, string versao)
        {
            TV tv = new TV(Provider.Bridelix);
            tv.Versao = versao;
            return tv.Plus(valor);
        }


        /// <summary>
        /// Shows a toast and stops when the user is blocked from adult content and the channel is
        /// marked adult. In every other case it fetches two links for the description and launches
        /// the full-screen player. For example, a blocked user tapping a channel the service marks
        /// adult sees the toast, and the user's non-adult taps still start the player.
        /// </summary>
        private void PlayVideo(string descricao_canal)
        {

            // CARREGA CANAIS ADULTOS
            bool UsuarioCanalAdultoBloqueado = servico.UsuarioCanalAdultoBloqueado(Intent_Usuario);
            bool CanalAdulto = servico.IsCanalAdulto(descricao_canal);
            if ((UsuarioCanalAdultoBloqueado) & (CanalAdulto))
            {
                Toast.MakeText(this, "CONTEÚDO ADULTO BLOQUEADO PARA ESTE USUÁRIO. SOLICITE AO RESPONSÁVEL.", ToastLength.Long).Show();
            }
            else
            {
                  // Assigned before the Intent is built so that the "NomeCanal" extra carries this
                  // call's description.
                  DescricaoCanal = descricao_canal;

               // A second client is used for the link and SD/HD lookups, separate from the field
               // servico that does the adult check.
               DralaRel.br.com.priravel.app.WSSCHOOL servico2 = new DralaRel.br.com.priravel.app.WSSCHOOL();
                string link_hd = servico2.LinkCanalIptvMania(descricao_canal);
                string link_hd2 = servico2.Link2CanalIptvMania(descricao_canal);



                // Keys are passed exactly as spelled here, including "llink_hd" and "llink_hd2".
                // Any receiver has to read the same strings.
                Intent chama_video = new Intent(this, typeof(ActivityFullScreen));
                chama_video.PutExtra("numero_canal", NumeroCanal);
                chama_video.PutExtra("Usuario", Intent_Usuario);
                chama_video.PutExtra("NomeCanal", DescricaoCanal);

                // The SD/HD value depends on the user, not the channel, so every channel tapped by
                // the same user gets the same value.
                string Sd_hd = servico2.Usuario_SD_HD(Intent_Usuario);
                chama_video.PutExtra("sd_hd", Sd_hd);
                chama_video.PutExtra("llink_hd", link_hd);
                chama_video.PutExtra("llink_hd2", link_hd2);

                StartActivity(chama_video);
            }

        }


        /// <summary>
        /// Only copies the tapped position into a local variable. No event in this activity is
        /// wired to this method.
        /// </summary>
        void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var position = e.Position;
        }

        /// <summary>
        /// Wired to NothingSelected in OnCreate. The empty body means clearing the grid's selection
        /// does nothing.
        /// </summary>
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
