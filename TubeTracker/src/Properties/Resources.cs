/*
 * Gives typed access to the bitmaps embedded under the resource base name
 * TubeTracker.Properties.Resources. Each property asks the one shared ResourceManager for the
 * object of its own name on every read, then casts it to Bitmap.
 */
namespace TubeTracker.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources/Resources.resx.
    /// </summary>
    internal class Resources
    {
        static readonly ResourceManager Manager = new ResourceManager("TubeTracker.Properties.Resources", typeof(Resources).Assembly);

        static Bitmap Image(string name)
        {
            // GetObject gives null for a name that is not in the resources, and the cast passes
            // null through; an object that is not a Bitmap makes the cast throw
            // InvalidCastException.
            return (Bitmap)Manager.GetObject(name);
        }

        internal static Bitmap close { get { return Image("close"); } }
        internal static Bitmap create_new_project { get { return Image("create_new_project"); } }
        internal static Bitmap create_new_project1 { get { return Image("create_new_project1"); } }
        internal static Bitmap loadingwin { get { return Image("loadingwin"); } }
        internal static Bitmap open_existing_project { get { return Image("open_existing_project"); } }
        internal static Bitmap openselected { get { return Image("openselected"); } }
        internal static Bitmap stop { get { return Image("stop"); } }
        internal static Bitmap sugestkey { get { return Image("sugestkey"); } }
        internal static Bitmap toppanel { get { return Image("toppanel"); } }
        internal static Bitmap user { get { return Image("user"); } }
        internal static Bitmap video { get { return Image("video"); } }
    }
}
