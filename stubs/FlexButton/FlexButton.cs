// Stand-in for FlexButton (FlexButton.FlexButton): a plain WPF Button.
namespace FlexButton
{
    public class FlexButton : System.Windows.Controls.Button { }
}
