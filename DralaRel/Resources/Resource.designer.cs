// Hand-kept in place of the file an Android build generates: the layouts, ids and drawable
// that the code names. Each layout and id name matches a file under Resources/layout or an
// android:id in those files and Resources/menu.
namespace DralaRel
{
    public partial class Resource
    {
        public partial class Drawable
        {
            public const int menu = 2130837810;
        }

        public partial class Id
        {
            public const int btnLiberarSessao = 2131165184;
            public const int btnLogin = 2131165185;
            public const int button1 = 2131165186;
            public const int content_frame = 2131165187;
            public const int drawerlayout = 2131165188;
            public const int editText1 = 2131165189;
            public const int gridview = 2131165190;
            public const int listView1 = 2131165191;
            public const int nav_home = 2131165192;
            public const int nav_listas = 2131165193;
            public const int nav_sair = 2131165194;
            public const int navigationView = 2131165195;
            public const int textView1 = 2131165196;
            public const int textView2 = 2131165197;
            public const int txtBridelix = 2131165198;
            public const int txtCanal = 2131165199;
            public const int txtDescricao = 2131165200;
            public const int txtDescricao_Canal = 2131165201;
            public const int txtEpg = 2131165202;
            public const int txtInfo = 2131165203;
            public const int txtNomeEmissora = 2131165204;
            public const int txtSenha = 2131165205;
            public const int txtSinopse = 2131165206;
            public const int txtUsuario = 2131165207;
            public const int videoView1 = 2131165208;
            public const int vv = 2131165209;
        }

        public partial class Layout
        {
            public const int ActivityMosaico = 2130903040;
            public const int ListCanais = 2130903041;
            public const int ListEpg = 2130903042;
            public const int activity_main = 2130903043;
            public const int epg = 2130903044;
            public const int fulscreen = 2130903045;
            public const int login = 2130903046;
            public const int solicitacao_senha = 2130903047;
        }
    }
}
