// Stand-in for Android.Widget and Android.Text: the widgets that the app's layouts hold, length
// filters and TextChanged, and the list adapter, as the app in src/ calls them.
using System;
using System.Linq;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = string.Empty;

        internal string Hint;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text
        {
            get => text;
            set
            {
                text = Filter(value ?? string.Empty);
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        internal virtual string Filter(string value)
        {
            return value;
        }
    }

    public class Button : TextView
    {
    }

    public class EditText : TextView
    {
        IInputFilter[] filters = new IInputFilter[0];

        public void SetFilters(IInputFilter[] filters)
        {
            this.filters = filters;
        }

        /// <summary>
        /// Filters run over the whole new text, not only the inserted part as Android's filter call
        /// does.
        /// </summary>
        internal override string Filter(string value)
        {
            return filters.Aggregate(value, (text, filter) => filter.Filter(text));
        }
    }

    public class ImageView : View
    {
        internal int Drawable;

        public void SetImageResource(int resId)
        {
            Drawable = resId;
        }
    }

    public class ImageButton : ImageView
    {
    }

    public class ListView : ViewGroup
    {
        BaseAdapter adapter;

        /// <summary>
        /// One row per item, each from the adapter's GetView.
        /// </summary>
        public BaseAdapter Adapter
        {
            get => adapter;
            // Every row is built at once with no view to reuse, where Android builds rows as they
            // come into view.
            set
            {
                adapter = value;
                Children.Clear();
                for (var position = 0; position < value.Count; position++)
                    Add(value.GetView(position, null, this));
            }
        }
    }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }
}

namespace Android.Text
{
    public interface IInputFilter
    {
        string Filter(string text);
    }

    public class InputFilterLengthFilter : IInputFilter
    {
        readonly int max;

        public InputFilterLengthFilter(int max)
        {
            this.max = max;
        }

        public string Filter(string text)
        {
            return text.Length > max ? text.Substring(0, max) : text;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
    }
}
