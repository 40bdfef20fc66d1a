/*
 * UserControl that places one given control inside its content panel; a null control leaves the
 * panel empty.
 */
namespace VelteRel.Wpf
{
   public partial class tabContent : System.Windows.Controls.UserControl
    {
        public tabContent(System.Windows.Controls.Control content)
        {
            InitializeComponent();

            if (content != null)
                this.content.Children.Add(content);
        }
    }
}
