/*
 * Binds a list of Transaccion objects to rows showing phone, carrier, amount and time, with a
 * cancel button only for items whose Anular is true. Tapping that button starts AnularRecarga with
 * the item's fields as intent extras.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using SelnoFen.Clientes.WebService;

namespace SelnoFen.Clientes
{
    public class TransaccionesCustomListAdapter : BaseAdapter<Transaccion>
    {
        readonly List<Transaccion> list;
        readonly Activity context;
        public TransaccionesCustomListAdapter(Activity context, List<Transaccion> list) 
            : base()
        {
            this.context = context;
            this.list = list;
        }

        /// <summary>
        /// Row ids are list positions, not Transaccion.Id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses the recycled row when the list offers one, otherwise inflates a new row
            // unattached so the list can place it.
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.TransaccionesCustomListView, parent, false);
            var item = this[position];

            // A null Telefonica makes ToUpper throw.
            view.FindViewById<TextView>(Resource.Id.txtTelefono).Text = item.Telefono + " (" + item.Telefonica.ToUpper() + ")";
            view.FindViewById<TextView>(Resource.Id.txtMonto).Text = item.Monto;
            view.FindViewById<TextView>(Resource.Id.txtHora).Text = item.Fecha;

            // A recycled row keeps its handler and takes the item it shows now from its tag.
            var btnanular = view.FindViewById<Button>(Resource.Id.btnAnular);
            btnanular.Tag = position;
            // Set on every bind so a recycled row does not keep the previous item's visibility.
            btnanular.Visibility = item.Anular ? ViewStates.Visible : ViewStates.Gone;
            // The handler is attached only on inflation; attaching it on each bind would stack
            // handlers on recycled rows and start the activity several times per tap.
            if (convertView == null)
            {
                btnanular.Click += (sender, args) =>
                {
                    var item = this[(int)btnanular.Tag];
                    var anularintent = new Intent(context, typeof(AnularRecarga));
                    anularintent.PutExtra("monto", item.Monto);
                    anularintent.PutExtra("telefono", item.Telefono);
                    anularintent.PutExtra("telefonica", item.Telefonica);
                    anularintent.PutExtra("hora", item.Fecha);
                    // These extra names must match the ones AnularRecarga.OnCreate reads.
                    anularintent.PutExtra("id", item.Id);

                    context.StartActivity(anularintent);

                };
            }

            return view;
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override Transaccion this[int position]
        {
            get { return list[position]; }
        }
    }
}
