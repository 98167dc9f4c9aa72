// Stand-in for the resource designer that the Android build generates from src/Resources:
// an int constant for each drawable, id and layout, which the app's Resource class derives.
namespace _Microsoft.Android.Resource.Designer
{
    public class ResourceConstant
    {
        public class Drawable
        {
            public const int Icon = 0x7F020000;
            public const int claro = 0x7F020001;
            public const int digicel = 0x7F020002;
            public const int ic_launcher = 0x7F020003;
            public const int ic_launcher_success = 0x7F020004;
            public const int iconalert = 0x7F020005;
            public const int iconok = 0x7F020006;
            public const int logo_altice = 0x7F020007;
            public const int logo_claro = 0x7F020008;
            public const int logo_digicel = 0x7F020009;
            public const int logo_natcom = 0x7F02000A;
            public const int logo_viva = 0x7F02000B;
            public const int natcom = 0x7F02000C;
            public const int tricolor = 0x7F02000D;
            public const int viva = 0x7F02000E;
        }

        public class Id
        {
            public const int balance_button_back = 0x7F050000;
            public const int balance_textview_balance = 0x7F050001;
            public const int btnAnular = 0x7F050002;
            public const int btnCancelar = 0x7F050003;
            public const int cambiarclave_button_back = 0x7F050004;
            public const int cambiarclave_button_cambiar = 0x7F050005;
            public const int cambiarclave_textbox_clave = 0x7F050006;
            public const int cambiarclave_textbox_confirmarclave = 0x7F050007;
            public const int cambiarclave_textbox_nuevaclave = 0x7F050008;
            public const int confirmarrecarga_logo_telefonica = 0x7F050009;
            public const int confirmarrecarga_textview_monto = 0x7F05000A;
            public const int confirmarrecarga_textview_telefono = 0x7F05000B;
            public const int desglose_textview_resultado = 0x7F05000C;
            public const int home_button_balance = 0x7F05000D;
            public const int home_button_desglose = 0x7F05000E;
            public const int home_button_mascuenta = 0x7F05000F;
            public const int home_button_porcientos = 0x7F050010;
            public const int home_button_recargar = 0x7F050011;
            public const int home_button_recientes = 0x7F050012;
            public const int home_button_salir = 0x7F050013;
            public const int home_textview_clientename = 0x7F050014;
            public const int imgTelefonica = 0x7F050015;
            public const int login_button_entrar = 0x7F050016;
            public const int login_button_probarconexion = 0x7F050017;
            public const int login_textbox_password = 0x7F050018;
            public const int login_textbox_user = 0x7F050019;
            public const int porcientos_textview_resultado = 0x7F05001A;
            public const int recargarMovilCancelarButton = 0x7F05001B;
            public const int recargarMovilImagenTelefonica = 0x7F05001C;
            public const int recargarMovilMontoEditText = 0x7F05001D;
            public const int recargarMovilRecargarButton = 0x7F05001E;
            public const int recargarMovilTelefonoEditText = 0x7F05001F;
            public const int recargarmenu_logo_altice = 0x7F050020;
            public const int recargarmenu_logo_claro = 0x7F050021;
            public const int recargarmenu_logo_digicel = 0x7F050022;
            public const int recargarmenu_logo_natcom = 0x7F050023;
            public const int recargarmenu_logo_viva = 0x7F050024;
            public const int transaccionesListView = 0x7F050025;
            public const int txtHora = 0x7F050026;
            public const int txtMonto = 0x7F050027;
            public const int txtTelefono = 0x7F050028;
        }

        public class Layout
        {
            public const int AnularRecarga = 0x7F030000;
            public const int Balance = 0x7F030001;
            public const int CambiarClave = 0x7F030002;
            public const int ConfirmarRecarga = 0x7F030003;
            public const int DesgloseDeHoy = 0x7F030004;
            public const int Home = 0x7F030005;
            public const int Login = 0x7F030006;
            public const int MiCuenta = 0x7F030007;
            public const int MisPorcientos = 0x7F030008;
            public const int RecargarMenu = 0x7F030009;
            public const int TransaccionesCustomListView = 0x7F03000A;
            public const int recargar_movil = 0x7F03000B;
            public const int splash = 0x7F03000C;
            public const int transacciones = 0x7F03000D;
        }
    }
}
