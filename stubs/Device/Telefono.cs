// Stand-in for the phone's launcher, touch screen and display: runs a driver's commands on the
// Android stand-in, waits until the phone is idle, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using SelnoFen.Clientes;

namespace Device
{
    public static class Telefono
    {
        static readonly Type Lanzador = typeof(Constants).Assembly.GetTypes()
            .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>
        /// A new phone with the app closed; androidId is the device's id, which may be empty.
        /// </summary>
        public static void Reiniciar(string androidId)
        {
            Phone.Reset(androidId);
            Looper.MainLooper.WaitIdle(TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Runs one command and answers with the screen once the phone is idle, or with a one-line
        /// message when the command can't be done.
        /// </summary>
        public static string Ejecutar(string linea)
        {
            var partes = linea.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string error = null;
            switch (partes.FirstOrDefault())
            {
                case null:
                    break;
                case "launch":
                    Phone.Launch(Lanzador);
                    break;
                case "back":
                    Phone.Back();
                    break;
                case "offline":
                    Phone.Online = false;
                    break;
                case "online":
                    Phone.Online = true;
                    break;
                case "tap":
                    error = Tocar(partes);
                    break;
                case "type":
                    error = Escribir(partes);
                    break;
                case "press":
                    error = Presionar(string.Join(" ", partes.Skip(1)));
                    break;
                default:
                    error = "unknown command: " + partes[0];
                    break;
            }
            if (error != null)
                return error;
            Looper.MainLooper.WaitIdle(TimeSpan.FromSeconds(90));
            return Pantalla();
        }

        static string Tocar(string[] partes)
        {
            var raiz = Phone.Top?.Content;
            if (partes.Length > 2)
            {
                var lista = Visibles(raiz).OfType<ListView>().FirstOrDefault();
                if (lista == null || !int.TryParse(partes[2], out var fila) || fila < 0 || fila >= lista.Children.Count)
                    return "no row " + partes[2] + " on this screen";
                raiz = lista.Children[fila];
            }
            var vista = Buscar(raiz, partes.ElementAtOrDefault(1));
            if (vista == null)
                return "no view " + partes.ElementAtOrDefault(1) + " on this screen";
            // A tap calls PerformClick directly, so touch listeners and the pressed state that a
            // real touch passes through are skipped.
            return Tocando(vista.PerformClick);
        }

        static string Escribir(string[] partes)
        {
            if (!(Buscar(Phone.Top?.Content, partes.ElementAtOrDefault(1)) is EditText campo))
                return "no text field " + partes.ElementAtOrDefault(1) + " on this screen";
            return Tocando(() =>
            {
                campo.RequestFocus();
                // The field gets its whole text in one assignment after focus, where a real
                // keyboard would enter it key by key.
                campo.Text = partes.ElementAtOrDefault(2) ?? string.Empty;
            });
        }

        /// <summary>
        /// A touch on the activity's views, which a showing dialog keeps from reaching them.
        /// </summary>
        static string Tocando(Action toque)
        {
            if (Phone.Top.Dialogs.Count > 0)
                return "a dialog is showing: press one of its buttons";
            Looper.MainLooper.Post(toque, 0);
            return null;
        }

        static string Presionar(string texto)
        {
            var dialogo = Phone.Top?.Dialogs.LastOrDefault() as AlertDialog;
            var indice = dialogo?.Buttons.FindIndex(boton => string.Equals(boton.Text, texto, StringComparison.OrdinalIgnoreCase)) ?? -1;
            if (indice < 0)
                return "no dialog button " + texto + " on this screen";
            Looper.MainLooper.Post(() => dialogo.Press(indice), 0);
            return null;
        }

        static View Buscar(View raiz, string nombre)
        {
            return Visibles(raiz).FirstOrDefault(vista => vista.Id != 0 && ResourceNames.Of("Id", vista.Id) == nombre);
        }

        static IEnumerable<View> Visibles(View vista)
        {
            if (vista == null || vista.Visibility != ViewStates.Visible)
                yield break;
            yield return vista;
            if (vista is ViewGroup grupo)
                foreach (var hija in grupo.Children.SelectMany(Visibles))
                    yield return hija;
        }

        /// <summary>
        /// The top activity's name, each visible view with an id, list rows, then its dialogs.
        /// </summary>
        public static string Pantalla()
        {
            var texto = new StringBuilder();
            var actividad = Phone.Top;
            if (actividad == null)
            {
                if (Phone.CrashMessage != null)
                    texto.AppendLine("!! crash: " + Phone.CrashMessage);
                return texto.Append("(app closed)").ToString();
            }
            texto.AppendLine("== " + actividad.GetType().Name + " ==");
            Describir(actividad.Content, "", actividad.Content?.Focused, texto);
            foreach (var dialogo in actividad.Dialogs.OfType<AlertDialog>())
            {
                texto.Append("-- " + (string.IsNullOrEmpty(dialogo.Title) ? "" : dialogo.Title + ": ") + dialogo.Message);
                if (dialogo is ProgressDialog)
                    texto.Append(" (progress)");
                foreach (var boton in dialogo.Buttons)
                    texto.Append(" [" + boton.Text + "]");
                if (dialogo.Icon != 0)
                    texto.Append(" (icon " + ResourceNames.Of("Drawable", dialogo.Icon) + ")");
                texto.AppendLine();
            }
            return texto.ToString().TrimEnd();
        }

        static void Describir(View vista, string sangria, View foco, StringBuilder texto)
        {
            if (vista == null || vista.Visibility != ViewStates.Visible)
                return;
            if (vista.Id != 0)
            {
                texto.Append(sangria + ResourceNames.Of("Id", vista.Id) + ": " + vista.GetType().Name);
                if (vista is TextView etiqueta)
                    texto.Append(" \"" + etiqueta.Text + "\"" + (etiqueta.Text.Length == 0 && etiqueta.Hint != null ? " (" + etiqueta.Hint + ")" : ""));
                if (vista is ImageView imagen)
                    texto.Append(" " + (ResourceNames.Of("Drawable", imagen.Drawable) ?? "(no image)"));
                if (vista == foco)
                    texto.Append(" [focused]");
                texto.AppendLine();
            }
            if (vista is ListView lista)
            {
                for (var fila = 0; fila < lista.Children.Count; fila++)
                {
                    texto.AppendLine(sangria + "row " + fila + ":");
                    Describir(lista.Children[fila], sangria + "  ", foco, texto);
                }
            }
            else if (vista is ViewGroup grupo)
            {
                foreach (var hija in grupo.Children)
                    Describir(hija, sangria, foco, texto);
            }
        }
    }
}
