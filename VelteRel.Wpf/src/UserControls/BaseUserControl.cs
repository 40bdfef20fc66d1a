/*
 * Generic UserControl base that only accepts reference type arguments and adds no behavior of its
 * own.
 */
using System.Windows.Controls;

namespace VelteRel.Wpf.UserControls
{
    public class BaseUserControl<T> : UserControl where T : class
    {

        public BaseUserControl()
            : base()
        {

        }
    }
}
