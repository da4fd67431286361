/*
 * Binds Epg entries to list rows and turns each entry's compact date and start-time strings into
 * one readable line with a Portuguese weekday name. GetView reuses or inflates a ListEpg row and
 * slices the date and time strings at fixed positions. It then parses the rebuilt date to find its
 * weekday and writes the channel description and a combined summary to two text views.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace DralaRel
{
    public class Base_Adapter_Epg : BaseAdapter<Epg>
    {
        List<Epg> items;
        Activity context;

        public Base_Adapter_Epg(Activity context, IEnumerable<Epg> items)
            : base()
        {
            this.context = context;
            this.items = items.ToList();
        }
        public override Epg this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null) 
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ListEpg, null);
            }

            // Hora_Inicio must have at least four characters, hours then minutes, or Substring
            // throws. For example, "2130" becomes "21:30".
            string hora = items[position].Hora_Inicio.Substring(0, 2);
            string minutos = items[position].Hora_Inicio.Substring(2, 2);

            string horaConvertida = hora + ":" + minutos;

            // Data_Inicio is read as four year digits, then two month digits, then two day digits,
            // and is reassembled in dd/MM/yyyy order.
            string dia = items[position].Data_Inicio.Substring(6, 2);
            string mes = items[position].Data_Inicio.Substring(4, 2);
            string ano = items[position].Data_Inicio.Substring(0, 4);
            string dataCompleta = dia + "/" + mes + "/" + ano;

            // ParseExact throws FormatException if the rebuilt string is not a real date, such as
            // a month of 13.
            DateTime pegaDia = DateTime.ParseExact(dataCompleta, "dd/MM/yyyy", CultureInfo.InvariantCulture);
            string dia_semana = "";

            // DayOfWeek.ToString gives the English enum name whatever the device culture is, so
            // the fixed English names checked below always match.
            dia_semana = pegaDia.DayOfWeek.ToString();
            if (dia_semana.ToUpper() == "SATURDAY")
            {
                dia_semana = "Sábado";
            }
            if (dia_semana.ToUpper() == "SUNDAY")
            {
                dia_semana = "Domingo";
            }
            if (dia_semana.ToUpper() == "MONDAY")
            {
                dia_semana = "Segunda-Feira";
            }
            if (dia_semana.ToUpper() == "TUESDAY")
            {
                dia_semana = "Terça-Feira";
            }
            if (dia_semana.ToUpper() == "WEDNESDAY")
            {
                dia_semana = "Quarta-Feira";
            }
            if (dia_semana.ToUpper() == "THURSDAY")
            {
                dia_semana = "Quinta-Feira";
            }
            if (dia_semana.ToUpper() == "FRIDAY")
            {
                dia_semana = "Sexta-Feira";
            }

            view.FindViewById<TextView>(Resource.Id.txtDescricao_Canal).Text = items[position].Descricao;
            // Produces text such as "Sexta-Feira, dd/MM/yyyy - 21:30h - title (category)", with
            // the date in the same order as dataCompleta.
            view.FindViewById<TextView>(Resource.Id.txtEpg).Text = dia_semana + ", " + dataCompleta + " - " + horaConvertida + "h - " + items[position].Titulo + " (" + items[position].Categoria + ")";

            return view;
        }
    }

}
