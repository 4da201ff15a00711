using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evbezo
{
    /// <summary>
    /// Helpers for elements, brushes and page packages.
    /// </summary>
    public static class Ex
    {
        public static SolidColorBrush ToBrush(this Brushs b)
        {
            var c = System.Drawing.Color.FromName(b.ToString());
            return new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }

        public static FrameworkElement SetRow(this FrameworkElement fe, int row)
        {
            Grid.SetRow(fe, row);
            return fe;
        }

        /// <summary>
        /// Takes the element out of its parent panel, so it can be added elsewhere.
        /// </summary>
        public static void Independent(this FrameworkElement fe)
        {
            var panel = fe.Parent as Panel;
            if (panel != null) panel.Children.Remove(fe);
        }

        /// <summary>
        /// Reads {xap}.xap, a zip, from the app's folder and loads {assembly}.dll out of it. loaded
        /// is posted to the caller's SynchronizationContext, so it always runs after this returns.
        /// </summary>
        public static void LoadAssemblyByXap(string xap, string assembly, Action<Assembly> loaded)
        {
            var ui = SynchronizationContext.Current ?? new SynchronizationContext();
            Assembly asm;
            using (var zip = ZipFile.OpenRead(Path.Combine(AppContext.BaseDirectory, xap + ".xap")))
            using (var dll = new MemoryStream())
            {
                var entry = zip.GetEntry(assembly + ".dll");
                if (entry == null) throw new FileNotFoundException(assembly + ".dll is not in " + xap + ".xap");
                using (var s = entry.Open()) s.CopyTo(dll);
                asm = Assembly.Load(dll.ToArray());
            }
            ui.Post(state => loaded(asm), null);
        }
    }
}
