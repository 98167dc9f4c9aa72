// Stand-in for Android.Views: View, ViewGroup and LayoutInflater, which builds views from the app's
// layouts (Resources/layout/NAME.xml, embedded in the app's assembly) as the Android build would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Widget;
using _Microsoft.Android.Resource.Designer;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        NoTitle = 1
    }

    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        StateAlwaysVisible = 5
    }

    public class View
    {
        internal ViewGroup Parent;
        internal View Focused;

        internal int Id;

        public ViewStates Visibility { get; set; }

        public object Tag { get; set; }

        public event EventHandler Click;

        public T FindViewById<T>(int id) where T : View
        {
            if (Id == id && this is T found)
                return found;
            if (this is ViewGroup group)
            {
                foreach (var child in group.Children)
                {
                    var inChild = child.FindViewById<T>(id);
                    if (inChild != null)
                        return inChild;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the root's record of the focused view changes; no focus events or keyboard follow,
        /// as they would on Android.
        /// </summary>
        public bool RequestFocus()
        {
            var root = this;
            while (root.Parent != null)
                root = root.Parent;
            root.Focused = this;
            return true;
        }

        internal void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        internal void Add(View child)
        {
            child.Parent = this;
            Children.Add(child);
        }
    }

    public class LayoutInflater
    {
        static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// The layout is read as plain XML from the app's assembly, not from compiled resources.
        /// With a root and attachToRoot set, the inflated view is returned, where Android returns
        /// the root.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var name = ResourceNames.Of("Layout", resource);
            using var stream = context.GetType().Assembly.GetManifestResourceStream("layout/" + name + ".xml")
                ?? throw new InvalidOperationException("No layout " + name);
            var view = Build(XElement.Load(stream));
            if (attachToRoot && root != null)
                root.Add(view);
            return view;
        }

        static View Build(XElement element)
        {
            // An element with no matching widget type becomes a plain ViewGroup, whereas Android
            // fails to inflate an unknown tag.
            var type = typeof(View).Assembly.GetType("Android.Widget." + element.Name.LocalName) ?? typeof(ViewGroup);
            var view = (View)Activator.CreateInstance(type);
            var id = (string)element.Attribute(AndroidXml + "id");
            if (id != null)
                view.Id = ResourceNames.Value("Id", id.Substring(id.IndexOf('/') + 1));
            // Only the id, visibility, text, hint and src attributes are read; sizes, layout and
            // all other attributes are dropped.
            var visibility = (string)element.Attribute(AndroidXml + "visibility");
            if (visibility != null)
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            if (view is TextView text)
            {
                text.Text = (string)element.Attribute(AndroidXml + "text");
                text.Hint = (string)element.Attribute(AndroidXml + "hint");
            }
            var src = (string)element.Attribute(AndroidXml + "src");
            if (view is ImageView image && src != null)
                image.SetImageResource(ResourceNames.Value("Drawable", src.Substring(src.IndexOf('/') + 1)));
            foreach (var child in element.Elements())
                ((ViewGroup)view).Add(Build(child));
            return view;
        }
    }

    /// <summary>
    /// Resource names and ids, read from the resource designer as the Android runtime resolves them.
    /// </summary>
    internal static class ResourceNames
    {
        internal static int Value(string kind, string name)
        {
            var field = typeof(ResourceConstant).GetNestedType(kind).GetField(name)
                ?? throw new InvalidOperationException("No resource " + kind + "." + name);
            return (int)field.GetRawConstantValue();
        }

        internal static string Of(string kind, int value)
        {
            return typeof(ResourceConstant).GetNestedType(kind).GetFields()
                .FirstOrDefault(field => (int)field.GetRawConstantValue() == value)?.Name;
        }
    }
}
