/*
 * Holds one channel's data as strings, which Base_AdapterCanais reads for display. The constructor
 * sets every property except Id_Canal, which stays null. It copies the same thumbnail argument
 * into both url_png and Thumbnail.
 */
namespace DralaRel
{
    public class Canais
    {
        public string Id_Canal { get; set; }
        public string Descricao { get; set; }
        public string url_png { get; set; }
        public string url_stream { get; set; }
        public string Genero { get; set; }
        public string Numero_Canal { get; set; }
        public string Thumbnail { get; set; }


        public Canais(string nomeCanal, string thumbnail, string llink, string genero, string numero_canal) 
        {
            this.Descricao = nomeCanal;
            this.url_png = thumbnail;
            this.url_stream = llink;
            this.Genero = genero;
            this.Numero_Canal = numero_canal;
            this.Thumbnail = thumbnail;
        }
    }
}
