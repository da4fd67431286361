/*
 * Holds one Epg entry as eight strings, each set by the constructor from the argument in the
 * matching position. Base_Adapter_Epg expects Data_Inicio in yyyyMMdd form and Hora_Inicio to
 * start with four digits for hours and minutes. This class does not check either format.
 */
namespace DralaRel
{
    public class Epg
    {
        public string Id_Epg { get; set; }
        public string Categoria { get; set; }
        public string Data_Inicio { get; set; }
        public string Descricao { get; set; }
        public string Descricao_Canal { get; set; }
        public string Hora_Fim { get; set; }
        public string Hora_Inicio { get; set; }
        public string Titulo { get; set; }


        public Epg(string id_epg, string categoria, string data_inicio, string descricao, string descricao_canal,
                    string hora_fim, string hora_inicio, string titulo) 
        {
            this.Id_Epg = id_epg;
            this.Categoria = categoria;
            this.Data_Inicio = data_inicio;
            this.Descricao = descricao;
            this.Descricao_Canal = descricao_canal;
            this.Hora_Fim = hora_fim;
            this.Hora_Inicio = hora_inicio;
            this.Titulo = titulo;
        }
    }
}
