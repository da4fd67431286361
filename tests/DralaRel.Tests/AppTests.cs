/*
 * End-to-end tests that drive the app through the Device shell. Each test gets a new temporary
 * folder holding three things: a JSON data file that the app's service layer reads and writes,
 * empty .ts files that the player opens as streams, and the app's preferences. Environment
 * variables point the app at that folder before it is launched. Tests type, click, press keys or
 * start activities with extras through Shell.Run, then assert on the returned screen dump. The
 * dump begins with "== ActivityName {extras}" and lists widget states and toasts. Parallel runs
 * are disabled for the assembly because the environment variables and the static Shell are shared
 * by the whole process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Device;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DralaRel.Tests
{
    // Drives the app through the device, with a web service data file and preferences of its own.
    public class AppTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so every test gets its own folder. It is
        /// deleted in Dispose.
        /// </summary>
        readonly string pasta = Directory.CreateTempSubdirectory().FullName;
        readonly string dados;
        /// <summary>
        /// The MAC address of this device, as the app sees it. Tests look for it in the data file's
        /// Sessoes map to tell whether a login recorded a session here.
        /// </summary>
        readonly string mac = new Android.Net.Wifi.WifiManager().ConnectionInfo.MacAddress;

        public AppTests()
        {
            dados = Path.Combine(pasta, "dados.json");
            // The $$ raw string makes only double braces interpolate, so the JSON's single braces
            // stay literal. Ana is adult-blocked on the HD plan. Rui's session is already held by
            // another device's MAC. Channel 9 has a main link, a second link and an SD link whose
            // query carries list credentials.
            File.WriteAllText(dados, $$"""
                {
                  "Versao": "chave",
                  "Tokens": { "Token1": "?t=1", "Token2": "?t=2" },
                  "Contas": [
                    { "Usuario": "ana", "Senha": "s3nha", "AdultoBloqueado": true, "Plano": "HD" },
                    { "Usuario": "rui", "Senha": "r", "Plano": "SD" }
                  ],
                  "Sessoes": { "rui": "aa:bb:cc:dd:ee:ff" },
                  "Canais": [
                    { "Numero": "9", "Descricao": "TV BRASIL", "Genero": "Notícias", "Link": "{{Link("tvb")}}", "Link2": "{{Link("tvb2")}}", "LinkSD": "{{Link("LISTA")}}?p=SENHA" },
                    { "Numero": "282", "Descricao": "SEXTREME", "Adulto": true, "Link": "{{Link("sx")}}" }
                  ],
                  "Epg": [
                    { "Id_Epg": "TVB", "Data_Inicio": "20991231", "Hora_Inicio": "2100", "Hora_Fim": "2200", "Titulo": "Repórter", "Categoria": "Jornal", "Descricao": "Notícias da noite", "Descricao_Canal": "TV BRASIL" },
                    { "Id_Epg": "TVB", "Data_Inicio": "21000101", "Hora_Inicio": "0630", "Hora_Fim": "0700", "Titulo": "Bom Dia", "Categoria": "Variedades", "Descricao": "Manhã", "Descricao_Canal": "TV BRASIL" }
                  ]
                }
                """);
            // Only the second link's file exists at start. The main link fails until a test
            // creates tvb.ts, which the player tests rely on.
            File.WriteAllText(Path.Combine(pasta, "tvb2.ts"), "");
            Environment.SetEnvironmentVariable("WSSCHOOL_DATA", dados);
            // Preferences saved by the app land in the temporary folder, so an automatic login
            // only ever uses what an earlier step of the same test saved.
            Environment.SetEnvironmentVariable("ANDROID_DATA", pasta);
            // Each test starts from a freshly launched app.
            Shell.Launch();
        }

        /// <summary>
        /// Recursive delete removes the data file, the .ts files and the saved preferences
        /// together.
        /// </summary>
        public void Dispose() => Directory.Delete(pasta, true);

        /// <summary>
        /// Builds a file URI inside the temporary folder. The same helper fills both the JSON and
        /// the expected strings, so they match character for character.
        /// </summary>
        string Link(string nome) => "file://" + Path.Combine(pasta, nome + ".ts");

        /// <summary>
        /// Fills the login form and returns the screen shown after the click. On success that is
        /// the mosaic, and on failure it is still the login screen with a toast.
        /// </summary>
        static string Entrar(string usuario, string senha)
        {
            Shell.Run("type txtUsuario " + usuario);
            Shell.Run("type txtSenha " + senha);
            return Shell.Run("click btnLogin");
        }

        [Fact]
        public void Login_records_this_device_session_and_opens_the_mosaic()
        {
            Assert.StartsWith("== ActivityMosaico {usuario=ana}", Entrar("ana", "s3nha"));
            // The exact key/value text checks that the app rewrote the data file with ana mapped
            // to this device's MAC.
            Assert.Contains($"\"ana\": \"{mac}\"", File.ReadAllText(dados));
        }

        [Theory]
        [InlineData("ana", "errada", "toast: Usuário ou Senha Inválidos")]
        [InlineData("rui", "r", "toast: Sessão Ativa no dispositivo MacAddress Nº aa:bb:cc:dd:ee:ff. Solicite")]
        public void Login_refuses_a_wrong_password_or_a_session_held_by_another_device(string usuario, string senha, string aviso)
        {
            string tela = Entrar(usuario, senha);

            Assert.StartsWith("== ActivityLogin {}", tela);
            Assert.Contains(aviso, tela);
            // The MAC appears nowhere in the file at start, so this proves that neither refusal
            // wrote a session.
            Assert.DoesNotContain(mac, File.ReadAllText(dados));
        }

        [Fact]
        public void Next_start_logs_in_by_itself_from_the_saved_preferences()
        {
            Entrar("ana", "s3nha");

            // Relaunching without typing anything must reach the mosaic from the preferences the
            // earlier login saved.
            string tela = Shell.Launch();

            Assert.StartsWith("== ActivityMosaico {usuario=ana}", tela);
            Assert.Contains("toast: Dispositivo autenticado. Efetuando Login Automático.", tela);
        }

        [Theory]
        [InlineData("s3nha", "toast: Sessão Liberada.", false)]
        [InlineData("errada", "toast: Senha Inválida. Sessão não foi liberada.", true)]
        public void Liberar_sessao_ends_the_session_only_with_the_right_password(string senha, string aviso, bool mantida)
        {
            Entrar("ana", "s3nha");
            // Back from the mosaic returns to the login screen, where the password field and
            // btnLiberarSessao are.
            Shell.Run("key Back");
            Shell.Run("type txtSenha " + senha);

            Assert.Contains(aviso, Shell.Run("click btnLiberarSessao"));
            // mantida is true when the session entry must survive, as it should after a wrong
            // password.
            Assert.Equal(mantida, File.ReadAllText(dados).Contains($"\"ana\": \"{mac}\""));
        }

        [Fact]
        public void A_mosaic_cell_opens_the_player_with_the_channel_and_the_user()
        {
            Entrar("ana", "s3nha");

            string tela = Shell.Run("item gridview 0");

            // Cell 0 is channel 9. sd_hd comes from ana's Plano, and the two links are the
            // channel's Link and Link2.
            Assert.StartsWith($"== ActivityFullScreen {{numero_canal=9, Usuario=ana, NomeCanal=TV BRASIL, sd_hd=HD, llink_hd={Link("tvb")}, llink_hd2={Link("tvb2")}}}", tela);
        }

        [Theory]
        [InlineData("ana", "== ActivityMosaico", "toast: CONTEÚDO ADULTO BLOQUEADO PARA ESTE USUÁRIO. SOLICITE AO RESPONSÁVEL.")]
        [InlineData("rui", "== ActivityFullScreen", "NomeCanal=SEXTREME")]
        public void An_adult_channel_is_blocked_only_for_a_blocked_user(string usuario, string topo, string esperado)
        {
            // Rewrites rui's session to this device's MAC so rui can log in. The app is relaunched
            // afterwards.
            File.WriteAllText(dados, File.ReadAllText(dados).Replace("aa:bb:cc:dd:ee:ff", mac));
            Shell.Launch();
            Entrar(usuario, usuario == "ana" ? "s3nha" : "r");

            // Position 102 is the cell this test expects to open the adult channel. Ana sees the
            // block toast and stays on the mosaic, while rui reaches the player.
            string tela = Shell.Run("item gridview 102");

            Assert.StartsWith(topo, tela);
            Assert.Contains(esperado, tela);
        }

        /// <summary>
        /// Opens the player directly, skipping login. The main link is chosen by the caller, and
        /// the second link always points at tvb2.ts, which the constructor created.
        /// </summary>
        string Player(string canal, string principal) => Shell.Run($"start ActivityFullScreen NomeCanal={canal} llink_hd={Link(principal)} llink_hd2={Link("tvb2")}");

        [Fact]
        public void Player_plays_the_main_link_with_token1()
        {
            File.WriteAllText(Path.Combine(pasta, "tvb.ts"), "");

            // The player appends Token1 from the data file's Tokens, so the URL plays as
            // tvb.ts?t=1.
            Assert.Contains($"videoView1: {Link("tvb")}?t=1 (playing)", Player("TV BRASIL", "tvb"));
        }

        [Theory]
        [InlineData("TV BRASIL", "tvb.ts?t=2")]
        [InlineData("SBT", "tvb2.ts")]
        public void Player_retries_with_token2_or_for_sbt_the_fallback_link_and_enter_replays_the_main_link_with_token1(string canal, string segundo)
        {
            // tvb.ts does not exist yet, so the first attempt fails.
            Assert.Contains("(not playing)", Player(canal, "tvb"));
            File.WriteAllText(Path.Combine(pasta, "tvb.ts"), "");
            // The empty command lets the player act on that failure. With tvb.ts now present, TV
            // BRASIL retries the main link with Token2, and the second row's channel switches to
            // the untokenized second link.
            Assert.Contains($"videoView1: file://{Path.Combine(pasta, segundo)} (playing)", Shell.Run(""));

            // Enter goes back to the main link with Token1.
            Assert.Contains($"videoView1: {Link("tvb")}?t=1 (playing)", Shell.Run("key Enter"));
        }

        [Theory]
        [InlineData("TV BRASIL", "== ActivityLogin")]
        [InlineData("SBT", "== ActivityFullScreen")]
        public void Player_closes_at_the_third_error_except_for_sbt(string canal, string topo)
        {
            // With tvb2.ts gone, the second row's fallback fails too. For TV BRASIL every attempt
            // fails because tvb.ts is never created.
            File.Delete(Path.Combine(pasta, "tvb2.ts"));
            Player(canal, "tvb");
            Shell.Run("");

            // After the third failure TV BRASIL returns to login, while the second row's channel
            // keeps the player open.
            Assert.StartsWith(topo, Shell.Run(""));
        }

        [Fact]
        public void Player_without_a_fallback_link_closes_when_it_needs_one()
        {
            // No llink_hd2 extra is given, so a channel that retries on the second link has
            // nothing to retry with and returns to login.
            Shell.Run($"start ActivityFullScreen NomeCanal=SBT llink_hd={Link("tvb")}");

            Assert.StartsWith("== ActivityLogin", Shell.Run(""));
        }

        [Fact]
        public void Player_channel_confirm_plays_the_sd_link_with_the_lists_own_credentials()
        {
            File.WriteAllText(Path.Combine(pasta, "tvb.ts"), "");
            // The worked example: the SD link of channel 9 is Link("LISTA")?p=SENHA. The global
            // list user LISTA and password SENHA are replaced by the list's own values, tvb and
            // s3nha, giving tvb.ts?p=s3nha.
            Shell.Run($"start ActivityFullScreen NomeCanal=TV BRASIL llink_hd={Link("tvb")} numero_canal=9 sd_hd=SD Intent_UserList=tvb Intent_PasswordList=s3nha usuario_lista_global=LISTA password_lista_global=SENHA");

            ((DralaRel.Activities.ActivityFullScreen)Host.Top).SetaCanal("Enter");

            Assert.Contains($"videoView1: {Link("tvb")}?p=s3nha (playing)", Shell.Run(""));
        }

        [Theory]
        [InlineData("Menu")]
        [InlineData("Back")]
        public void Guide_lists_the_programmes_and_menu_or_back_returns_to_the_player_with_its_link(string tecla)
        {
            // llink and llink_hd2 are deliberately swapped, so the assertions show which extra the
            // guide passes on as each player link.
            string tela = Shell.Run($"start ActivityEpg descricao_canal=TVB llink={Link("tvb2")} llink_hd2={Link("tvb")} NomeCanal=TV BRASIL Usuario=ana");

            Assert.Contains("txtBridelix: Ao Vivo : TV BRASIL - Repórter", tela);
            Assert.Contains("txtSinopse: Notícias da noite", tela);
            // Each row is "Descricao | weekday, dd/MM/yyyy - HH:mmh - Titulo (Categoria)", built
            // from Data_Inicio yyyyMMdd and Hora_Inicio HHmm. For example, 20991231 and 2100
            // become Quinta-Feira, 31/12/2099 - 21:00h.
            Assert.Contains("0: Notícias da noite | Quinta-Feira, 31/12/2099 - 21:00h - Repórter (Jornal)\n    1: Manhã | Sexta-Feira, 01/01/2100 - 06:30h - Bom Dia (Variedades)", tela);
            tela = Shell.Run("key " + tecla);
            // Either key leaves the guide for the player, with llink as its main link and the
            // Token1 suffix.
            Assert.StartsWith($"== ActivityFullScreen {{llink_hd={Link("tvb2")}, llink_hd2={Link("tvb")}, NomeCanal=TV BRASIL, Usuario=ana,", tela);
            Assert.Contains($"videoView1: {Link("tvb2")}?t=1 (playing)", tela);
        }

        /// <summary>
        /// These five days plus the Thursday and Friday shown in the guide test cover all seven
        /// weekday names.
        /// </summary>
        [Theory]
        [InlineData("20991226", "Sábado")]
        [InlineData("20991227", "Domingo")]
        [InlineData("20991228", "Segunda-Feira")]
        [InlineData("20991229", "Terça-Feira")]
        [InlineData("20991230", "Quarta-Feira")]
        public void Guide_rows_name_each_weekday_in_portuguese(string data, string dia)
        {
            // Host.Top provides the context. A null convertView forces the adapter to inflate a
            // new row.
            var adapter = new Base_Adapter_Epg(Host.Top, new[] { new Epg("TVB", "Jornal", data, "", "", "2200", "2100", "Repórter") });

            var linha = adapter.GetView(0, null, null).FindViewById<Android.Widget.TextView>(Resource.Id.txtEpg);

            // Substring(6, 2) takes the day from yyyyMMdd. The month and year are fixed because
            // every row date is in December 2099.
            Assert.StartsWith(dia + ", " + data.Substring(6, 2) + "/12/2099 - 21:00h", linha.Text);
        }

        [Fact]
        public void Main_activity_shows_home_and_its_drawer_items_and_sair_finishes_after_sim()
        {
            // The extras reach Fragment1, shown in content_frame.
            Assert.Contains("content_frame: Fragment1 {usuario=ana, adulto=S}", Shell.Run("start MainActivity usuario=ana Adulto=S"));
            Assert.Contains("drawerlayout: (open)", Shell.Run("home"));
            string tela = Shell.Run("click nav_listas");
            Assert.Contains("snackbar: Você escolheu : Listas", tela);
            Assert.Contains("drawerlayout: (closed)", tela);
            Assert.Contains("dialog: ZenvaDor - Deseja realmente sair do Aplicativo ? [Sim] [Não]", Shell.Run("click nav_sair"));
            Shell.Run("dialog Não");
            // Choosing Não closes only the dialog, so the exit item can raise it again.
            Assert.Contains("dialog: ZenvaDor - Deseja realmente sair do Aplicativo ? [Sim] [Não]", Shell.Run("click nav_sair"));
            Assert.StartsWith("== ActivityLogin", Shell.Run("dialog Sim"));
        }

        [Fact]
        public void New_mosaic_cell_1_shows_its_toast()
        {
            Shell.Run("start ActivityNewMosaico");

            Assert.Contains("toast: 1 REDE TV \n", Shell.Run("item gridview 1"));
            // Only cell 1 has a toast.
            Assert.DoesNotContain("toast:", Shell.Run("item gridview 0"));
        }

        [Fact]
        public void Password_request_needs_an_email_then_is_recorded_and_opens_the_login()
        {
            Shell.Run("start SolicitacaoSenha");
            // An empty e-mail keeps the form open with a message in textView2 and writes nothing.
            Assert.Contains("textView2: Você precisa informar seu E-Mail.", Shell.Run("click button1"));

            Shell.Run("type editText1 eu@exemplo.com");
            string tela = Shell.Run("click button1");

            Assert.StartsWith("== ActivityLogin", tela);
            Assert.Contains("toast: Sua solicitação foi enviada com sucesso.", tela);
            // The request is stored in the data file, keyed by the e-mail address.
            Assert.Contains("\"eu@exemplo.com\": \"SOLICITACAO DE SENHA GRATIS 3 DIAS.\"", File.ReadAllText(dados));
        }

        [Fact]
        public void Channel_rows_show_description_number_and_genre()
        {
            var adapter = new Base_AdapterCanais(Host.Top, new List<Canais> { new Canais("TV BRASIL", "", "", "Notícias", "9") });

            var linha = adapter.GetView(0, null, null);

            // The row joins Descricao and Numero with " - ", and the genre goes in the second text
            // view.
            Assert.Equal("TV BRASIL - 9", linha.FindViewById<Android.Widget.TextView>(Resource.Id.txtCanal).Text);
            Assert.Equal("Notícias", linha.FindViewById<Android.Widget.TextView>(Resource.Id.txtInfo).Text);
        }
    }
}
