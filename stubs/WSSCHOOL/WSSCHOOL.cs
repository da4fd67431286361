// Stand-in for the remote web service and its generated client: it keeps the server's data in the
// JSON file named by WSSCHOOL_DATA (no file: empty data), read when created and written back when a
// call changes it. It knows only the accounts that file holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Mirevel.BridelixTvPlus;
using Newtonsoft.Json;

namespace DralaRel.br.com.priravel.app
{
    public class WSSCHOOL
    {
#pragma warning disable CS0649 // filled from the data file
        class Conta
        {
            public string Usuario, Senha, Plano;
            public bool AdultoBloqueado;
        }

        class Canal
        {
            public string Numero, Descricao, Genero, Link, Link2, LinkSD, LinkHD, IdEpg;
            public bool Adulto;
        }

        class Lista
        {
            public string Usuario;
            public DateTime UltimoAcesso;
        }

        class Dados
        {
            public string Versao = "";
            public Dictionary<string, string> Tokens = new Dictionary<string, string>();
            public Dictionary<string, string> Playlist = new Dictionary<string, string>();
            public List<Conta> Contas = new List<Conta>();
            public Dictionary<string, string> Sessoes = new Dictionary<string, string>();
            public List<Canal> Canais = new List<Canal>();
            public List<Dictionary<string, string>> Epg = new List<Dictionary<string, string>>();
            public Dictionary<string, Lista> Listas = new Dictionary<string, Lista>();
        }
#pragma warning restore CS0649

        readonly string arquivo = Environment.GetEnvironmentVariable("WSSCHOOL_DATA");
        readonly Dados dados;

        public WSSCHOOL()
        {
            dados = File.Exists(arquivo) ? JsonConvert.DeserializeObject<Dados>(File.ReadAllText(arquivo)) : new Dados();
        }

        void Grava()
        {
            if (arquivo != null)
                File.WriteAllText(arquivo, JsonConvert.SerializeObject(dados, Formatting.Indented));
        }

        Conta AchaConta(string usuario) => dados.Contas.FirstOrDefault(c => c.Usuario == usuario);

        Canal AchaCanal(string descricao) => dados.Canais.FirstOrDefault(c => c.Descricao == descricao);

        Canal AchaCanalNumero(string numero) => dados.Canais.FirstOrDefault(c => c.Numero == numero);

        string Cifra(string texto) => new TV { Versao = dados.Versao }.BridelixTV(texto ?? "");

        public string MacLoginAtivoPack(string usuario) => dados.Sessoes.GetValueOrDefault(usuario, "");

        public void InsereLoginAtivoPack(string usuario, string mac)
        {
            dados.Sessoes[usuario] = mac;
            Grava();
        }

        public void LiberaLoginAtivoPack(string usuario)
        {
            dados.Sessoes.Remove(usuario);
            Grava();
        }

        public bool ValidaUsuarioPackAdulto(string usuario, string senha) => AchaConta(usuario) is Conta conta && conta.Senha == senha;

        public string UsuarioAtivoListaAdulto(string id_lista) => dados.Listas.GetValueOrDefault(id_lista)?.Usuario ?? "";

        // A call that names no list updates nothing.
        public void AtualizaUltimoAcessoLista(string id_lista, string usuario)
        {
            if (id_lista == null)
                return;
            dados.Listas[id_lista] = new Lista { Usuario = usuario, UltimoAcesso = DateTime.Now };
            Grava();
        }

        public bool UsuarioCanalAdultoBloqueado(string usuario) => AchaConta(usuario)?.AdultoBloqueado ?? false;

        public string Usuario_SD_HD(string usuario) => AchaConta(usuario)?.Plano ?? "";

        public bool IsCanalAdulto(string descricao) => AchaCanal(descricao)?.Adulto ?? false;

        public string LinkCanalIptvMania(string descricao) => AchaCanal(descricao)?.Link ?? "";

        public string Link2CanalIptvMania(string descricao) => AchaCanal(descricao)?.Link2 ?? "";

        public string IdEpgNumeroCanal(string numero) => AchaCanalNumero(numero)?.IdEpg ?? "";

        public string Token1() => dados.Tokens.GetValueOrDefault("Token1", "");

        public string Token2() => dados.Tokens.GetValueOrDefault("Token2", "");

        public string Token4() => dados.Tokens.GetValueOrDefault("Token4", "");

        public string Token5() => dados.Tokens.GetValueOrDefault("Token5", "");

        public string VersaoPlaystore() => dados.Versao;

        public string PlusUsuarioParametroListaCriada() => Cifra(dados.Playlist.GetValueOrDefault("Usuario"));

        public string PlusPasswordParametroListaCriada() => Cifra(dados.Playlist.GetValueOrDefault("Senha"));

        public string PlusUsuarioParametroListaCriada2() => Cifra(dados.Playlist.GetValueOrDefault("Usuario2"));

        public string PlusPasswordParametroListaCriada2() => Cifra(dados.Playlist.GetValueOrDefault("Senha2"));

        // The SD or HD link of the channel with that number, encrypted; "" when it has none.
        public string PlusUrlCanalControleRemotoBridelix(string numero, string sd_hd)
        {
            Canal canal = AchaCanalNumero(numero);
            string link = sd_hd == "HD" ? canal?.LinkHD : canal?.LinkSD;
            return string.IsNullOrEmpty(link) ? "" : Cifra(link);
        }

        public string CanalUpControleRemotoBridelix(string numero) => Vizinho(numero, +1);

        public string CanalDownControleRemotoBridelix(string numero) => Vizinho(numero, -1);

        // The next (+1) or previous (-1) channel by number, as a JSON array of Canais.
        string Vizinho(string numero, int sentido)
        {
            int atual = int.Parse(numero);
            var canais = dados.Canais.Where(c => sentido * (int.Parse(c.Numero) - atual) > 0)
                .OrderBy(c => sentido * int.Parse(c.Numero)).Take(1)
                .Select(c => new { c.Descricao, c.Genero, Numero_Canal = c.Numero, url_stream = c.Link });
            return JsonConvert.SerializeObject(canais);
        }

        // The guide entries of that guide id not yet ended at data (yyyyMMdd) and hora (HHmm), in
        // start order; an entry whose end time is before its start ends on the next day.
        public string ListaEpgCanal(string id, string data, string hora)
        {
            DateTime agora = Momento(data, hora);
            var lista = dados.Epg.Where(e => e.GetValueOrDefault("Id_Epg") == id)
                .Select(e => (e, inicio: Momento(e["Data_Inicio"], e["Hora_Inicio"]), fim: Momento(e["Data_Inicio"], e["Hora_Fim"])))
                .Where(p => (p.fim > p.inicio ? p.fim : p.fim.AddDays(1)) > agora)
                .OrderBy(p => p.inicio)
                .Select(p => p.e);
            return JsonConvert.SerializeObject(lista);
        }

        static DateTime Momento(string data, string hora) => DateTime.ParseExact(data + hora, "yyyyMMddHHmm", CultureInfo.InvariantCulture);
    }
}
