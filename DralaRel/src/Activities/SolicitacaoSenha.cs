/*
 * Lets a user type an e-mail address to request a free access password. When the field is not
 * empty, the address is sent to the web service with a fixed request description, a toast reports
 * success or failure, and the login activity starts in both cases. When the field is empty, only a
 * prompt is written into the textView1 field, which is bound to the textView2 id.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace DralaRel.Activities
{
    [Activity(Label = "SolicitacaoSenha")]
    public class SolicitacaoSenha : Activity
    {
        EditText edSMS;
        TextView lblMsgLine1;
        TextView textView1;
        Button btn_validarsms;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.solicitacao_senha);


            // Create your application here

            DralaRel.br.com.priravel.app.WSSCHOOL servico = new DralaRel.br.com.priravel.app.WSSCHOOL();

            edSMS = FindViewById<EditText>(Resource.Id.editText1);
            lblMsgLine1 = FindViewById<TextView>(Resource.Id.textView1);
            // The field name and the resource id differ, and the empty-field prompt is shown in
            // the view bound here.
            textView1 = FindViewById<TextView>(Resource.Id.textView2);
            btn_validarsms = FindViewById<Button>(Resource.Id.button1);

            btn_validarsms.Click += delegate
            {
                // Only a completely empty string is rejected. Text made only of spaces passes and
                // is sent as it is.
                if (edSMS.Text != "")
                {
                    try
                    {
                        // Any exception from the service call is caught and turned into the
                        // failure toast, so the tap never crashes the activity.
                        servico.InsereLoginAtivoPack(edSMS.Text, "SOLICITACAO DE SENHA GRATIS 3 DIAS.");
                        Toast.MakeText(this, "Sua solicitação foi enviada com sucesso. Em instantes você receberá uma senha de acesso.", ToastLength.Long).Show();
                    }
                    catch (Exception)
                    {
                        Toast.MakeText(this, "Não foi possível enviar a solicitação. Tente novamente.", ToastLength.Long).Show();
                    }

                    // Runs after both the success path and the failure path, so the login screen
                    // opens whether or not the request went through.
                    Intent chamaLogin = new Intent(this, typeof(ActivityLogin));
                    StartActivity(chamaLogin);
                }
                else
                {
                    textView1.Text = "Você precisa informar seu E-Mail.";
                }

            };




        }
    }
}
